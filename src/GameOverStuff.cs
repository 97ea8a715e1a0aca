using UnityEngine;

public class GameOverStuff : MonoBehaviour {
	public GameObject GameOverUI;
	// Use this for initialization
	void Start () {
		Screen.showCursor = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	// Polled each frame because the player object destroys itself on crash.
	if (Player.crashed) {
			GameOverUI.gameObject.SetActive(true);
	}

	}
	

}
