using UnityEngine;

public class EnemySpawn : MonoBehaviour {

	public GameObject enemy;
	public static float spawnTime;
	
	
	// Use this for initialization
	void Start () {
		spawnTime =3f;
		// Interval is read once here; later changes to spawnTime do not alter this schedule.
		InvokeRepeating ("addEnemy", spawnTime, spawnTime);
	}
	
	void addEnemy () {
		Instantiate (enemy, transform.position, transform.rotation);
	}
}
