/*
 * Drives the game scripts through the stub engine and checks their effects through scene lookups,
 * static fields and captured console output. The constructor resets the static values the scripts
 * share, reloads Level1 and runs one zero-second frame, so each test begins at the menu with the
 * time scale the menu sets. Run advances game time in frames of 1/30 s. Press sends a message as a
 * button would, then runs a zero-second frame so its effects show; Shown, Label and the other
 * helpers read the scene.
 */
using System;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// One test a job of shared/jobs.md, through Level1 as the example starts it. The scripts share
// static state, so they all stay in this one class, which xunit runs one test at a time.
public class GameTests
{
	/// <summary>
	/// Output is captured because the stub AudioSource prints each clip's name there, and the offer
	/// test searches for those names.
	/// </summary>
	StringWriter output = new StringWriter ();

	public GameTests ()
	{
		Console.SetOut (output);
		Console.SetError (TextWriter.Null);
		GameManager.HardMode = 0;
		Input.axes["Horizontal"] = 0;
		Application.quitting = false;
		// Resetting to 0 x 0 fullscreen means any 1280 x 720 windowed screen a test finds after
		// loading comes from the level's own set-up.
		Screen.SetResolution (0, 0, true);
		Application.levels["Level1"] = Level1.Build;
		Application.LoadLevel ("Level1");
		PlayerLoop.Frame (0);
	}

	static void Run (float seconds)
	{
		// Runs seconds * 30 frames, so Run (0.5f) runs 15 frames of 1/30 s.
		for (int i = 0; i < seconds * 30; i++)
			PlayerLoop.Frame (1 / 30f);
	}

	static void Press (string obj, string method)
	{
		// Fails when no script on the object has the method; on a hidden or missing object the
		// call throws, because Find gives null.
		Assert.True (GameObject.Find (obj).SendMessage (method));
		PlayerLoop.Frame (0);
	}

	/// <summary>
	/// False for an inactive object or one under an inactive parent.
	/// </summary>
	static bool Shown (string name) { return GameObject.Find (name) != null; }
	static string Label (string name) { return GameObject.Find (name).GetComponent<Text> ().text; }
	static Transform Me () { return GameObject.Find ("Player").transform; }
	static Transform Offer () { return Object.FindObjectsOfType<RotateMe> ().Single ().transform; }
	static AICarts[] Carts () { return Object.FindObjectsOfType<AICarts> (); }
	/// <summary>
	/// Reads the scene list directly, so inactive objects count too; the prefabs' own names differ
	/// from the (Clone) names the tests count.
	/// </summary>
	static int Count (string name) { return PlayerLoop.scene.Count (o => o.name == name); }

	[Fact]
	public void MenuHoldsTimeUntilPlay ()
	{
		Assert.Equal (0, Time.timeScale);
		Assert.True (Shown ("MenuText") && Screen.showCursor && !Shown ("PlayerSound"));
		Press ("Menu", "OnClick");
		Assert.Equal (1, Time.timeScale);
		Assert.True (!Shown ("MenuText") && !Screen.showCursor && Shown ("PlayerSound") && GameManager.run);
	}

	[Fact]
	public void HardModeTogglesSpeedsAndSpawnTime ()
	{
		Press ("Menu", "SetHardMode");
		Assert.Equal ("Hardmode ON !", Label ("HardmodeText"));
		Assert.Equal (new[] { 25f, 25f, 1f }, new[] { Player.speed, AICarts.patrolSpeed, EnemySpawn.spawnTime });
		Press ("Menu", "SetHardMode");
		Assert.Equal ("Hardmode OFF", Label ("HardmodeText"));
		Assert.Equal (new[] { 12f, 12f, 5f }, new[] { Player.speed, AICarts.patrolSpeed, EnemySpawn.spawnTime });
	}

	[Fact]
	public void FullscreenToggles ()
	{
		Press ("Menu", "OnFullscreen");
		Assert.True (Screen.fullScreen);
		Press ("Menu", "OnFullscreen");
		Assert.False (Screen.fullScreen);
	}

	[Fact]
	public void QuitEndsTheExample ()
	{
		Press ("GameOver", "Quit");
		Assert.True (Application.quitting);
		Console.SetIn (new StringReader ("Menu Quit\nMenu OnClick\n"));
		Program.Main ();
		Assert.False (GameManager.run);
	}

	[Fact]
	public void CartDrivesForwardAndSteers ()
	{
		Press ("Menu", "OnClick");
		Run (1);
		// One second at the normal speed of 12 a second puts z close to 12.
		Assert.Equal (12, Me ().position.z, 1);
		Assert.Equal (0, Me ().position.x, 3);
		Input.axes["Horizontal"] = 1;
		Run (0.5f);
		Assert.Equal (100, Me ().rotation.yaw, 1);
		Assert.True (Me ().position.x > 3);
		Assert.Equal ("0 of 10 offers !", Label ("ItemCount"));
	}

