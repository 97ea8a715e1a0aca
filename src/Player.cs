/*
 * Drives the player forward all the time, steering with the Horizontal axis, and shows the item
 * count as "ItemCount of TotalItems". A hit from the side or above on anything not tagged
 * "Crashed" or "Floor" sets the static crashed flag, which GameOverStuff watches. The same hit
 * switches on newCam, leaves fire, ragdoll and cart objects behind and destroys the player. Other
 * side hits push non-kinematic rigidbodies.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent (typeof (CharacterController))]
public class Player : MonoBehaviour
{
	private CharacterController controller;
	
	public GameObject Cart;
	public GameObject Ragdoll;
	public GameObject fire;

	public Camera newCam;

	public static bool crashed;

	public Text ItemCountUI;
	
	public float jumpSpeed = 8.0f;
	public float gravity = 2000.0f;
	public static float speed = 12.0f;//12
	public static float TotalItems = 10;
	
	private Vector3 moveDirection = Vector3.zero;
	private float rotSpeed = 10.0f;
	public static float ItemCount;
	
	void Start()
	{	TotalItems = 10;
		ItemCount = 0;
		
		crashed = false;
	}
	
	void Update()
	{		

                // RotateMe lowers TotalItems each time an enemy takes an item, so this keeps the
                // count at zero or above.
                if(TotalItems <= 0) {
                    TotalItems = 0;
                    
                    }

		ItemCountUI.text = ItemCount.ToString () + " of " + TotalItems + " offers !";
		controller = GetComponent <CharacterController> ();
		controller.detectCollisions = true;
		// Only on the ground is the velocity reset to forward times speed with zero y; in the air
		// the last value is kept and gravity makes the fall grow each frame.
		if (controller.isGrounded)
		{	moveDirection = new Vector3 (0, 0, 1);
				moveDirection = transform.TransformDirection (moveDirection);
				moveDirection *= speed;

		}
		// apply Gravity
		moveDirection.y -= gravity * Time.deltaTime;
		//move the controller
		controller.Move (moveDirection * Time.deltaTime);
		// At full stick the turn is 1 × 20 × 10 = 200 degrees per second.
		transform.Rotate (0, Input.GetAxis ("Horizontal") * 20 * rotSpeed * Time.deltaTime, 0);

	}

	void OnControllerColliderHit (ControllerColliderHit hit)
	{
		CollisionFlags exclValue = ~CollisionFlags.CollidedBelow;
		
		// Contact from below alone is masked out, so only side or top hits can cause a crash.
		if ((controller.collisionFlags & exclValue) != 0) {
			if (hit.gameObject.tag != "Crashed" && hit.gameObject.tag != "Floor") {
					print (hit.gameObject.tag);
					newCam.active = true;
					crashed = true;
					Instantiate (fire, transform.position, transform.rotation);
					// The ragdoll appears 1 unit and the cart 0.5 units above the player's
					// position.
					Instantiate (Ragdoll, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), transform.rotation);
					Instantiate (Cart, new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), transform.rotation);
					Destroy (gameObject);
				
			
			} else {
				float pushPower = 20.0f;
		     
				Rigidbody body = hit.collider.attachedRigidbody;
				if (body == null || body.isKinematic)
					return;
		     
				// Bodies hit while moving steeply downward are not pushed.
				if (hit.moveDirection.y < -0.3)
					return;

					Vector3 pushDir = new Vector3 (hit.moveDirection.x, 0, hit.moveDirection.z);
					body.velocity = pushDir * pushPower;
			}
		}
	}
}
