using UnityEngine;

public class CameraMove : MonoBehaviour {

	public GameObject player;
	public float moveSpeed;
	public float offset;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		// Skips following once the player reference is empty, including after the player object is
		// destroyed.
		if (player) {
			Vector3 desiredPos;
			desiredPos = player.transform.position;
			// Only x is followed; y stays where the camera is and z is pinned at -10 so the camera
			// stays in front of the 2D scene.
			desiredPos.y = transform.position.y;
			desiredPos.z = -10;
			desiredPos.x = desiredPos.x - offset;

			// Eases toward the target: each frame moves moveSpeed * deltaTime of the remaining
			// gap, so a moveSpeed of 5 at 60 fps closes about 8% per frame. A product of 1 or more snaps
			// straight to the target.
			transform.position = Vector3.Lerp (transform.position, desiredPos, moveSpeed * Time.deltaTime);
		}
	}

	public void QuitToTitle () {
		Application.LoadLevel ("Title");
	}

	public void Restart() {
		// Reloads whichever scene is currently loaded.
		Application.LoadLevel (Application.loadedLevel);
	}

	public void Rate(){
		Application.OpenURL ("market://details?id=com.jalletix.mrjump");
	}

	public void TitleScreen() {
		Application.LoadLevel ("Title");
	}

}
