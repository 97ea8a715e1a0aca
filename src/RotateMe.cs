/*
 * A collectible that spins and removes itself when the storm starts. Pickup by the player counts
 * an item and triggers sound 1; an enemy pickup lowers TotalItems and triggers sound 2. Either
 * pickup sets collected so GameManager spawns the next item.
 */
using UnityEngine;

public class RotateMe : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (Vector3.up * 15 * Time.deltaTime, Space.Self);

		if (GameManager.storm) {
			Destroy (gameObject);
			}
	}

	void OnTriggerEnter (Collider c) {

		if (c.gameObject.tag == "Player") {
						Player.ItemCount++;
						GameManager.collecter = 1;
						GameManager.collected = true;
						Destroy (gameObject);
								}

		if (c.gameObject.tag == "Enemy") {
						Player.TotalItems--;
						GameManager.collecter = 2;
						GameManager.collected = true;
						Destroy (gameObject);
				}
	}
}
