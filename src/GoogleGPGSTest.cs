/*
 * Draws a grid of immediate-mode GUI buttons, three per row. Each button calls one method on the
 * GoogleGPGS singleton, using the IDs set on this component or fixed arguments. Room buttons first
 * fetch the current room and do nothing when there is none. The direct-send buttons also need the
 * player's own participant ID to pick a recipient. Pressing Escape quits the application.
 */
using System;
using UnityEngine;

public class GoogleGPGSTest : MonoBehaviour {
	/// <summary>
	/// These IDs are set in the Inspector: every leaderboard button uses leaderboardId, and the
	/// unlock and increment buttons each use their own achievement ID.
	/// </summary>
	public string leaderboardId = "your_leaderboard_id";
	public string achievementIdToBeUnlocked = "achievement_id_to_be_unlocked";
	public string achievementIdToBeIncremented = "achievement_id_to_be_incremented";
	/// <summary>
	/// Computed once when the component is constructed, so that three buttons plus four 10-pixel
	/// gaps span the shorter screen side; e.g. on 1080x1920, (1080 - 40) / 3 ≈ 346.7 pixels each.
	/// It is not recomputed after a resize or rotation.
	/// </summary>
	private float _buttonWidth = (Mathf.Min (Screen.height, Screen.width) - 40f) / 3f;
	/// <summary>
	/// Rows start 70 pixels apart (10, 80, ... 500), which leaves a 10-pixel gap under each
	/// 60-pixel button.
	/// </summary>
	private float _buttonHeight = 60f;

