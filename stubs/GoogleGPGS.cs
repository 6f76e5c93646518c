// A plain stand-in for the Google Play Games Services plugin, a sign-in and game-server client that
// is not rebuilt here. Each call is written with Debug.Log and kept in calls; state is kept only where
// a script reads a result back: the sign-in and the current room.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum GoogleLeaderboardTimeSpan { ALL_TIME }

public class GoogleParticipant
{
	public string participantId;
}

public class GoogleRoom
{
	public string roomId;
	public List<GoogleParticipant> participants = new List<GoogleParticipant> ();
}

public class GoogleGPGS
{
	static GoogleGPGS instance = new GoogleGPGS ();
	public List<string> calls = new List<string> ();
	bool loggedIn;
	GoogleRoom room;
	int rooms;

	public static GoogleGPGS Instance () { return instance; }

	public static void Reset () { instance = new GoogleGPGS (); }

	void Call (string method, params object[] args)
	{
		string line = method + " (" + string.Join (", ", args.Select (a => a is byte[] b ? "byte[" + b.Length + "]" : a ?? "null")) + ")";
		Debug.Log ("GoogleGPGS." + line);
		calls.Add (line);
	}

	public void Login () { Call ("Login"); loggedIn = true; }
	public void Logout () { Call ("Logout"); loggedIn = false; }
	public bool IsUserLoggedIn () { Call ("IsUserLoggedIn"); return loggedIn; }
	public void LoadLeaderboardMetadata (string leaderboardId) { Call ("LoadLeaderboardMetadata", leaderboardId); }
	public void LoadLeaderboardScores (string leaderboardId, GoogleLeaderboardTimeSpan span, int count) { Call ("LoadLeaderboardScores", leaderboardId, span, count); }
	public void LoadCurrentPlayerLeaderboardScore (string leaderboardId) { Call ("LoadCurrentPlayerLeaderboardScore", leaderboardId); }
	public void ShowAllLeaderboards () { Call ("ShowAllLeaderboards"); }
	public void SubmitScore (string leaderboardId, long score) { Call ("SubmitScore", leaderboardId, score); }
	public void LoadAchievements () { Call ("LoadAchievements"); }
	public void ShowAchievements () { Call ("ShowAchievements"); }
	public void UnlockAchievement (string achievementId) { Call ("UnlockAchievement", achievementId); }
	public void IncrementAchievement (string achievementId, int steps) { Call ("IncrementAchievement", achievementId, steps); }
	public void ShowInvitationInbox () { Call ("ShowInvitationInbox"); }

	public void StartQuickGame (int minOpponents, int maxOpponents, int variant)
	{
		Call ("StartQuickGame", minOpponents, maxOpponents, variant);
		// The room exists as soon as the call returns, with exactly minOpponents others; the real
		// service fills a room asynchronously.
		OpenRoom (minOpponents);
	}

	public void InvitePlayersToRoom (int minOpponents, int maxOpponents)
	{
		Call ("InvitePlayersToRoom", minOpponents, maxOpponents);
		OpenRoom (minOpponents);
	}

	// A room holding the local player, "self", and the given number of others.
	void OpenRoom (int opponents)
	{
		room = new GoogleRoom { roomId = "room-" + ++rooms };
		room.participants.Add (new GoogleParticipant { participantId = "self" });
		for (int i = 1; i <= opponents; i++)
			room.participants.Add (new GoogleParticipant { participantId = "player-" + i });
	}

	public GoogleRoom GetCurrentRoom () { Call ("GetCurrentRoom"); return room; }
	/// <summary>
	/// A fixed id matching the first participant OpenRoom adds; the real service gives the
	/// signed-in player's own id.
	/// </summary>
	public string GetSelfParticipantId () { Call ("GetSelfParticipantId"); return "self"; }
	public void LeaveRoom (string roomId) { Call ("LeaveRoom", roomId); room = null; }
	public void BroadcastReliableMessage (string roomId, byte[] data) { Call ("BroadcastReliableMessage", roomId, data); }
	public void BroadcastUnreliableMessage (string roomId, byte[] data) { Call ("BroadcastUnreliableMessage", roomId, data); }
	public void SendReliableMessage (string roomId, string participantId, byte[] data) { Call ("SendReliableMessage", roomId, participantId, data); }
	public void SendUnreliableMessage (string roomId, string participantId, byte[] data) { Call ("SendUnreliableMessage", roomId, participantId, data); }
	public void SaveDataToCloud (int slot, byte[] data) { Call ("SaveDataToCloud", slot, data); }
	public void LoadDataFromCloud (int slot) { Call ("LoadDataFromCloud", slot); }
	public void ShowSavedGames () { Call ("ShowSavedGames"); }
	public void SaveGame (byte[] data, object image, string description) { Call ("SaveGame", data, image, description); }
}
