using UnityEngine;

public class GoogleServices : MonoBehaviour {

	// Placeholder ids, one achievement for each quarter of the run: reaching 25, 50, 75 and 100 percent.
	static string[] achievementIds = { "achievement_25_percent", "achievement_50_percent", "achievement_75_percent", "achievement_100_percent" };
	static int[] achievementMarks = { 25, 50, 75, 100 };

	// Use this for initialization
	void Start () {
		GoogleGPGS.Instance ().Login ();
	}

	// Update is called once per frame
	void Update () {
		// Globals keeps the flag across scene loads; MenuScreen treats 1 as signed in.
		Globals.SignedIn = GoogleGPGS.Instance ().IsUserLoggedIn () ? 1 : 0;
	}

	/// <summary>
	/// Called with a new best in Globals.Score: unlocks every achievement whose mark it has reached.
	/// Signed out, it does nothing.
	/// </summary>
	public static void AcheivementsCheck () {
		if (Globals.SignedIn != 1) {
			return;
		}
		for (int i = 0; i < achievementMarks.Length; i++) {
			if (Globals.Score >= achievementMarks [i]) {
				GoogleGPGS.Instance ().UnlockAchievement (achievementIds [i]);
			}
		}
	}
}
