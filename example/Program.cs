/*
 * Runs Level1 as a console game. Main registers the builder, loads the level and runs a
 * zero-second frame so every Start happens, then reads one command a line until Application.Quit
 * is called or input ends. "wait S" runs frames of 1/30 s, "steer V" sets the Horizontal axis, and
 * "OBJECT METHOD" sends a message to an active object; Show prints the state after each command
 * that is understood.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The host's part: starts Level1, runs frames and takes typed commands, one a line.
public static class Program
{
	public static void Main ()
	{
		Application.levels["Level1"] = Level1.Build;
		Application.LoadLevel ("Level1");
		PlayerLoop.Frame (0);
		Show ();
		string line;
		while (!Application.quitting && (line = Console.ReadLine ()) != null) {
			string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			float value;
			GameObject target = words.Length == 2 ? GameObject.Find (words[0]) : null;
			// Worked: "wait 2" runs up to 60 frames and stops early once the time scale is 0.
			if (words.Length == 2 && words[0] == "wait" && float.TryParse (words[1], out value)) {
				// Game time passes while it is not held.
				for (int i = 0; i < value * 30 && Time.timeScale > 0; i++)
					PlayerLoop.Frame (1 / 30f);
			} else if (words.Length == 2 && words[0] == "steer" && float.TryParse (words[1], out value)) {
				Input.axes["Horizontal"] = value;
				PlayerLoop.Frame (0);
			} else if (target != null && target.SendMessage (words[1])) {
				PlayerLoop.Frame (0);
			} else {
				Console.WriteLine ("Not understood: '" + line + "'. Type OBJECT METHOD, steer -1|0|1 or wait SECONDS.");
				// Skips Show after a command that isn't understood.
				continue;
			}
			Show ();
		}
	}

	// One screen: game time, the player, the offers and carts, the screen and every Text shown.
	static void Show ()
	{
		GameObject player = GameObject.Find ("Player");
		// Yaw is shown within 0 to 360, so -90 gives ((-90 % 360) + 360) % 360 = 270.
		Console.WriteLine ("time {0:F1}s  player {1}  screen {2}x{3} {4}, cursor {5}", Time.time,
			player == null ? "gone" : player.transform.position + " facing " + ((player.transform.rotation.yaw % 360 + 360) % 360).ToString ("F0"),
			Screen.width, Screen.height, Screen.fullScreen ? "fullscreen" : "windowed", Screen.showCursor ? "shown" : "hidden");
		foreach (RotateMe offer in Object.FindObjectsOfType<RotateMe> ())
			Console.WriteLine ("  offer at " + offer.transform.position);
		foreach (AICarts cart in Object.FindObjectsOfType<AICarts> ())
			Console.WriteLine ("  enemy cart at " + cart.transform.position);
		foreach (Text text in Object.FindObjectsOfType<Text> ())
			Console.WriteLine ("  \"" + text.text + "\"");
	}
}
