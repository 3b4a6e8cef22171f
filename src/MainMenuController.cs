/*
 * Drives the main menu: it switches between the main, garage and vehicle panels, steps through
 * vehicle models, and loads a level after a short delay. The chosen vehicle index is saved under
 * "VehicleNo" on every change, which is the key GameManager reads when a level starts. Start
 * resets the selection to 0, so each visit to the menu begins at the first vehicle. Most buttons
 * first play the attached AudioSource.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MainMenuController : MonoBehaviour {

    public GameObject MainPanel, garagePanel, LoadingSplash;
    public GameObject[] vehicles;
    public GameObject VehiclesPanel;
    int MaxLevelsUnlocked;
    public GameObject[] statsPanel;
   public GameObject Main3D;
    public int vehicleIndex;

	void Start () {

        vehicleIndex = 0;
        PlayerPrefs.SetInt("VehicleNo", vehicleIndex);

        Time.timeScale = 1;
        
	}
	
	void Update ()
    {

     }
    public void VehicleLeft()

    {
        // Left stops at index 0. Each step hides the current model and stats panel and then shows
        // the new ones, so exactly one pair stays visible.
        if (vehicleIndex > 0)
        {
            vehicles[vehicleIndex].SetActive(false);
            statsPanel[vehicleIndex].SetActive(false);



            vehicleIndex--;

            vehicles[vehicleIndex].SetActive(true);
            statsPanel[vehicleIndex].SetActive(true);
            PlayerPrefs.SetInt("VehicleNo", vehicleIndex);
        }
    }
    public void VehicleRight()

    {
        // The upper bound is fixed at 3, so vehicles and statsPanel each need at least four
        // entries.
        if (vehicleIndex < 3)
        {
             vehicles[vehicleIndex].SetActive(false);
            statsPanel[vehicleIndex].SetActive(false);


            vehicleIndex++;

            vehicles[vehicleIndex].SetActive(true);
            statsPanel[vehicleIndex].SetActive(true);
            PlayerPrefs.SetInt("VehicleNo", vehicleIndex);
        }
    }


    public void Play()
    {
        GetComponent<AudioSource>().Play();
        MainPanel.SetActive(false);
        Main3D.SetActive(false);
        garagePanel.SetActive(true);
        VehiclesPanel.SetActive(true);
    }

    public void More()
    {
        GetComponent<AudioSource>().Play();
        // This opens an external store page through the platform's URL handler.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
            }

    public void Rate()
    {
        GetComponent<AudioSource>().Play();

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.policevan");
    }

    public void BackToMainPanel()
    {
        GetComponent<AudioSource>().Play();
        Main3D.SetActive(true);
        garagePanel.SetActive(false);
        MainPanel.SetActive(true);
        VehiclesPanel.SetActive(false);


    }



   

    public void LoadParticularLevel(int levelNo)
    {
        GetComponent<AudioSource>().Play();
        // Time is unfrozen first because LoadingLevel waits in scaled time, which would never
        // finish at timeScale 0.
        Time.timeScale = 1;
        MainPanel.SetActive(false);
        


        // The coroutine is started by name, with levelNo passed as its single argument.
        StartCoroutine("LoadingLevel", levelNo);

       
    

    }

    IEnumerator LoadingLevel(int lvlNo)
    {

        yield return new WaitForSeconds(1f);
        LoadingSplash.SetActive(true);
        garagePanel.SetActive(false);

        // The scene name is built from the number, so 2 loads "Level2".
        Application.LoadLevel("Level" + lvlNo);
    }




}
