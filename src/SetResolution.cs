using UnityEngine;

public class SetResolution : MonoBehaviour {
	public bool m_fullScreen;

	// Use this for initialization
	void Start () {
		// Fixed 1280x720; the Inspector flag chooses fullscreen or windowed.
		Screen.SetResolution(1280,720,m_fullScreen);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
