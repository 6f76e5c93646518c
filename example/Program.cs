// Does Unity's part, and no more: builds each scene's objects with the scripts from src/ and the
// fields the editor would set, presses the buttons a player would, delivers the collisions the
// physics would and runs frames through the stand-in's Scene.Step. The numbers are the example's own.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The scene "Level1": the player, the camera following it, the ground, the water and a spike.</summary>
public class Level
{
	public Player player;
	public CameraMove camera;
	public GameObject ground, water, spike;

	public Level ()
	{
		Scene.objects.Clear ();
		Application.loadedLevel = 1;
		ground = Scene.Add (new GameObject ("Ground"));
		water = Scene.Add (new GameObject ("WaterCollider"));
		spike = Scene.Add (new GameObject ("Spike") { tag = "Spike" });
		ground.AddComponent<Grounder> ();
		GameObject body = Scene.Add (new GameObject ("Player"));
		body.transform.position = new Vector3 (-11, 0, 0);
		body.AddComponent<Renderer> ();
		body.AddComponent<Rigidbody2D> ();
		player = body.AddComponent<Player> ();
		player.speed = 40;
		player.jumpHeight = 500;
		player.jumpHeightMultiplier = 2;
		player.waterClone = Puff ("WaterPuff");
		player.redClone = Puff ("RedPuff");
		player.soundDead = new GameObject ("DeadSound");
		player.mainPanel = Scene.Add (new GameObject ("MainPanel"));
		player.gameOverPanel = Scene.Add (new GameObject ("GameOverPanel"));
		player.gameOverPanel.SetActive (false);
		player.distanceText = Label ("Distance");
		player.currentDistance = Label ("CurrentDistance");
		player.bestDistance = Label ("BestDistance");
		camera = Scene.Add (new GameObject ("Main Camera")).AddComponent<CameraMove> ();
		camera.transform.position = new Vector3 (0, 0, -10);
		camera.player = body;
		camera.moveSpeed = 4;
		camera.offset = -4;
	}

	/// <summary>A puff prefab, kept out of the scene until the player instantiates it.</summary>
	static Transform Puff (string name)
	{
		GameObject prefab = new GameObject (name);
		prefab.AddComponent<Rigidbody2D> ();
		water script = prefab.AddComponent<water> ();
		script.power = 150;
		script.spin = 30;
		return prefab.transform;
	}

	static Text Label (string name) { return Scene.Add (new GameObject (name)).AddComponent<Text> (); }

	/// <summary>One physics step with the player on the ground, then one frame.</summary>
	public void RunOnGround ()
	{
		ground.SendMessage ("OnCollisionStay2D", new Collision2D (player.gameObject));
		Scene.Step ();
	}
}

public static class Program
{
	/// <summary>The scene "Title": Google services signing in and the menu with its best label.</summary>
	public static MenuScreen Title ()
	{
		Scene.objects.Clear ();
		Scene.Add (new GameObject ("GoogleServices")).AddComponent<GoogleServices> ();
		MenuScreen menu = Scene.Add (new GameObject ("Menu")).AddComponent<MenuScreen> ();
		menu.bestScore = Scene.Add (new GameObject ("BestScore")).AddComponent<Text> ();
		return menu;
	}

	/// <summary>The Google Play Games test screen on a screen of the given size.</summary>
	public static GoogleGPGSTest TestScreen (int width, int height)
	{
		Scene.objects.Clear ();
		Screen.width = width;
		Screen.height = height;
		return Scene.Add (new GameObject ("GPGSTest")).AddComponent<GoogleGPGSTest> ();
	}

	/// <summary>Clicks the screen at (x, y) and runs the frame that reads the click.</summary>
	public static void Click (float x, float y)
	{
		GUI.click = new Vector3 (x, y, 0);
		Scene.Step ();
	}

	public static void Main ()
	{
		Time.deltaTime = 0.02f;
		MenuScreen menu = Title ();
		Scene.Step ();
		Console.WriteLine ("Title: best " + menu.bestScore.text + ", Globals.SignedIn " + Globals.SignedIn);
		menu.LevelSelect ();
		Console.WriteLine ("Level Select: " + Application.requests.Last ());

		Level level = new Level ();
		Player player = level.player;
		for (int frame = 1; frame <= 60; frame++) {
			level.RunOnGround ();
			if (frame % 20 == 0)
				Console.WriteLine ("Running: " + player.distanceText.text + ", camera x " + level.camera.transform.position.x);
		}
		player.JumpUp ();
		level.ground.SendMessage ("OnCollisionExit2D", new Collision2D (player.gameObject));
		for (int frame = 0; frame < 20; frame++)
			Scene.Step ();
		player.JumpDown ();
		Console.WriteLine ("Jump held 0.4 s: upward force " + player.GetComponent<Rigidbody2D> ().force.y);
		for (int frame = 0; frame < 40; frame++)
			level.RunOnGround ();
		Console.WriteLine ("Ran on: " + player.distanceText.text + ", camera x " + level.camera.transform.position.x);
		player.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D (level.water));
		Scene.Step ();
		Console.WriteLine ("Into the water: " + Scene.objects.Count (o => o.name == "WaterPuff(Clone)") + " water puffs, player alive " + (bool) player
			+ "; game over: current " + player.currentDistance.text + ", best " + player.bestDistance.text
			+ ", main panel " + player.mainPanel.activeSelf + ", game-over panel " + player.gameOverPanel.activeSelf);
		Console.WriteLine ("PlayerPrefs: Deaths " + PlayerPrefs.GetInt ("Deaths") + ", Best " + PlayerPrefs.GetInt ("Best"));
		level.camera.QuitToTitle ();
		Console.WriteLine ("Quit to Title: " + Application.requests.Last ());
		menu = Title ();
		Scene.Step ();
		Console.WriteLine ("Title: best " + menu.bestScore.text);

		float w = (1080 - 40) / 3f;
		TestScreen (1080, 1920);
		Click (10 + w / 2, 40);
		Click (20 + w * 1.5f, 320);
		Click (30 + w * 2.5f, 390);
		Click (30 + w * 2.5f, 460);
	}
}
