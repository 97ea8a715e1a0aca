using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handle all Menu related functions, like pausing or unpausing
/// and Game Options.
/// </summary>
public class StartGame : MonoBehaviour
{
  // Variables
  public GameObject thisText;
	private bool isFullscreen;
	public GameObject PlayerSound;
	public Text HardmodeText;


	// Use this for initialization
	void Start ()
	{
		PlayerSound.GetComponent<AudioSource>().active = false;
		// A time scale of zero freezes time-scaled movement and physics until OnClick sets it back
		// to 1.
		Time.timeScale = 0;
		thisText.gameObject.SetActive (true);
		Screen.showCursor = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Only 0 and 1 change the label; any other value keeps the previous text.
		if (GameManager.HardMode == 0) {
			HardmodeText.text = "Hardmode OFF";
		} else if (GameManager.HardMode == 1) {
			HardmodeText.text = "Hardmode ON !";
		}
	}

	private void Quit()
	{
		Application.Quit();
	}

	private void OnFullscreen()
	{
		// The flag follows the real mode, so the first press toggles even when the game starts fullscreen.
		isFullscreen = Screen.fullScreen;
		if (!isFullscreen) {
			isFullscreen = true;
			Screen.fullScreen = true;
			Debug.Log("Fullscreen active!");
		}

		else if (isFullscreen)  {	
			Screen.fullScreen = false;
			isFullscreen = false;
			Debug.Log ("Fullscreen.exe crashed !");
		}
	}

	private void SetHardMode()
	{
		// Any value other than 0 or 1 is left as it is.
		if (GameManager.HardMode == 0) {
			GameManager.HardMode = 1;
		}
		else if (GameManager.HardMode == 1) {
			GameManager.HardMode = 0;
		}
	}

  /// <summary>
  /// Undoes each step of Start, in the same order.
  /// </summary>
  private void OnClick()
  {
		PlayerSound.GetComponent<AudioSource>().active = true;
		Screen.showCursor = false;
    Time.timeScale = 1;
    thisText.gameObject.SetActive (false);
    GameManager.run = true;
  }
}
