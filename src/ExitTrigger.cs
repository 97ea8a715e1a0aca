using UnityEngine;



public class ExitTrigger : MonoBehaviour {
	public GameObject ExitText;
	// Use this for initialization
	void Start () {
		ExitText.SetActive (false);
		Screen.showCursor = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider c) {
		
		if (c.gameObject.tag == "Player") {
			ExitText.SetActive(true);
			// Freezes the game on reaching the exit; the cursor is shown for the exit UI.
			Time.timeScale = 0;
			Screen.showCursor = true;
			}
		
		}
		
	}
