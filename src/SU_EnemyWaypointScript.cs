/*
 * Moves this object along the waypoints in a loop, turning it gradually toward the current
 * waypoint and pushing it forward along its own z axis. This means it steers toward each waypoint
 * rather than moving straight at it.
 */
using UnityEngine;

public class SU_EnemyWaypointScript : MonoBehaviour {

  public  Transform[] waypoints;
    public int waypointID;
    public float speed;
   public bool myCamera;
    public float sensitivity;


	void Start () {
	
	}
	
	void Update ()
    {

        // The index wraps before it is used, so it never reads past the array.
        if (waypointID == waypoints.GetLength(0))
        {
            waypointID = 0;
        }


        if ((Vector3.Distance(waypoints[waypointID].transform.position, transform.position)) > 3)
        {
            Vector3 relativePos = waypoints[waypointID].transform.position - transform.position;


            if (myCamera)
            {
                transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.LookRotation(relativePos), sensitivity);
            }
            else
            {
                // When myCamera is false, the turn moves 10% of the way toward the target each
                // frame. Otherwise sensitivity sets that fraction.
                transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.LookRotation(relativePos), 0.1f);

            }
            gameObject.transform.Translate(0, 0, speed * Time.deltaTime);
        }
        else {

            // A waypoint counts as reached within 3 units.
            waypointID++;
        }
	}
}
