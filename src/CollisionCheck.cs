/*
 * Sets allowEnter while a Vehicle-tagged collider is inside the trigger and clears it when one
 * leaves.
 */
using UnityEngine;

public class CollisionCheck : MonoBehaviour {

	public bool allowEnter;

	void OnTriggerEnter(Collider collider)
	{
		if(collider.gameObject.tag=="Vehicle")
		{
			allowEnter = true;
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if(collider.gameObject.tag=="Vehicle")
		{
			allowEnter = false;
		}
	}
}