	[Fact]
	public void OffersGoToWhoeverReachesThemFirst ()
	{
		Press ("Menu", "OnClick");
		Transform offer = Offer ();
		Run (3.5f);
		Assert.True (offer.rotation.yaw > 45);
		// Putting the offer on the cart lets the cart take it: the total falls from 10 to 9, Lose
		// is played, and a new offer replaces it.
		offer.position = Carts ().Single ().transform.position;
		Run (0.1f);
		Assert.Equal (9, Player.TotalItems);
		Assert.Contains ("Lose", output.ToString ());
		Assert.NotSame (offer, Offer ());
		// Every spawn point, the first among them, gets later offers.
		Object.Destroy (GameObject.Find ("EnemySpawn"));
		Object.Destroy (Carts ()[0].gameObject);
		// A large total keeps the run going while the player collects alone; the loop allows at
		// most 40 pick-ups.
		Player.TotalItems = 100;
		Vector3 first = GameObject.Find ("ItemSpawn.0").transform.position;
		int got = 0;
		do {
			Assert.True (got++ < 40);
			Me ().position = Offer ().position;
			PlayerLoop.Frame (1 / 30f);
			// Moves back to the origin after the frame, clear of the next offer.
			Me ().position = Vector3.zero;
			Assert.Equal (got, Player.ItemCount);
		} while (!Offer ().position.Equals (first));
		Assert.Contains ("GotIt", output.ToString ());
		// A negative total is set back to 0 within a frame.
		Player.TotalItems = -1;
		PlayerLoop.Frame (0);
		Assert.Equal (0, Player.TotalItems);
	}

	[Fact]
	public void EnemyCartsSpawnAndPatrolTheirRoutes ()
	{
		Press ("Menu", "SetHardMode");
		Press ("Menu", "OnClick");
		Input.axes["Horizontal"] = 1;
		Run (3.1f);
		AICarts cart = Carts ().Single ();
		Assert.True ((cart.transform.position - GameObject.Find ("EnemySpawn").transform.position).magnitude < 3);
		Run (1);
		Assert.Equal (2, Carts ().Length);
		Object.Destroy (GameObject.Find ("EnemySpawn"));
		Object.Destroy (Carts ()[1].gameObject);
		foreach (int point in new[] { 2, 1, 2 }) {
			// For route points 2, 1, 2, the cart must come within 0.5 on the floor in at most 900
			// frames, then stay still for 0.9 s.
			Vector3 target = cart.waypoint[point].position;
			for (int i = 0; new Vector3 (target.x - cart.transform.position.x, 0, target.z - cart.transform.position.z).magnitude >= 0.5f; i++) {
				Assert.True (i < 30 * 30);
				PlayerLoop.Frame (1 / 30f);
			}
			Vector3 arrived = cart.transform.position;
			Run (0.9f);
			Assert.Equal (arrived, cart.transform.position);
		}
		// A wreck is no crash; anything else is.
		Vector3 shelf = GameObject.Find ("Shelf").transform.position;
		// At 12 before the shelf the cart is beyond the 4 + 1 = 5 contact distance, so only the
		// wreck clone placed on it is touched, and that Crashed wreck leaves the cart running; at
		// 4 before, the shelf is touched.
		cart.transform.position = shelf + new Vector3 (0, 0, -12);
		Object.Instantiate (cart.Cart, cart.transform.position, Quaternion.identity);
		PlayerLoop.Frame (1 / 30f);
		Assert.Single (Carts ());
		cart.transform.position = shelf + new Vector3 (0, 0, -4);
		PlayerLoop.Frame (1 / 30f);
		Assert.Empty (Carts ());
		// One fire, one ragdoll and two wrecks: the one placed by hand and the one the crash left.
		Assert.Equal (new[] { 1, 1, 2 }, new[] { Count ("Fire(Clone)"), Count ("Ragdoll(Clone)"), Count ("Wreck(Clone)") });
	}

	[Fact]
	public void CrashEndsTheRun ()
	{
		// A wreck on the way is no crash; the shelf ahead is.
		Object.Instantiate (Me ().GetComponent<Player> ().Cart, new Vector3 (0, 0, 20), Quaternion.identity);
		Press ("Menu", "OnClick");
		// At 12 a second, 3 s reach z 36, past the wreck but short of 55, where the shelf is
		// touched; 2 s more reach 60.
		Run (3);
		Assert.False (Player.crashed || Shown ("GameOverText"));
		Run (2);
		Assert.True (Player.crashed);
		Assert.True (!Shown ("Player") && Shown ("GameOverCamera") && Shown ("GameOverText"));
		Assert.Equal (new[] { 1, 1, 2 }, new[] { Count ("Fire(Clone)"), Count ("Ragdoll(Clone)"), Count ("Wreck(Clone)") });
	}

