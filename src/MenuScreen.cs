/*
 * Runs the title menu: on load it shows the stored best score as a percentage, and its buttons
 * open the first level, open the store page, or quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScreen : MonoBehaviour {

	public Text bestScore;


	// Use this for initialization
	void Start () {

		if (!PlayerPrefs.HasKey ("Best")) {
			PlayerPrefs.SetInt ("Best", 0);
		}

		bestScore.text = PlayerPrefs.GetInt ("Best") + "%";
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void LevelSelect(){
		Application.LoadLevel ("Level1");
	}

	public void Rate(){
		Application.OpenURL ("market://details?id=com.jalletix.mrjump");
	}

	public void Quit (){

		// Logs out first only when SignedIn is 1.
		if (Globals.SignedIn == 1) {
			GoogleGPGS.Instance ().Logout ();
		}
			Application.Quit ();
	}


}
