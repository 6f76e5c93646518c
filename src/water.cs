using UnityEngine;

public class water : MonoBehaviour
{

	public float power;
	public int spin;

	// Use this for initialization
	void Start () 
	{
		GetComponent<Rigidbody2D>().AddForce(Vector3.up * power);
		GetComponent<Rigidbody2D>().AddTorque(spin);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		// A puff clone is removed once it falls back onto the water.
		if(coll.transform.name == "WaterCollider")
		{
			Destroy(this.gameObject);
		}

	}



}
