/*
 * Moves the player right each frame, shows progress as a percentage, and pushes it upward while a
 * jump is held. Touching water or a spike sets dead, and the next Update runs GameOver once.
 * GameOver stores the death count and best distance in PlayerPrefs, spawns debris clones, swaps
 * the panels and destroys the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{

	public float speed, jumpHeight;
	public bool jumping;
	public static bool grounded;
	public bool dead, gameOver;
	public Transform waterClone, redClone, cloneType;
	public Renderer rend;
	public int jumpTimerStart;
	public float jumpTimer, jumpHeightMultiplier;
	public GameObject jumpButton;
	public string deathType;
	public GameObject mainPanel, gameOverPanel;
	public float distance;
	public Text distanceText, currentDistance, bestDistance;
	public int deaths;
	public GameObject soundDead;


	// Use this for initialization
	void Start () 
	{
		jumping = false;
		grounded = true;
		dead = false;	

		rend = GetComponent<Renderer>();
		rend.enabled = true;

		jumpTimer = 1;

		if(!PlayerPrefs.HasKey("Deaths"))
		{
			PlayerPrefs.SetInt("Deaths", 0);
		}

		deaths = PlayerPrefs.GetInt("Deaths");
		

	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 position = this.transform.position;
		position.x += speed * Time.deltaTime;
		this.transform.position = position;

		// Progress maps x to a percent: x = -11 gives 0% and x = 289 gives 100%.
		distance = (position.x + 11) / 3;
		distanceText.text = Mathf.RoundToInt(distance) + "%";

		if(jumping)
		{
			// JumpDown resets jumpTimer to 1, so force is added only for about the first 0.15
			// seconds of a held jump.
			jumpTimer += 1f * Time.deltaTime;			
			if(jumpTimer < 1.15)
			{
				GetComponent<Rigidbody2D>().AddForce(Vector3.up * (jumpHeight * jumpHeightMultiplier * Time.deltaTime));						
			}
		}

		// Setting gameOver keeps GameOver from running a second time.
		if(dead && !gameOver)
		{
			GameOver();
		}

		if (Input.GetKeyDown("escape"))
		{        
			Application.LoadLevel(Application.loadedLevel);     
		}

	}

	public void JumpUp()
	{		
		if(grounded)
		{
			jumping = true;
			
		}

	}

	public void JumpDown()
	{
		jumping = false;
		jumpTimer = 1;
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.transform.name == "WaterCollider")
		{
			dead = true;
			// cloneType selects which debris prefab GameOver spawns.
			cloneType = waterClone;
		}

		else if(coll.transform.tag == "Spike")
		{
			dead = true;
			cloneType = redClone;
		}


	}

	void GameOver()
	{
		gameOver = true;
		speed = 0f;
		rend.enabled = false;
		Instantiate(soundDead, transform.position, transform.rotation);

		// The stored count goes 0 to 3; at 3 it resets to 0 and an ad loads, so one ad follows
		// every fourth death.
		if(deaths == 3)
		{
			PlayerPrefs.SetInt("Deaths", 0);
			AdDisplay();
		}

		else
		{
			deaths += 1;
			PlayerPrefs.SetInt("Deaths", deaths);
		}

		for(int i = 0; i < 12; i++)
		{
			Instantiate(cloneType, transform.position, transform.rotation);

		}


		if(distance > PlayerPrefs.GetInt("Best"))
		{
			PlayerPrefs.SetInt("Best", Mathf.RoundToInt(distance));
			Globals.Score = Mathf.RoundToInt(distance);
			GoogleServices.AcheivementsCheck();
		}

		currentDistance.text = Mathf.RoundToInt(distance) + "%";
		bestDistance.text = PlayerPrefs.GetInt("Best") + "%";

		mainPanel.SetActive(false);
		gameOverPanel.SetActive(true);

		Destroy(this.gameObject);


	}

	public void AdDisplay()
	{		
		AdmobAd.Instance().LoadInterstitialAd();
	}



}
