/*
 * Reacts to the vehicle's triggers and collisions by starting GameManager's LevelComplete or
 * LevelFailed coroutine by name, or by running per-scene actions at stop points. triggerOnce makes
 * the stop-point action run once per object lifetime.
 */
using UnityEngine;

public class VehicleCollision : MonoBehaviour {

	public bool triggerOnce;

	public GameObject captureText;

	// Use this for initialization
	void Start () {
		triggerOnce = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag=="Thief")
		{
			GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelFailed");
			collider.gameObject.SetActive(false);
		}
	}

	void OnTriggerStay(Collider collider)
	{
		if(collider.gameObject.tag=="StopPoint")
		{
			// OnTriggerStay runs every physics step, so the action waits until speed drops below
			// 1, and triggerOnce blocks repeats.
			if(gameObject.rigidbody.velocity.magnitude<1 && triggerOnce==false)
			{
				if(Application.loadedLevelName=="Level1" || Application.loadedLevelName=="Level4")
				{
					GameObject.Find("GameManager").GetComponent<GameManager>().Thief.SetActive(true);
					captureText.SetActive(true);
					triggerOnce = true;
				}
				if(Application.loadedLevelName=="Level3")
				{
					collider.gameObject.SetActive(false);
					GameObject.Find("PoliceStation").collider.enabled = true;
					triggerOnce = true;
				}
			}
		}
		if(collider.gameObject.tag=="PoliceStation")
		{
			// The coroutine starts only while no object named LevelComplete exists; otherwise this
			// would start it again on each physics step.
			if(gameObject.rigidbody.velocity.magnitude<1 && GameObject.Find("LevelComplete")==null)
			{
				GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelComplete");
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if(Application.loadedLevelName=="Level5" && collision.gameObject.tag=="ThiefCar")
		{
			GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelComplete");
			// Turning off the car's collider keeps a second hit from starting the coroutine again.
			collision.gameObject.collider.enabled=false;
			collision.gameObject.GetComponent<SU_EnemyWaypointScript>().enabled=false;
		}
		if(collision.gameObject.tag=="nogo")
		{
			GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine("LevelFailed");
		}
	}	
	
}
