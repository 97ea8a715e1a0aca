using UnityEngine;

public class CursorHide : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Set every frame so the cursor stays hidden even if other code shows it.
		Screen.showCursor = false;
	}
}
