using UnityEngine;

public class EnemySpawn : MonoBehaviour {

	public GameObject enemy;
	public static float spawnTime;
	
	
	// Use this for initialization
	void Start () {
		spawnTime =3f;
		// Each spawn schedules the next with the spawnTime of that moment.
		Invoke ("addEnemy", spawnTime);
	}
	
	void addEnemy () {
		Instantiate (enemy, transform.position, transform.rotation);
		Invoke ("addEnemy", spawnTime);
	}
}
