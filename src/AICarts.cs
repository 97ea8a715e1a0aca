/*
 * Moves a CharacterController along one of five randomly chosen waypoint routes, turning smoothly
 * toward each point, pausing there for pauseDuration, then going to the next point and, if loop is
 * set, starting the route again. Its speed is the static patrolSpeed, which GameManager overwrites
 * every frame according to HardMode. When it bumps into something from the side or above that is
 * not tagged "Crashed" or "Floor", and GameManager.run is set, it spawns fire, ragdoll and cart
 * objects in its place and destroys itself.
 */
using UnityEngine;

public class AICarts : MonoBehaviour {
	public Transform[] waypoint;
	public static float patrolSpeed = 12f;
	public float pauseDuration;
	public bool loop = true;
	public float dampingLook = 6f;
	public float gravity = 2000;
	
	private int currentWaypoint = 1;	// Total waypoints are minus 1 because Element 0 ( First Array Number ) is the parent object of the waypoints.
	private float curTime;

	void Start () {
		// The integer Random.Range leaves out its upper bound, so route is 1 to 5 and picks the
		// object named "Waypoint#1" to "Waypoint#5".
		route = Random.Range (1,6);
		character = GetComponent<CharacterController>();
		waypoint = GameObject.Find("Waypoint#"+route).GetComponentsInChildren<Transform>();
	}
	
	void Update () {
		// Once the index passes the last waypoint, loop sends it back to 1 and skips the parent at
		// element 0; without loop, Update does nothing more and the cart stays where it stopped.
		if (currentWaypoint < waypoint.Length){
			patrol();
		}else if (loop) {
			currentWaypoint = 1;
		}
	}
	
	void patrol (){
		Vector3 targetPos;
		Quaternion targetRot;
		targetPos = waypoint[currentWaypoint].position;
		// The target takes the cart's own height, so only horizontal distance counts; a raised
		// waypoint could otherwise keep the 0.5 arrival test from ever passing.
		targetPos.y = transform.position.y;
		Vector3 directionMove = (targetPos - transform.position);
		
		// Are we there yet ?
		if (directionMove.magnitude < 0.5){
			// A curTime of zero means no pause has started yet, so the first frame within range
			// records the arrival time; with pauseDuration 0, the cart moves to the next waypoint
			// on that same frame.
			if (curTime == 0){
				curTime = Time.time;
			}
			if (Time.time - curTime >= pauseDuration){
				currentWaypoint++;
				curTime = 0;
			}
		}else{
			targetRot = Quaternion.LookRotation(targetPos - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, targetRot, Time.deltaTime * dampingLook);
			// Gravity is added after normalizing, as a separate fall, so it takes no speed from the patrol.
			directionMove = directionMove.normalized * patrolSpeed;
			// Gravity is not accumulated between frames: with gravity 2000 and a 0.02 s frame, y
			// becomes -40 and the Move below drops the cart 0.8 units that frame.
			directionMove.y -= gravity * Time.deltaTime;
			character.Move( directionMove * Time.deltaTime);
		}
	}


	private int route;
	private CharacterController character;
	public GameObject Cart;
	public GameObject Ragdoll;
	public GameObject fire;
	
	void OnControllerColliderHit (ControllerColliderHit hit) {
		// The mask removes only the below flag, so resting on the ground alone never gets past the
		// check below.
		CollisionFlags exclValue = ~CollisionFlags.CollidedBelow;
		  
		if((character.collisionFlags & exclValue) != 0) {
			if(hit.gameObject.tag == "Crashed" || hit.gameObject.tag == "Floor") {
				float pushPower = 20.0f;
		     
				Rigidbody body = hit.collider.attachedRigidbody;
				if (body == null || body.isKinematic)
					return;
		     
				// Hits made while moving steeply downward are ignored, so bodies under the cart
				// are not pushed.
				if (hit.moveDirection.y < -0.3)
					return;

					Vector3 pushDir = new Vector3 (hit.moveDirection.x, 0, hit.moveDirection.z);
					body.velocity = pushDir * pushPower;
				
						
				
			} else {

				// Crashing is gated by the static run flag, which Start in GameManager sets to
				// false.
				if(GameManager.run) {
					Instantiate (fire, transform.position, transform.rotation);
					Instantiate (Ragdoll, transform.position, transform.rotation);
					Instantiate (Cart, transform.position, transform.rotation);
					Destroy (gameObject);
				}
			}
			
			
		   
		}
	}
}
