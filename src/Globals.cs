using UnityEngine;

public class Globals : MonoBehaviour {

	/// <summary>
	/// Static, so the value survives scene loads; MenuScreen treats 1 as signed in.
	/// </summary>
	public static int SignedIn;
	public static int Score;


	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		
	}
}
