using UnityEngine;

public class DestroyTime : MonoBehaviour {

	float time;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		time += 1 * Time.deltaTime;
		// The object removes itself after about three seconds of game time.
		if(time > 3.0f) {

			Destroy(gameObject);
		
		}
	}
}
