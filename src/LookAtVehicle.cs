/*
 * Turns this object each physics step toward the current objective, picked by scene name, by
 * whether the Thief is still in the scene, and by whether the on-foot or vehicle camera exists. It
 * also aims the objects named "Arrow" and "ArrowVehicle" at the Thief. Several LookAt calls can
 * run in one step, and the last one wins, so the order of the blocks decides which target takes
 * precedence. objectives is found once in Start by the "Vehicle" tag and must exist for the
 * on-foot cases.
 */
using UnityEngine;

public class LookAtVehicle : MonoBehaviour {

    public GameObject objectives;
    public GameObject Thief;
    public GameObject Case;
    public GameObject StopPoint;
    public GameObject PoliceStation;

    void Start()
    {
        objectives = GameObject.FindGameObjectWithTag("Vehicle");
    }

    void FixedUpdate()
    {



        if (GameObject.Find("Camera_Character") != null)
        {

            if(GameObject.Find("Thief") == null)
            {
                // On foot with no Thief left, this points at the vehicle. Later blocks for Level2
                // and Level3 can override it in the same step.
                transform.LookAt(objectives.transform.position);
            }
        }


        // The Thief field is used for the target position, so it must be assigned whenever an
        // object named "Thief" exists.
        if (GameObject.Find("Thief") != null)
        {
            if (GameObject.Find("Camera_Character") != null)
            {
                GameObject.Find("Arrow").transform.LookAt(Thief.transform.position);
            }

            if (GameObject.Find("Camera_Vehicle") != null)
            {
                GameObject.Find("ArrowVehicle").transform.LookAt(Thief.transform.position);
            }
        }


        if(Application.loadedLevelName != "Level2")
        {
            if (GameObject.Find("Thief") == null)
            {
                if (GameObject.Find("Camera_Character") == null)
                {
                    transform.LookAt(StopPoint.transform.position);
                }
            }
        }
            



        if (Application.loadedLevelName == "Level2")
        {


            if (GameObject.Find("Camera_Character") != null)
            {
                transform.LookAt(objectives.transform.position);

                // Within 30 units of the Case, on foot, the Case replaces the vehicle as the
                // target.
                if(Vector3.Distance(transform.position,Case.transform.position) < 30)
                {
                    transform.LookAt(Case.transform.position);
                }



            }
            if (GameObject.Find("Camera_Character") == null)
            {
              
                    transform.LookAt(Case.transform.position);
                

            }



        }

        if (Application.loadedLevelName == "Level3")
        {
            if (GameObject.Find("Camera_Character") != null)
            {
                transform.LookAt(objectives.transform.position);
            }

            if (GameObject.Find("Camera_Character") == null)
            {
                transform.LookAt(StopPoint.transform.position);

            }

            // Once StopPoint is gone, the target becomes PoliceStation, unless the on-foot camera
            // exists, in which case the next block turns back to the vehicle.
            if (GameObject.Find("StopPoint") == null)
            {
                transform.LookAt(PoliceStation.transform.position);

            }


            if (GameObject.Find("Camera_Character") != null)
            {
                if (GameObject.Find("StopPoint") == null)
                {
                    transform.LookAt(objectives.transform.position);
                }


            }



        }











    }

}
