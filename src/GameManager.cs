/*
 * Runs the round every frame through static fields shared with other classes. It writes speed and
 * spawn-time settings from HardMode and the storm flag, and plays a sound when RotateMe signals
 * through collecter. It spawns a new item whenever collected is set, and once ItemCount reaches
 * TotalItems it starts the storm, shows the checkout object and destroys one randomly chosen exit
 * gate.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	private Transform[] Spawns;
	public GameObject Item;
	private float Temp;
	public static bool collected;
	private bool spawned;
	private int currentSpawn;
	public static bool storm;
	public GameObject CheckoutTima;

	public static int collecter;
	public GameObject[] ExitGates;
	private int currentExit;

	public AudioClip Lose;
	public AudioClip GotIt;

	public static int HardMode;
	public static bool run;
	// Use this for initialization
	void Start () {
		run = false;
		CheckoutTima.SetActive (false);
		collected = true;
		storm = false;
		Spawns = GameObject.Find("ItemSpawn").GetComponentsInChildren<Transform>();
		// Starting at 1 skips the ItemSpawn parent, which is element 0; the upper bound is
		// excluded, so the result runs from 1 to Length-1.
		currentSpawn = Random.Range (1, Spawns.Length);
		currentExit = Random.Range(0, ExitGates.Length);
		Debug.Log ("my" + currentSpawn);
	}
	
	// Update is called once per frame
	void Update () {

		if( HardMode == 0) {
			EnemySpawn.spawnTime = 5f;
			Player.speed = 12;
			AICarts.patrolSpeed = 12;
			Debug.Log ("Hardmode is off, woop, all seems good !");
				}
		if (HardMode == 1) {
			EnemySpawn.spawnTime = 1;
			Player.speed = 25;
			AICarts.patrolSpeed = 25;
			Debug.Log ("Hardmode is on, you're mad !");
				}
		

		// This check must come after the HardMode blocks, or their spawn time of 5 would overwrite
		// the storm's 1.
		if ( HardMode == 0 && storm == true) {
			EnemySpawn.spawnTime = 1;
			Debug.Log ("Hardmode is off, but storm has come !");

		}


		
		if (collecter == 1){
			audio.PlayOneShot (GotIt, 0.7f);
			collecter = 0;
			}

		if (collecter == 2) {
			audio.PlayOneShot (Lose, 0.7f);
			collecter = 0;
			
		}

		// The position is read before currentSpawn is re-rolled, so each item appears at the point
		// chosen the previous time.
		Vector3 spawnPosition = Spawns[currentSpawn].position;
		
		if (collected == true && storm == false) {
			
			currentSpawn = Random.Range (1, Spawns.Length);
			collected = false;
			Instantiate (Item, spawnPosition, transform.rotation);
				}
		// With TotalItems at 10, this happens on the tenth pickup; each item an enemy takes lowers
		// TotalItems, so after two such losses 8 pickups are enough.
		if (Player.ItemCount >= Player.TotalItems) {
			storm = true;
			EnemySpawn.spawnTime = 1;
			CheckoutTima.SetActive (true);
			Debug.Log ("Release teh storm !");
			Destroy (ExitGates [currentExit]);

				
				}
		

	}
}
