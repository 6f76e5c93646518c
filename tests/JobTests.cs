/*
 * Builds the scenes Program describes and checks what the scripts leave behind: scene objects and
 * clone names, PlayerPrefs, Application.requests, Globals and the GoogleGPGS call log. CleanState
 * resets the shared static state before each test. Frames advance only through Scene.Step, called
 * directly or through Level.RunOnGround and Program.Click. Input goes into Input.pressed or
 * GUI.click just before the Step that reads it, because Step clears both afterwards, and
 * collisions are delivered by hand with SendMessage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// The scripts share static state, so each test starts from a clean one.
public abstract class CleanState
{
	/// <summary>
	/// xUnit makes a new instance of the test class for each test, so this runs before every one.
	/// Scene.Clear also empties PlayerPrefs and Application.requests, and the Reset calls swap in
	/// fresh singletons, so call logs and ad counts start empty.
	/// </summary>
	protected CleanState ()
	{
		Scene.Clear ();
		GoogleGPGS.Reset ();
		AdmobAd.Reset ();
		Globals.SignedIn = 0;
		Globals.Score = 0;
		Time.deltaTime = 0.1f;
	}

	protected static List<string> Calls { get { return GoogleGPGS.Instance ().calls; } }
}

public class LevelTests : CleanState
{
	Level level;

	public LevelTests () { level = new Level (); }

	void Die (GameObject by)
	{
		// The first Step sends Start to every object not yet started, so the player's Start has
		// run before the collision reaches it. The second Step runs one frame after the death.
		Scene.Step ();
		level.player.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D (by));
		Scene.Step ();
	}

	/// <summary>
	/// Instantiate names a copy after its source plus "(Clone)", so "WaterPuff(Clone)" counts
	/// copies of the prefab Level.Puff made.
	/// </summary>
	int Count (string name) { return Scene.objects.Count (o => o.name == name); }

	[Fact]
	public void RunMovesRightAndShowsProgress ()
	{
		level.RunOnGround ();
		level.RunOnGround ();
		Assert.Equal (-3f, level.player.transform.position.x, 3);
		Assert.Equal ("3%", level.player.distanceText.text);
	}

	[Fact]
	public void JumpAddsForceForTheFirstFifteenHundredthsOnlyAndOnlyFromTheGround ()
	{
		Rigidbody2D body = level.player.GetComponent<Rigidbody2D> ();
		Scene.Step ();
		level.player.JumpUp ();
		Scene.Step ();
		Scene.Step ();
		Assert.Equal (100f, body.force.y, 3);
		level.player.JumpDown ();
		level.ground.SendMessage ("OnCollisionExit2D", new Collision2D (level.player.gameObject));
		level.player.JumpUp ();
		Scene.Step ();
		Assert.False (level.player.jumping);
		level.RunOnGround ();
		level.player.JumpUp ();
		Scene.Step ();
		// Rigidbody2D.force is a running sum that is never cleared, so 200 means the second jump
		// added another 100 to the first.
		Assert.Equal (200f, body.force.y, 3);
	}

	[Fact]
	public void FallingInTheWaterEndsTheGameAndSavesANewBest ()
	{
		// Signed in, so GoogleServices.AcheivementsCheck gets past its early return. A Score of 25
		// reaches only the first mark, so achievement_25_percent is the only unlock.
		Globals.SignedIn = 1;
		level.player.transform.position = new Vector3 (56, 0, 0);
		Die (level.water);
		Assert.Equal (0f, level.player.speed);
		Assert.False (level.player.rend.enabled);
		Assert.Equal (12, Count ("WaterPuff(Clone)"));
		Assert.Equal (1, Count ("DeadSound(Clone)"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Deaths"));
		Assert.Equal ((25, 25), (PlayerPrefs.GetInt ("Best"), Globals.Score));
		Assert.Contains ("UnlockAchievement (achievement_25_percent)", Calls);
		Assert.Equal ("25% 25%", level.player.currentDistance.text + " " + level.player.bestDistance.text);
		Assert.Equal ((false, true), (level.player.mainPanel.activeSelf, level.player.gameOverPanel.activeSelf));
		Assert.False (level.player);
	}

	[Fact]
	public void SpikeSpawnsRedPuffs ()
	{
		Die (level.spike);
		Assert.Equal (12, Count ("RedPuff(Clone)"));
		Assert.Equal (0, Count ("WaterPuff(Clone)"));
	}

	[Fact]
	public void FourthDeathLoadsAnAdAndResetsDeaths ()
	{
		PlayerPrefs.SetInt ("Deaths", 3);
		Die (level.water);
		Assert.Equal (1, AdmobAd.Instance ().interstitials);
		Assert.Equal (0, PlayerPrefs.GetInt ("Deaths"));
	}

	[Fact]
	public void ALowerDistanceLeavesBestAndScore ()
	{
		Globals.SignedIn = 1;
		PlayerPrefs.SetInt ("Best", 50);
		Die (level.water);
		// Even when signed in, a Score left at 0 reaches none of the marks 25, 50, 75 and 100, so
		// no unlock call can appear.
		Assert.Equal ((50, 0), (PlayerPrefs.GetInt ("Best"), Globals.Score));
		Assert.Equal ("50%", level.player.bestDistance.text);
		Assert.DoesNotContain (Calls, c => c.StartsWith ("UnlockAchievement"));
	}

	[Fact]
	public void EscapeReloadsTheLevel ()
	{
		Input.pressed = KeyCode.Escape;
		Scene.Step ();
		Assert.Equal (new[] { "LoadLevel 1" }, Application.requests);
	}

	[Fact]
	public void PuffsRiseSpinAndVanishOnlyInTheWater ()
	{
		Die (level.water);
		// This extra frame is for the clones. The expected 150 and 30 are the power and spin
		// Level.Puff set on the prefab, which Instantiate's member-wise copy of each component
		// carries over.
		Scene.Step ();
		GameObject[] puffs = Scene.objects.Where (o => o.name == "WaterPuff(Clone)").ToArray ();
		Rigidbody2D body = puffs [0].GetComponent<Rigidbody2D> ();
		Assert.Equal ((150f, 30f), (body.force.y, body.torque));
		puffs [0].SendMessage ("OnCollisionEnter2D", new Collision2D (level.water));
		puffs [1].SendMessage ("OnCollisionEnter2D", new Collision2D (level.spike));
		// Destroy marks the object at once, so the puff hit by water tests false right after the
		// message, while the puff hit by the spike stays alive.
		Assert.False (puffs [0]);
		Assert.True (puffs [1]);
	}

	[Fact]
	public void CameraEasesAfterThePlayerAndStaysWhenItIsGone ()
	{
		// The player's object was added to the scene before the camera's, so in each Step the
		// player's Update runs first and the camera follows where the player has just moved.
		Scene.Step ();
		Vector3 position = level.camera.transform.position;
		Assert.Equal (-1.2f, position.x, 3);
		Assert.Equal ((0f, -10f), (position.y, position.z));
		Die (level.water);
		position = level.camera.transform.position;
		// Step has already dropped the destroyed player from Scene.objects, and this further frame
		// must leave the camera's x unchanged.
		Scene.Step ();
		Assert.Equal (position.x, level.camera.transform.position.x);
	}

	[Fact]
	public void GameOverButtons ()
	{
		level.camera.QuitToTitle ();
		level.camera.TitleScreen ();
		level.camera.Restart ();
		level.camera.Rate ();
		Assert.Equal (new[] { "LoadLevel Title", "LoadLevel Title", "LoadLevel 1", "OpenURL market://details?id=com.jalletix.mrjump" }, Application.requests);
	}
}

public class TitleTests : CleanState
{
	MenuScreen menu;

	public TitleTests () { menu = Program.Title (); }

	[Fact]
	public void MenuShowsBestAndItsButtonsAsk ()
	{
		PlayerPrefs.SetInt ("Best", 42);
		Scene.Step ();
		Assert.Equal ("42%", menu.bestScore.text);
		menu.LevelSelect ();
		menu.Rate ();
		Assert.Equal (new[] { "LoadLevel Level1", "OpenURL market://details?id=com.jalletix.mrjump" }, Application.requests);
	}

	[Fact]
	public void FirstRunShowsAndStoresZero ()
	{
		Scene.Step ();
		Assert.Equal ("0%", menu.bestScore.text);
		Assert.True (PlayerPrefs.HasKey ("Best"));
	}

	[Fact]
	public void QuitLogsOutOnlyWhenSignedIn ()
	{
		Globals.SignedIn = 0;
		menu.Quit ();
		Assert.DoesNotContain ("Logout ()", Calls);
		Globals.SignedIn = 1;
		menu.Quit ();
		Assert.Contains ("Logout ()", Calls);
		Assert.Equal (new[] { "Quit", "Quit" }, Application.requests);
	}

	[Fact]
	public void ServicesSignInAndUnlockReachedMarks ()
	{
		// This first Step sends Start, so Login is the first logged call. Update then sets
		// Globals.SignedIn from IsUserLoggedIn.
		Scene.Step ();
		Assert.Equal ("Login ()", Calls [0]);
		Assert.Equal (1, Globals.SignedIn);
		Globals.Score = 60;
		GoogleServices.AcheivementsCheck ();
		Assert.Equal (new[] { "UnlockAchievement (achievement_25_percent)", "UnlockAchievement (achievement_50_percent)" },
			Calls.Where (c => c.StartsWith ("Unlock")));
		GoogleGPGS.Instance ().Logout ();
		Scene.Step ();
		Assert.Equal (0, Globals.SignedIn);
	}

	[Fact]
	public void AchievementsCheckSignedOutDoesNothing ()
	{
		Globals.Score = 100;
		GoogleServices.AcheivementsCheck ();
		Assert.Empty (Calls);
	}
}

public class TestScreenTests : CleanState
{
	/// <summary>
	/// The button width the presses assume: the 1080-pixel screen, less 40 for the 10-pixel margins
	/// and gaps, split in three, about 346.67.
	/// </summary>
	const float width = (1080 - 40) / 3f;

	public TestScreenTests ()
	{
		Program.TestScreen (1080, 1920);
		Screen.width = 400;
	}

	/// <summary>Clicks inside each button given as a column (0 to 2) and a row (0 on).</summary>
	static void Press (params int[] places)
	{
		// Each pair aims one pixel inside the right edge and one pixel below the top of its cell.
		// For column 2, row 0 that is x = 10 + 2 × 356.67 + 345.67 ≈ 1069 and y = 11. Each Click
		// is its own Step, which clears GUI.click, so one press hits one button.
		for (int i = 0; i < places.Length; i += 2)
			Program.Click (10 + places [i] * (10 + width) + width - 1, 10 + places [i + 1] * 70 + 1);
	}

	static void Expect (params string[] calls)
	{
		// Calls starting with "Get" are left out, which also drops the GetCurrentRoom calls these
		// tests make themselves.
		Assert.Equal (calls, Calls.Where (c => !c.StartsWith ("Get")));
	}

	[Fact]
	public void SignIn ()
	{
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		Press (0, 0, 2, 2, 1, 0);
		Console.SetOut (output);
		Expect ("Login ()", "IsUserLoggedIn ()", "Logout ()");
		Assert.Contains ("IsUserLoggedIn: True", log.ToString ());
	}

	[Fact]
	public void Leaderboards ()
	{
		Press (2, 0, 0, 1, 1, 1, 0, 2, 0, 3);
		Expect ("LoadLeaderboardMetadata (your_leaderboard_id)", "LoadLeaderboardScores (your_leaderboard_id, ALL_TIME, 20)",
			"LoadCurrentPlayerLeaderboardScore (your_leaderboard_id)", "ShowAllLeaderboards ()", "SubmitScore (your_leaderboard_id, 100)");
	}

	[Fact]
	public void Achievements ()
	{
		Press (2, 1, 1, 2, 1, 3, 2, 3);
		Expect ("LoadAchievements ()", "ShowAchievements ()", "UnlockAchievement (achievement_id_to_be_unlocked)",
			"IncrementAchievement (achievement_id_to_be_incremented, 1)");
	}

	[Fact]
	public void RoomButtonsNeedARoomAndSendToTheFirstOtherParticipant ()
	{
		Press (0, 5, 1, 5, 2, 5, 0, 6, 1, 6);
		Expect ();
		// Inbox, invite and quick game. Each room-opening call makes a new room, so the quick
		// game's room-2, holding self and player-1, is the current one.
		Press (0, 4, 2, 4, 1, 4);
		GoogleGPGS.Instance ().GetCurrentRoom ().participants.Add (new GoogleParticipant { participantId = "player-2" });
		Press (1, 5, 2, 5, 0, 6, 1, 6, 0, 5, 0, 5);
		Expect ("ShowInvitationInbox ()", "InvitePlayersToRoom (1, 1)", "StartQuickGame (1, 1, 0)",
			"BroadcastReliableMessage (room-2, byte[8])", "SendReliableMessage (room-2, player-1, byte[8])",
			"BroadcastUnreliableMessage (room-2, byte[8])", "SendUnreliableMessage (room-2, player-1, byte[8])", "LeaveRoom (room-2)");
	}

	[Fact]
	public void SendWithNoOtherParticipantSendsNothing ()
	{
		Press (1, 4);
		// Removes player-1, leaving only self in the room.
		GoogleGPGS.Instance ().GetCurrentRoom ().participants.RemoveAt (1);
		Press (2, 5, 1, 6);
		Expect ("StartQuickGame (1, 1, 0)");
	}

	[Fact]
	public void CloudAndSavedGames ()
	{
		Press (2, 6, 0, 7, 1, 7, 2, 7);
		Expect ("SaveDataToCloud (0, byte[8])", "LoadDataFromCloud (0)", "ShowSavedGames ()", "SaveGame (byte[8], null, Saved game)");
	}

	[Fact]
	public void EscapeQuits ()
	{
		Input.pressed = KeyCode.Escape;
		Scene.Step ();
		Assert.Equal (new[] { "Quit" }, Application.requests);
	}
}
