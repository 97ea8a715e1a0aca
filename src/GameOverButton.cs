using UnityEngine;

public class GameOverButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

		void Quit () {

		Application.Quit ();

	}

	void Retry () {
		// Reloads the scene by name, so it must match the level's name in the build settings.
		Application.LoadLevel("Level1");
		
		
	}
}
