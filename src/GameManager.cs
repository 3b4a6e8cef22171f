/*
 * Runs one driving level: it shows only the vehicle chosen in the menu, records the highest level
 * reached, counts down a level clock and ends the level as won or failed. Start reads the saved
 * selection and then starts GameInitializing, which enables the timer check after four seconds.
 * Each frame, Update runs LevelTimer and then tests the fail conditions. LevelComplete and
 * LevelFailed both tell the UIController object and then freeze time, so they must run after Start
 * has found that object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    public GameObject UIController;
    public Vector3 SpawnPosition;
    public float SpawnAngle;
    public GameObject[] Vehicles;
    public bool isParked = false;
    public float Level_clockTime;
    public bool allowTimer = false;
    public GameObject Thief;
    public int vehicleIndex;
    bool isFailed = false;

    void Start()
    {
        Time.timeScale = 1;
        // The saved index picks the one entry of Vehicles left active. Every other entry is
        // switched off, so the array must hold an entry at that index.
        vehicleIndex = PlayerPrefs.GetInt("VehicleNo");


        for (int i = 0; i < Vehicles.GetLength(0); i++)
        {
            if (i != vehicleIndex)
            {
                Vehicles[i].SetActive(false);
            }
        }


        // The build index of the loaded scene is kept as the highest level reached. A lower or
        // equal index leaves the stored value unchanged.
        if (Application.loadedLevel > PlayerPrefs.GetInt("LevelsUnlocked"))
        {
            PlayerPrefs.SetInt("LevelsUnlocked", Application.loadedLevel);
            Debug.Log(PlayerPrefs.GetInt("LevelsUnlocked"));

        }
        UIController = GameObject.Find("UIController");
        StartCoroutine("GameInitializing");
    }

    public IEnumerator GameInitializing()
    {
        // These waits use scaled time, so they only run while timeScale is above zero, which Start
        // makes sure of.
        yield return new WaitForSeconds(3f);
        isParked = false;
        yield return new WaitForSeconds(1f);
        allowTimer = true;

    }
    public IEnumerator LevelComplete()
    {
        yield return new WaitForSeconds(0f);
        isParked = true;
        UIController.GetComponent<UIController>().LevelComplete();
        // Setting timeScale to zero stops the countdown and anything else driven by deltaTime.
        Time.timeScale = 0f;
    }

    public IEnumerator LevelFailed()
    {
        // These are set before the wait so the checks in Update cannot start this coroutine again.
        allowTimer = false;
        isFailed = true;
        yield return new WaitForSeconds(2f);
        UIController.GetComponent<UIController>().LevelFailed();
        Time.timeScale = 0f;
    }


    public void LevelTimer()
    {

      

        // The clock only decreases while positive, so it can end up at most one frame's deltaTime
        // below zero.
        if (Level_clockTime > 0f)
        {
            Level_clockTime -= Time.deltaTime;
        }

        
            
        // The cast applies before the operators, so 125.7 becomes 125, giving 5 seconds and 2
        // minutes.
        int seconds = (int) Level_clockTime % 60;
        int minutes = (int) Level_clockTime / 60;
        Debug.Log("Minutes:" + minutes + " Seconds:" + seconds);




    }
    void Update()
    {
        LevelTimer();
        // The level fails once under one second is left. For example, 0.9 shows as 0:00.
        if ((allowTimer) && (Level_clockTime < 1))
        {
            StartCoroutine("LevelFailed");
            allowTimer = false;

        }

        // In these two scenes, the level fails when the Thief is more than 170 units from
        // whichever camera object exists.
        if (!isFailed && (Application.loadedLevelName == "Level1" || Application.loadedLevelName == "Level4"))
        {
            if (GameObject.Find("Camera_Vehicle") != null)
            {
                if (Vector3.Distance(Thief.transform.position, GameObject.Find("Camera_Vehicle").transform.position) > 170)
                {
                    StartCoroutine("LevelFailed");

                }
            }

            if (GameObject.Find("Camera_Character") != null)
            {
                if (Vector3.Distance(Thief.transform.position, GameObject.Find("Camera_Character").transform.position) > 170)
                {
                    StartCoroutine("LevelFailed");

                }
            }
        }
     


    }

}