	/// <summary>
	/// OnGUI can run several times per frame, but GUI.Button returns true only on the event that
	/// completes a click, so each press fires its call once.
	/// </summary>
	void OnGUI ()
	{	
		// Login
		if (GUI.Button (new Rect (10f, 10f, _buttonWidth, _buttonHeight), "Login")) {
			GoogleGPGS.Instance ().Login ();
		}
		// Logout
		if (GUI.Button (new Rect (20f + _buttonWidth, 10f, _buttonWidth, _buttonHeight), "Logout")) {
			GoogleGPGS.Instance ().Logout ();
		}
		// Load Leaderboard Metadata
		if (GUI.Button (new Rect (30f + 2f * _buttonWidth, 10f, _buttonWidth, _buttonHeight), "Load Leaderboard\nMetadata")) {
			GoogleGPGS.Instance ().LoadLeaderboardMetadata (leaderboardId);
		}
		// Load Leaderboard Scores
		if (GUI.Button (new Rect (10f, 80f, _buttonWidth, _buttonHeight), "Load Leaderboard\nScores")) {
			GoogleGPGS.Instance ().LoadLeaderboardScores (leaderboardId, GoogleLeaderboardTimeSpan.ALL_TIME, 20);
		}
		// Load Current Player's Leaderboard Score
		if (GUI.Button (new Rect (20f + _buttonWidth, 80f, _buttonWidth, _buttonHeight), "Load Current Player's\nScore Data")) {
			GoogleGPGS.Instance ().LoadCurrentPlayerLeaderboardScore (leaderboardId);
		}
		// Load Achievements
		if (GUI.Button (new Rect (30f + 2f * _buttonWidth, 80f, _buttonWidth, _buttonHeight), "Load Achievements")) {
			GoogleGPGS.Instance ().LoadAchievements ();
		}
		// Show All Leaderboards
		if (GUI.Button (new Rect (10f, 150f, _buttonWidth, _buttonHeight), "Show All\nLeaderboards")) {
			GoogleGPGS.Instance ().ShowAllLeaderboards ();
		}
		// Show Achievements
		if (GUI.Button (new Rect (20f + _buttonWidth, 150f, _buttonWidth, _buttonHeight), "Show Achievements")) {
			GoogleGPGS.Instance ().ShowAchievements ();
		}
		// Is User Logged In
		if (GUI.Button (new Rect (30f + 2f * _buttonWidth, 150f, _buttonWidth, _buttonHeight), "IsUserLoggedIn")) {
			// This only logs the result; nothing on screen changes.
			Debug.Log ("IsUserLoggedIn: " + GoogleGPGS.Instance ().IsUserLoggedIn ());
		}
		// Submit Score
		if (GUI.Button (new Rect (10f, 220f, _buttonWidth, _buttonHeight), "Submit Score")) {
			GoogleGPGS.Instance ().SubmitScore (leaderboardId, 100L);
		}
		// Unlock Achievement
		if (GUI.Button (new Rect (20f + _buttonWidth, 220f, _buttonWidth, _buttonHeight), "Unlock\nAchievement")) {
			GoogleGPGS.Instance ().UnlockAchievement (achievementIdToBeUnlocked);
		}
		// Increment Achievement
		if (GUI.Button (new Rect (30f + 2f * _buttonWidth, 220f, _buttonWidth, _buttonHeight), "Increment\nAchievement")) {
			GoogleGPGS.Instance ().IncrementAchievement (achievementIdToBeIncremented, 1);
		}
		// Show Invitation Inbox
		if (GUI.Button (new Rect (10f, 290f, _buttonWidth, _buttonHeight), "Show Invitation Inbox")) {
			GoogleGPGS.Instance ().ShowInvitationInbox ();
		}
		// Start Quick Game
		if (GUI.Button (new Rect (20f + _buttonWidth, 290f, _buttonWidth, _buttonHeight), "Start QuickGame")) {
			GoogleGPGS.Instance ().StartQuickGame (1, 1, 0);
		}
		// Invite Players to Room
		if (GUI.Button (new Rect (30f + 2f * _buttonWidth, 290f, _buttonWidth, _buttonHeight), "Invite Players\nto Room")) {
			GoogleGPGS.Instance ().InvitePlayersToRoom (1, 1);
		}
		// Leave Room
		if (GUI.Button (new Rect (10f, 360f, _buttonWidth, _buttonHeight), "Leave Room")) {
			// Leaving needs the room ID, so this button does nothing until a room exists.
			GoogleRoom currentRoom = GoogleGPGS.Instance ().GetCurrentRoom ();
			if (currentRoom != null) {
				GoogleGPGS.Instance ().LeaveRoom (currentRoom.roomId);
			}
		}
		// Broadcast Reliable Message
		if (GUI.Button (new Rect (20f + _buttonWidth, 360f, _buttonWidth, _buttonHeight), "Broadcast\nReliable Message")) {
			GoogleRoom currentRoom = GoogleGPGS.Instance ().GetCurrentRoom ();
			if (currentRoom != null) {
				// Broadcasting goes to the whole room, so no participant lookup is needed, unlike
				// the send buttons.
				GoogleGPGS.Instance ().BroadcastReliableMessage (currentRoom.roomId, new byte[]{ 1, 2, 3, 4, 5, 6, 7, 8 });
			}
		}
		// Send Reliable Message
		if (GUI.Button (new Rect (30f + 2f * _buttonWidth, 360f, _buttonWidth, _buttonHeight), "Send\nReliable Message")) {
			GoogleRoom currentRoom = GoogleGPGS.Instance ().GetCurrentRoom ();
			if (currentRoom != null) {
				// The player's own ID is needed to skip themselves when choosing a recipient; if
				// it is null, or the participant list is null or empty, nothing is sent.
				string self = GoogleGPGS.Instance ().GetSelfParticipantId ();
				if (self != null && currentRoom.participants != null && currentRoom.participants.Count > 0) {
					// Only the first non-null participant whose ID differs from self receives the
					// bytes, then the loop breaks; e.g. with participants [self, A, B], only A is
					// sent to.
					for (int i = 0; i < currentRoom.participants.Count; i++) {
						GoogleParticipant participant = currentRoom.participants [i];
						if (participant != null) {
							string participantId = participant.participantId;
							if (participantId != null && !participantId.Equals (self)) {
								GoogleGPGS.Instance ().SendReliableMessage (currentRoom.roomId, participantId, new byte[]{ 1, 2, 3, 4, 5, 6, 7, 8 });
								break;
							}
						}
					}
				}
			}
		}
		// Broadcast Unreliable Message
		if (GUI.Button (new Rect (10f, 430f, _buttonWidth, _buttonHeight), "Broadcast\nUnreliable Message")) {
			GoogleRoom currentRoom = GoogleGPGS.Instance ().GetCurrentRoom ();
			if (currentRoom != null) {
				GoogleGPGS.Instance ().BroadcastUnreliableMessage (currentRoom.roomId, new byte[]{ 1, 2, 3, 4, 5, 6, 7, 8 });
			}
		}
		// Send Unreliable Message
		if (GUI.Button (new Rect (20f + _buttonWidth, 430f, _buttonWidth, _buttonHeight), "Send\nUnreliable Message")) {
			GoogleRoom currentRoom = GoogleGPGS.Instance ().GetCurrentRoom ();
			if (currentRoom != null) {
				// Picks the recipient the same way as the reliable send above, but makes the
				// unreliable call.
				string self = GoogleGPGS.Instance ().GetSelfParticipantId ();
				if (self != null && currentRoom.participants != null && currentRoom.participants.Count > 0) {
					for (int i = 0; i < currentRoom.participants.Count; i++) {
						GoogleParticipant participant = currentRoom.participants [i];
						if (participant != null) {
							string participantId = participant.participantId;
							if (participantId != null && !participantId.Equals (self)) {
								GoogleGPGS.Instance ().SendUnreliableMessage (currentRoom.roomId, participantId, new byte[]{ 1, 2, 3, 4, 5, 6, 7, 8 });
								break;
							}
						}
					}
				}
			}
		}
		// Save Data to the Cloud
		if (GUI.Button (new Rect (30f + 2f * _buttonWidth, 430f, _buttonWidth, _buttonHeight), "Save Data\nto the Cloud")) {
			// This button and the load button both pass 0 as the first argument.
			GoogleGPGS.Instance ().SaveDataToCloud (0, new byte[]{ 1, 2, 3, 4, 5, 6, 7, 8 });
		}
		// Load Data from the Cloud
		if (GUI.Button (new Rect (10f, 500f, _buttonWidth, _buttonHeight), "Load Data\nfrom the Cloud")) {
			GoogleGPGS.Instance ().LoadDataFromCloud (0);
		}
		// Show Saved Games
		if (GUI.Button (new Rect (20f + _buttonWidth, 500f, _buttonWidth, _buttonHeight), "Show Saved Games")) {
			GoogleGPGS.Instance ().ShowSavedGames ();
		}
		// Save Game
		if (GUI.Button (new Rect (30f + 2f * _buttonWidth, 500f, _buttonWidth, _buttonHeight), "Save Game")) {
			GoogleGPGS.Instance ().SaveGame (new byte[]{ 1, 2, 3, 4, 5, 6, 7, 8 }, null, "Saved game");
		}
	}

	void Update () {
		// Unity also reports the Android back button as Escape, so either one exits the app from
		// this screen.
		if (Input.GetKeyDown(KeyCode.Escape)) { 
			Application.Quit(); 
		}
	}
}