	[Fact]
	public void StormOpensAnExitGate ()
	{
		// Either gate may open: load again until the first one does.
		for (int i = 0; Shown ("Gate0"); i++) {
			// Allows at most 40 reloads.
			Assert.True (i < 40);
			Application.LoadLevel ("Level1");
			PlayerLoop.Frame (0);
			Press ("Menu", "OnClick");
			// Setting the count straight to the total stands for collecting every offer, which
			// brings on the storm checked below.
			Player.ItemCount = Player.TotalItems;
			Run (0.1f);
			Assert.Single (new[] { "Gate0", "Gate1" }, Shown);
		}
		Assert.True (GameManager.storm && Shown ("CheckoutText"));
		Assert.Empty (Object.FindObjectsOfType<RotateMe> ());
		Assert.Equal (1, EnemySpawn.spawnTime);
		// This point is just short of where Gate0 stood. Being 4 off the exit's line, the player
		// touches the exit from z about 103 - √(49 - 16) ≈ 97.3, roughly 1 s at 12 a second,
		// inside the 60-frame limit.
		Me ().position = new Vector3 (-4, 0, 85);
		for (int i = 0; i < 60 && !Shown ("ExitText"); i++)
			PlayerLoop.Frame (1 / 30f);
		Assert.True (Shown ("ExitText") && Screen.showCursor);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void RetryStartsLevel1Again ()
	{
		Press ("Menu", "SetHardMode");
		Press ("Menu", "OnClick");
		Run (3);
		Player.ItemCount = 3;
		Press ("GameOver", "Retry");
		// Retry resets the counts to 0 of 10, while the static hard-mode setting survives the
		// reload.
		Assert.Equal (new[] { 0f, 10f }, new[] { Player.ItemCount, Player.TotalItems });
		Assert.True (Shown ("MenuText") && Shown ("Player") && !Shown ("GameOverText"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal ("Hardmode ON !", Label ("HardmodeText"));
	}

	[Fact]
	public void FireExpiresAfterThreeSeconds ()
	{
		Press ("Menu", "OnClick");
		// Five seconds carry the player past z 55 into the shelf, which leaves a fire; 3 s later
		// it is gone.
		Run (5);
		Assert.True (Shown ("Fire(Clone)"));
		Run (3);
		Assert.False (Shown ("Fire(Clone)"));
	}

	[Fact]
	public void ScreenIsSetUpAndCursorKeptHidden ()
	{
		Assert.Equal (new[] { 1280, 720 }, new[] { Screen.width, Screen.height });
		Assert.False (Screen.fullScreen);
		Press ("Menu", "OnClick");
		// The cursor, shown again by hand, is hidden again after one frame.
		Screen.showCursor = true;
		PlayerLoop.Frame (1 / 30f);
		Assert.False (Screen.showCursor);
	}

	[Fact]
	public void MeshCombineMergesChildrenInItsOwnSpace ()
	{
		GameObject shelves = GameObject.Find ("Shelves");
		// ShelfA at local (0, 0, 2) moves its triangle (0,0,0), (1,0,0), (0,1,0) to the first
		// three points, and ShelfB at (0, 0, -2) gives the rest. Shelves' own yaw of 90 and its
		// position (30, 10) play no part, and Moveable and Vase are left out and keep rendering.
		Vector3[] merged = { new Vector3 (0, 0, 2), new Vector3 (1, 0, 2), new Vector3 (0, 1, 2), new Vector3 (0, 0, -2), new Vector3 (1, 0, -2), new Vector3 (0, 1, -2) };
		Assert.Equal (merged, shelves.GetComponent<MeshFilter> ().mesh.vertices);
		Assert.Equal (new[] { false, false, true, true, true }, new[] { "ShelfA", "ShelfB", "Moveable", "Vase", "Shelves" }.Select (n => GameObject.Find (n).GetComponent<MeshRenderer> ().enabled));
		Assert.Equal ("Shelf", shelves.GetComponent<MeshRenderer> ().material.name);
		Assert.Equal (new Vector3 (30, 0, 10), shelves.transform.position);
		Assert.Equal (90, shelves.transform.rotation.yaw);
	}

	[Fact]
	public void LitJsonTypesWorkWithLitJson ()
	{
		// Doubles 21 into the array, giving [42].
		OuyaSDK_LitJson.ExporterFunc<int> export = (value, writer) => writer.Write (value * 2);
		JsonWriter json = new JsonWriter ();
		json.WriteArrayStart ();
		export (21, json);
		json.WriteArrayEnd ();
		Assert.Equal ("[42]", json.ToString ());
		OuyaSDK_LitJson.ImporterFunc<string, int> import = int.Parse;
		Assert.Equal (7, import ("7"));
		OuyaSDK_LitJson.WrapperFactory factory = () => new JsonData ();
		IJsonWrapper wrapper = factory ();
		wrapper.SetInt (5);
		// The two enums are compared by name, so only the member names need to match.
		Assert.Equal (OuyaSDK_LitJson.JsonType.Int.ToString (), wrapper.GetJsonType ().ToString ());
	}
}
