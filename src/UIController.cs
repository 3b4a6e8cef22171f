/*
 * Handles the in-game UI buttons and level flow for a driving scene. Pause and resume work through
 * the global Time.timeScale, while level completion and failure swap panels, mute the camera audio
 * listeners and ask an object named UnityAds to show a video. The driving buttons only write
 * gearNo, direction and isBraking into public fields. EnterDoor moves the player in and out of the
 * vehicle, using the player's CollisionCheck.allowEnter flag and inVehicle to decide which way to
 * go.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {
	
	public float isAccelerate;
	public bool isBraking;
	
	public GameObject UI_LevelObjective;
	public GameObject UI_PauseButton;
	public GameObject UI_InGame;
	public GameObject UI_PausePanel;
	public GameObject UI_LevelCompletePanel;
	public GameObject UI_LevelFailedPanel;
	public GameObject UI_Camera;
	public GameObject MainCam;
	
	/// <summary>
	/// gearNo is 1 while gas is held, 0 after release and -1 for reverse; direction is -1, 0 or 1
	/// for left, straight or right.
	/// </summary>
	public float gearNo, direction;
	
	public int camMode;
	
	public GameObject ourPlayer, ourVehicle;
	public GameObject PlayerCam, VehicleCam;
	
	public bool inVehicle;
	
	public GameObject UI_PlayerControls, UI_VehicleControls, UI_Joystick;
	
	public Animation my;

	// Use this for initialization
	void Awake () {
		MainCam = GameObject.Find("Camera");
	}

	void Start () 
	{
		UI_Camera = GameObject.Find("Camera2");
		isAccelerate = 0f;
		isBraking = false;

		// Vehicle controls start hidden unless the player's CollisionCheck already allows entry.
		if(ourPlayer.GetComponent<CollisionCheck>().allowEnter==false)
			UI_VehicleControls.SetActive(false);
		
		// The objective text is picked by scene name, and any other scene keeps the text already
		// set.
		if(Application.loadedLevelName == "Level5")
			GameObject.Find("Objecti").GetComponent<Text>().text = "Follow and Hit the Thief";
		if(Application.loadedLevelName == "Level4")
			GameObject.Find("Objecti").GetComponent<Text>().text = "Stop The Stolen Vehicle";
		if(Application.loadedLevelName == "Level3")
			GameObject.Find("Objecti").GetComponent<Text>().text = "Reach target & pick the Thief";
		if(Application.loadedLevelName == "Level2")
			GameObject.Find("Objecti").GetComponent<Text>().text = "Reach target & pick the Case";
		if(Application.loadedLevelName == "Level1")
			GameObject.Find("Objecti").GetComponent<Text>().text = "Reach CrimeZone & capture Thief";

		ourVehicle=GameObject.FindGameObjectWithTag("Vehicle");
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public  void PauseGame()
	{
		Debug.Log("PauseGame");
		// Works as a toggle: any nonzero scale, even 0.5, becomes 0, and 0 becomes 1.
		if (Time.timeScale != 0.0f)
		{
			Time.timeScale = 0.0f;
		}
		else if (Time.timeScale == 0.0f)
		{
			Time.timeScale = 1.0f;
		}
	}

	public void BackToMM()
	{
		Application.LoadLevel(0);			
		// Time.timeScale is global and survives scene loads, so a paused game must be reset here
		// or the loaded scene would start frozen.
		Time.timeScale = 1.0f;
	}
	
    public void RestartRetry()
	{
		Application.LoadLevel(Application.loadedLevel);
		Time.timeScale = 1.0f;
    }
	
	public void ResumeGame()
	{
		GameObject.Find("Camera").GetComponent<AudioSource>().Play();
		Time.timeScale = 1.0f;
		UI_InGame.SetActive(true);
		UI_PausePanel.SetActive(false);
		UI_PausePanel.GetComponent<RectTransform>().localScale = new Vector3(0.5f, 0.5f, 0.5f);
		UI_PauseButton.SetActive(true);
		UI_Camera.SetActive(true);

	}

	public void LevelComplete()
	{
		UI_InGame.SetActive(false);
		UI_PauseButton.SetActive(false);
		UI_LevelCompletePanel.SetActive(true);

		// Stores the index of the next scene, so completing a level unlocks the one after it;
		// replaying an earlier level keeps the higher stored value.
		if (Application.loadedLevel + 1 > PlayerPrefs.GetInt("LevelsUnlocked"))
			PlayerPrefs.SetInt("LevelsUnlocked", Application.loadedLevel + 1);

		if(GameObject.Find("Camera_Vehicle")!=null)
			GameObject.Find("Camera_Vehicle").GetComponent<AudioListener>().enabled=false;
		if(GameObject.Find("Camera_Character")!=null)
			GameObject.Find("Camera_Character").GetComponent<AudioListener>().enabled=false;

		// GameObject.Find returns null when no object named UnityAds exists, and this call would
		// then throw.
		GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");
	}

	public void LevelFailed()
	{
		UI_InGame.SetActive(false);
		UI_PauseButton.SetActive(false);
		UI_LevelFailedPanel.SetActive(true);

		if(GameObject.Find("Camera_Vehicle")!=null)
			GameObject.Find("Camera_Vehicle").GetComponent<AudioListener>().enabled=false;
		if(GameObject.Find("Camera_Character")!=null)
			GameObject.Find("Camera_Character").GetComponent<AudioListener>().enabled=false;

		GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");
	}

	public void LoadNextLevel()
	{
		// Scene 5 is treated as the last level: from scene 3 this loads 4, and from 5 it returns
		// to the menu at 0.
		if(Application.loadedLevel==5)
			Application.LoadLevel(0);
		else
			Application.LoadLevel(Application.loadedLevel + 1);

	}
	public void HitGasDown(){
		gearNo = 1f;
	}
	public void HitGasUp(){
		gearNo = 0f;
	}
	public void Gear_Reverse(){
		gearNo = -1f;
	}
	public void MoveLeft(){
		direction = -1f;
	}
	public void MoveRight(){
		direction = 1f;
	}
	public void MoveStraight(){
		direction = 0f;
	}
	public void isBrake(bool brake){
		isBraking = brake;
	}

	public void EnterDoor(){
	
		if(ourPlayer.GetComponent<CollisionCheck>().allowEnter==true)
		{
			ourPlayer.gameObject.SetActive(false);
			ourPlayer.transform.parent = ourVehicle.transform;
			PlayerCam.gameObject.SetActive(false);
			VehicleCam.gameObject.SetActive(true);
			inVehicle = true;
			// Clearing allowEnter makes the next EnterDoor call take the exit branch.
			ourPlayer.GetComponent<CollisionCheck>().allowEnter = false;

			UI_VehicleControls.SetActive(true);
			UI_Joystick.SetActive(false);
		}
		else if(inVehicle && ourPlayer.GetComponent<CollisionCheck>().allowEnter==false)
		{
			// Unparenting keeps the world position, so the player reappears where the vehicle
			// carried it.
			ourPlayer.transform.parent = null;
			ourPlayer.gameObject.SetActive(true);
			PlayerCam.gameObject.SetActive(true);
			VehicleCam.gameObject.SetActive(false);
			inVehicle = false;

			UI_VehicleControls.SetActive(false);
			UI_Joystick.SetActive(true);
		}
	}
}
