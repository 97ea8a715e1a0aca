/*
 * Builds the Level1 scene in code. Each object adds itself to the stub scene as it is created, and
 * Build then wires the scripts' fields to labels, prefabs, spawn points, routes, gates, walls and
 * the exit. The offer, the enemy cart and each wreck set are left inactive as prefabs, so Find and
 * FindObjectsOfType skip them until Instantiate makes active copies. Build runs inside
 * Application.LoadLevel after the scene is cleared, and no script's Start runs until the host's
 * next frame.
 */
using UnityEngine;
using UnityEngine.UI;

// Level1 as the Inspector sets it up, built in code: a store floor with the player's aisle ahead,
// offers' spawn points and enemy routes to the left, two exit gates and the exit at the far end.
// Art is placeholders: meshes of three vertices, empty named clips and materials.
public static class Level1
{
	public static void Build ()
	{
		GameObject menu = new GameObject ("Menu");
		StartGame startGame = menu.AddComponent<StartGame> ();
		startGame.thisText = Label ("MenuText", "Shopping cart run: Menu OnClick, Menu SetHardMode, Menu OnFullscreen, Menu Quit", true).gameObject;
		startGame.HardmodeText = Label ("HardmodeText", "", true);
		// HardmodeText sits under MenuText, so hiding MenuText hides it too, because
		// activeInHierarchy checks each parent.
		startGame.HardmodeText.transform.parent = startGame.thisText.transform;
		startGame.PlayerSound = new GameObject ("PlayerSound");
		startGame.PlayerSound.AddComponent<AudioSource> ();
		startGame.PlayerSound.AddComponent<CursorHide> ();
		new GameObject ("Camera").AddComponent<SetResolution> ();

		// Radius 0 adds no sphere collider, so the CharacterController, a Collider of radius 1, is
		// the player's only collider; the enemy cart is set up the same way.
		GameObject playerObject = Thing ("Player", "Player", 0, 0, 0);
		playerObject.AddComponent<CharacterController> ();
		Player player = playerObject.AddComponent<Player> ();
		// Each Wrecks call makes a new set, so the player and the enemy cart get separate wreck,
		// ragdoll and fire prefabs.
		GameObject[] wrecks = Wrecks ();
		player.Cart = wrecks[0];
		player.Ragdoll = wrecks[1];
		player.fire = wrecks[2];
		// It is created inactive, so GameObject.Find reports it only once something activates it.
		player.newCam = new GameObject ("GameOverCamera") { active = false }.AddComponent<Camera> ();
		player.ItemCountUI = Label ("ItemCount", "", true);

		GameObject managerObject = new GameObject ("GameManager");
		managerObject.AddComponent<AudioSource> ();
		GameManager manager = managerObject.AddComponent<GameManager> ();
		// The offer prefab is a trigger of radius 1, kept inactive so that only its copies are
		// found.
		manager.Item = Thing ("Offer", "Offer", 0, 0, 1);
		manager.Item.GetComponent<Collider> ().isTrigger = true;
		manager.Item.AddComponent<RotateMe> ();
		manager.Item.active = false;
		manager.CheckoutTima = Label ("CheckoutText", "Checkout! An exit gate is open.", true).gameObject;
		// The gates at x -4 and 4 fill the gap between the walls at x -12 and 12, all on the line
		// z = 95.
		manager.ExitGates = new[] { Thing ("Gate0", "Gate", -4, 95, 4), Thing ("Gate1", "Gate", 4, 95, 4) };
		manager.GotIt = new AudioClip { name = "GotIt" };
		manager.Lose = new AudioClip { name = "Lose" };

		// Points adds ItemSpawn.0 to ItemSpawn.3 at (-10, 20), (10, 20), (-10, 40) and (10, 40).
		Points (Thing ("ItemSpawn", "Untagged", 0, 0, 0), -10, 20, 10, 20, -10, 40, 10, 40);
		Points (Thing ("Waypoint#1", "Untagged", 0, 0, 0), -22, 20, -22, 40);
		Points (Thing ("Waypoint#2", "Untagged", 0, 0, 0), -20, 30, -10, 40);
		Points (Thing ("Waypoint#3", "Untagged", 0, 0, 0), -25, 45, -15, 50);
		Points (Thing ("Waypoint#4", "Untagged", 0, 0, 0), -25, 15, -35, 15);
		Points (Thing ("Waypoint#5", "Untagged", 0, 0, 0), -35, 40, -38, 25);

		GameObject enemy = Thing ("EnemyCart", "Enemy", 0, 0, 0);
		enemy.AddComponent<CharacterController> ();
		AICarts cart = enemy.AddComponent<AICarts> ();
		// With this value the tests see the cart stay still for 0.9 s at each route point.
		cart.pauseDuration = 1;
		wrecks = Wrecks ();
		cart.Cart = wrecks[0];
		cart.Ragdoll = wrecks[1];
		cart.fire = wrecks[2];
		enemy.active = false;
		Thing ("EnemySpawn", "Untagged", -30, 30, 0).AddComponent<EnemySpawn> ().enemy = enemy;

		// Worked: a radius-1 cart driving up x = 0 first overlaps this radius-4 shelf once its z
		// passes 60 - 5 = 55.
		Thing ("Shelf", "Wall", 0, 60, 4);
		Thing ("Wall", "Wall", -12, 95, 4);
		Thing ("Wall", "Wall", 12, 95, 4);
		// A radius-1 cart on x = 0 touches this radius-6 trigger from z 96 on, since contact
		// starts within 7.
		GameObject exit = Thing ("Exit", "Untagged", 0, 103, 6);
		exit.GetComponent<Collider> ().isTrigger = true;
		exit.AddComponent<ExitTrigger> ().ExitText = Label ("ExitText", "You reached the exit!", true).gameObject;

		GameObject gameOver = new GameObject ("GameOver");
		gameOver.AddComponent<GameOverStuff> ().GameOverUI = Label ("GameOverText", "Game over: GameOver Retry or GameOver Quit", false).gameObject;
		gameOver.AddComponent<GameOverButton> ();

		GameObject shelves = Thing ("Shelves", "Untagged", 30, 10, 0);
		// Local x, z pairs for the parts in order: ShelfA (0, 2), ShelfB (0, -2), Moveable (2, 0),
		// Vase (-2, 0).
		shelves.transform.rotation = new Quaternion { yaw = 90 };
		shelves.AddComponent<MeshFilter> ();
		shelves.AddComponent<MeshRenderer> ().material = new Material { name = "Shelf" };
		string[] parts = { "ShelfA", "ShelfB", "Moveable", "Vase" };
		float[] xz = { 0, 2, 0, -2, 2, 0, -2, 0 };
		for (int i = 0; i < parts.Length; i++) {
			// Thing sets the position while the child has no parent, so it becomes the local
			// offset, and the parent setter keeps it as it is.
			GameObject child = Thing (parts[i], "Untagged", xz[2 * i], xz[2 * i + 1], 0);
			child.transform.parent = shelves.transform;
			// Each part's mesh is a single triangle.
			child.AddComponent<MeshFilter> ().mesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3 (1, 0, 0), new Vector3 (0, 1, 0) } };
			child.AddComponent<MeshRenderer> ();
		}
		shelves.AddComponent<MeshCombine> ();
	}

	// An object on the floor at (x, z), with a sphere collider when radius > 0.
	static GameObject Thing (string name, string tag, float x, float z, float radius)
	{
		// The constructor adds the object to PlayerLoop.scene, and y stays 0, the floor.
		GameObject thing = new GameObject (name) { tag = tag };
		thing.transform.position = new Vector3 (x, 0, z);
		if (radius > 0)
			thing.AddComponent<Collider> ().radius = radius;
		return thing;
	}

	// Children of parent at the given x, z pairs.
	static void Points (GameObject parent, params float[] xz)
	{
		// Values are read in pairs, so the count must be even; child k is named parent.k.
		for (int i = 0; i < xz.Length; i += 2)
			Thing (parent.name + "." + i / 2, "Untagged", xz[i], xz[i + 1], 0).transform.parent = parent.transform;
	}

	// The prefabs a crash leaves: the wreck (tag Crashed), the ragdoll and the fire.
	static GameObject[] Wrecks ()
	{
		GameObject[] wrecks = { Thing ("Wreck", "Crashed", 0, 0, 1), Thing ("Ragdoll", "Untagged", 0, 0, 0), Thing ("Fire", "Untagged", 0, 0, 0) };
		// Only the wreck has a collider (radius 1) and a Rigidbody; the fire gets DestroyTime.
		wrecks[0].AddComponent<Rigidbody> ();
		wrecks[2].AddComponent<DestroyTime> ();
		foreach (GameObject wreck in wrecks)
			wreck.active = false;
		return wrecks;
	}

	static Text Label (string name, string text, bool shown)
	{
		// When shown is false the label starts inactive, so Find and FindObjectsOfType skip it
		// until it is activated.
		Text label = new GameObject (name) { active = shown }.AddComponent<Text> ();
		label.text = text;
		return label;
	}
}
