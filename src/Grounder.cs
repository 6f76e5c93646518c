using UnityEngine;

public class Grounder : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Writes a static flag, so every Grounder in the scene shares one grounded state with Player.
	/// </summary>
	void OnCollisionStay2D (Collision2D coll){
		Player.grounded = true;
	}

	/// <summary>
	/// Leaving any one contact clears the flag even if another contact remains; OnCollisionStay2D
	/// sets it again on the next physics step.
	/// </summary>
	void OnCollisionExit2D (Collision2D coll) {
		Player.grounded = false;
	}
}
