/*
 * Checks the game end to end through Program.Command, using the same text commands the console
 * runner reads. Run captures standard output for a group of commands. Menu resets the saved
 * settings and loads the main menu, and Level goes on to choose a van and load a level, so each
 * test starts from a freshly built scene. Scene objects, saved settings and timeScale all live in
 * static fields, which is why the assembly attribute turns off parallel test runs. Timed behaviour
 * is checked by waits just before and just after a deadline.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	static string Run(params string[] commands)
	{
		StringWriter output = new StringWriter();
		// Only standard output is captured. Debug.Log, SendMessage with no receiver and script
		// exceptions write to standard error, so they are not in the result.
		Console.SetOut(output);
		foreach (string command in commands)
			Program.Command(command);
		return output.ToString();
	}

	static void Menu()
	{
		// PlayerPrefs keeps its values across tests, so both keys are reset before the menu loads.
		PlayerPrefs.SetInt("VehicleNo", 0);
		PlayerPrefs.SetInt("LevelsUnlocked", 0);
		Program.Start();
	}

	static void Level(int level, int van = 0)
	{
		Menu();
		PlayerPrefs.SetInt("VehicleNo", van);
		// Waiting 1.1 seconds runs 55 frames, which is enough for the load; the splash test places
		// the load between 0.9 and 1.1 seconds after the request.
		Run("send MainMenu LoadParticularLevel " + level, "wait 1.1");
	}

	static GameObject Named(string name)
	{
		return Program.Named(name);
	}

	static bool Active(string name)
	{
		return Named(name).activeInHierarchy;
	}

	static T Script<T>(string name)
	{
		return Named(name).GetComponent<T>();
	}

	static float Facing(string arrow, string target)
	{
		Transform from = Named(arrow).transform;
		Vector3 way = Named(target).transform.position - from.position;
		// Takes the dot product of the arrow's unit forward vector with the way to the target and
		// divides by that way's length. The result is the cosine of the angle between them, so
		// above 0.999 means within about 2.6 degrees.
		return (from.forward.x * way.x + from.forward.y * way.y + from.forward.z * way.z) / way.magnitude;
	}

	[Fact]
	public void MenuPlayOpensTheGarageAndBackClosesIt()
	{
		Menu();
		string output = Run("send MainMenu Play");
		Assert.True(Active("GaragePanel") && Active("VehiclesPanel"));
		Assert.False(Active("MainPanel") || Active("Main3D"));
		Assert.Contains("AudioSource: MainMenu plays", output);
		Run("send MainMenu BackToMainPanel");
		Assert.False(Active("GaragePanel") || Active("VehiclesPanel"));
		Assert.True(Active("MainPanel") && Active("Main3D"));
	}

	[Fact]
	public void VehicleChoiceShowsOneVanAndSavesIt()
	{
		Menu();
		// Right, right, then left, starting from van 0, ends on van 1.
		Run("send MainMenu VehicleRight", "send MainMenu VehicleRight", "send MainMenu VehicleLeft");
		Assert.Equal(1, PlayerPrefs.GetInt("VehicleNo"));
		Assert.True(Active("MenuVan1") && Active("Stats1"));
		Assert.False(Active("MenuVan0") || Active("Stats0") || Active("MenuVan2") || Active("Stats2"));
	}

	[Fact]
	public void VehicleChoiceStopsAtTheFirstAndLastVan()
	{
		Menu();
		Run("send MainMenu VehicleLeft");
		Assert.True(Active("MenuVan0") && Active("Stats0"));
		// Starting from van 0, four rights stop at van 3 rather than wrapping round.
		Run("send MainMenu VehicleRight", "send MainMenu VehicleRight", "send MainMenu VehicleRight", "send MainMenu VehicleRight");
		Assert.Equal(3, PlayerPrefs.GetInt("VehicleNo"));
		Assert.True(Active("MenuVan3") && Active("Stats3"));
	}

	[Fact]
	public void MoreAndRateOpenTheStorePages()
	{
		Menu();
		string output = Run("send MainMenu More", "send MainMenu Rate");
		Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=", output);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", output);
	}

	[Fact]
	public void ChosenLevelLoadsAfterTheSplash()
	{
		Menu();
		// Both objects are looked up before the load clears the object list; afterwards the
		// references still reach the old menu objects.
		GameObject splash = Named("LoadingSplash"), garage = Named("GaragePanel");
		Run("send MainMenu Play", "send MainMenu LoadParticularLevel 3", "wait 0.9");
		Assert.False(splash.activeSelf);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.True(splash.activeSelf);
		Assert.False(garage.activeSelf);
		Assert.Equal("Level3", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartKeepsTheSavedVanAndArmsTheTimer()
	{
		Level(4, 2);
		Assert.True(Active("Vehicle2"));
		Assert.False(Active("Vehicle0") || Active("Vehicle1") || Active("Vehicle3") || Active("VehicleControls"));
		Assert.Equal(4, PlayerPrefs.GetInt("LevelsUnlocked"));
		Assert.Equal("Stop The Stolen Vehicle", Script<Text>("Objecti").text);
		Assert.False(Script<GameManager>("GameManager").allowTimer);
		// allowTimer is still false after Level's 1.1 seconds and must be true after four more.
		Run("wait 4");
		Assert.True(Script<GameManager>("GameManager").allowTimer);
	}

	[Fact]
	public void LevelClockCountsDownAndFailsTheLevel()
	{
		Level(2);
		GameManager game = Script<GameManager>("GameManager");
		float start = game.Level_clockTime;
		Run("wait 10");
		// wait 10 runs 500 frames of 0.02 seconds; the range allows 0.1 seconds, or five frames,
		// of slack either side.
		Assert.InRange(start - game.Level_clockTime, 9.9f, 10.1f);
		game.Level_clockTime = 1.2f;
		Run("wait 2.5");
		Assert.True(Active("LevelFailed"));
	}

	[Fact]
	public void ClockCannotFailALevelInItsFirstFourSeconds()
	{
		Level(2);
		Script<GameManager>("GameManager").Level_clockTime = 0;
		// The clock is already at zero, yet LevelFailed must still be hidden after 5.8 seconds and
		// shown after 6.2.
		Run("wait 5.8");
		Assert.False(Active("LevelFailed"));
		Run("wait 0.4");
		Assert.True(Active("LevelFailed"));
	}

	[Fact]
	public void StrayingFarFromTheThiefFailsLevel1()
	{
		Level(1);
		// The player is moved to z = 240, which is 180 units beyond the thief's spawn at z = 60.
		string output = Run("move Player 0 0 240", "wait 2.1");
		Assert.True(Active("LevelFailed"));
		output += Run("send UIController PauseGame", "wait 1");
		// Splitting on the ad line gives one more piece than there are occurrences, so exactly one
		// ad is allowed across the failure and the later pause.
		Assert.Equal(1, output.Split("Advertisement: video ad shown").Length - 1);
	}

	[Fact]
	public void StoppingAtThePoliceStationCompletesTheLevel()
	{
		Level(2);
		// stay sends OnTriggerStay to both the van and the station, each receiving the other's
		// collider.
		Run("stay Vehicle0 PoliceStation", "wait 0.1");
		Assert.True(Active("LevelComplete"));
		Assert.False(Active("InGame") || Active("PauseButton") || Script<AudioListener>("Camera_Character").enabled);
		Assert.Equal(3, PlayerPrefs.GetInt("LevelsUnlocked"));
		Assert.Equal(0f, Time.timeScale);
		// Raising the saved value first checks that completing level 2 again does not lower it.
		PlayerPrefs.SetInt("LevelsUnlocked", 5);
		Run("send UIController LevelComplete");
		Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
	}

	[Fact]
	public void HittingAWallFailsTheLevelTwoSecondsLater()
	{
		Level(2);
		// hit sends each object a Collision naming the other; the two waits bracket the failure at
		// two seconds.
		Run("hit Vehicle0 Wall", "wait 1.9");
		Assert.False(Active("LevelFailed"));
		Run("wait 0.2");
		Assert.True(Active("LevelFailed"));
		Assert.False(Active("InGame") || Active("PauseButton") || Script<AudioListener>("Camera_Character").enabled);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void EachLevelEndShowsAnAd()
	{
		Level(2);
		string output = Run("send UIController LevelFailed", "send UIController LevelComplete");
		Assert.Equal(2, output.Split("Advertisement: video ad shown").Length - 1);
	}

	[Fact]
	public void PauseTogglesTimeAndResumeRestoresTheGame()
	{
		Level(2);
		Run("send UIController PauseGame");
		Assert.Equal(0f, Time.timeScale);
		Run("send UIController PauseGame");
		Assert.Equal(1f, Time.timeScale);
		// Puts the scene into a paused look by hand, so the test can check that ResumeGame
		// restores each object.
		foreach (string name in new[] { "InGame", "PauseButton", "Camera2" })
			Named(name).SetActive(false);
		Named("PausePanel").SetActive(true);
		string output = Run("send UIController PauseGame", "send UIController ResumeGame");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("AudioSource: Camera plays", output);
		Assert.True(Active("InGame") && Active("PauseButton") && Active("Camera2"));
		Assert.False(Active("PausePanel"));
		Assert.Equal(0.5f, Script<RectTransform>("PausePanel").localScale.x);
	}

	[Fact]
	public void NextRestartAndBackLoadTheirScenes()
	{
		Level(2);
		Run("stay Vehicle0 PoliceStation", "wait 0.1", "send UIController LoadNextLevel", "wait 0.1");
		Assert.Equal("Level3", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		GameObject before = Named("GameManager");
		Run("send UIController RestartRetry", "wait 0.1");
		Assert.Equal("Level3", Application.loadedLevelName);
		// Restarting rebuilds the scene, so a new GameManager object must replace the old one.
		Assert.NotSame(before, Named("GameManager"));
		Run("send UIController BackToMM", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void NextLevelAfterTheLastGoesToTheMenu()
	{
		Level(5);
		Run("send UIController LoadNextLevel", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void DriveButtonsSetGearDirectionAndBrake()
	{
		Level(2);
		UIController ui = Script<UIController>("UIController");
		// Value turns true into a bool, so isBrake receives a bool rather than text.
		Run("send UIController HitGasDown", "send UIController MoveLeft", "send UIController isBrake true");
		Assert.Equal((1f, -1f, true), (ui.gearNo, ui.direction, ui.isBraking));
		Run("send UIController Gear_Reverse", "send UIController MoveRight");
		Assert.Equal((-1f, 1f), (ui.gearNo, ui.direction));
		Run("send UIController HitGasUp", "send UIController MoveStraight", "send UIController isBrake false");
		Assert.Equal((0f, 0f, false), (ui.gearNo, ui.direction, ui.isBraking));
	}

	[Fact]
	public void DoorSwapsPlayerAndVanBothWays()
	{
		Level(2);
		UIController ui = Script<UIController>("UIController");
		// enter sends OnTriggerEnter to both objects, and CollisionCheck on the player sees the
		// Vehicle tag and sets allowEnter.
		Run("enter Player Vehicle0", "send UIController EnterDoor");
		Assert.True(ui.inVehicle && Active("Camera_Vehicle") && Active("VehicleControls"));
		Assert.False(Active("Player") || Active("Camera_Character") || Active("Joystick"));
		Run("move Vehicle0 30 0 30", "send UIController EnterDoor");
		Assert.False(ui.inVehicle || Active("Camera_Vehicle") || Active("VehicleControls"));
		Assert.True(Active("Player") && Active("Camera_Character") && Active("Joystick"));
		// Only z is compared, to three decimal places, after the van was moved to z = 30.
		Assert.Equal(30f, Named("Player").transform.position.z, 3);
	}

	[Fact]
	public void DoorDoesNothingWhileEntryIsNotAllowed()
	{
		Level(2);
		// The first press comes before any contact, and enter followed by exit clears allowEnter
		// again, so neither press may swap the player into the van.
		Run("send UIController EnterDoor", "enter Player Vehicle0", "exit Player Vehicle0", "send UIController EnterDoor");
		Assert.True(Active("Player"));
		Assert.False(Script<UIController>("UIController").inVehicle);
	}

	[Fact]
	public void StopPointBringsTheThiefAndHittingHimFails()
	{
		Level(1);
		Run("stay Vehicle0 StopPoint");
		Assert.True(Active("Thief") && Active("CaptureText"));
		Run("enter Vehicle0 Thief", "wait 2.1");
		Assert.False(Active("Thief"));
		Assert.True(Active("LevelFailed"));
	}

	[Fact]
	public void VanCountsAsStoppedOnlyUnderOneUnitASecond()
	{
		Level(1);
		// A speed of magnitude exactly 1 must not count as stopped, while 0.9 must.
		Run("speed Vehicle0 0 0 1", "stay Vehicle0 StopPoint", "stay Vehicle0 PoliceStation", "wait 0.1");
		Assert.False(Active("Thief") || Active("LevelComplete"));
		Run("speed Vehicle0 0 0 0.9", "stay Vehicle0 StopPoint");
		Assert.True(Active("Thief"));
	}

	[Fact]
	public void Level3OpensThePoliceStationOnlyAfterTheStopPoint()
	{
		Level(3);
		// Level 3 builds the station with its collider disabled, so this stay prints "no contact"
		// and sends nothing.
		Run("stay Vehicle0 PoliceStation", "wait 0.1");
		Assert.False(Active("LevelComplete"));
		Run("stay Vehicle0 StopPoint", "stay Vehicle0 PoliceStation", "wait 0.1");
		Assert.False(Active("StopPoint"));
		Assert.True(Active("LevelComplete"));
	}

	[Fact]
	public void HittingTheThiefCarCompletesLevel5AndStopsIt()
	{
		Level(5);
		Run("hit Vehicle0 ThiefCar", "wait 0.1");
		Assert.True(Active("LevelComplete"));
		Assert.False(Named("ThiefCar").collider.enabled || Script<SU_EnemyWaypointScript>("ThiefCar").enabled);
	}

	[Fact]
	public void ArrowsPointAtTheVanThenTheThief()
	{
		Level(1);
		Assert.True(Facing("Arrow", "Vehicle0") > 0.999f);
		Run("stay Vehicle0 StopPoint", "wait 0.1");
		Assert.True(Facing("Arrow", "Thief") > 0.999f);
		Run("enter Player Vehicle0", "send UIController EnterDoor", "wait 0.1");
		Assert.True(Facing("ArrowVehicle", "Thief") > 0.999f);
	}

	[Fact]
	public void ThiefCarFollowsItsWaypointsAndStartsOver()
	{
		Level(5);
		SU_EnemyWaypointScript thiefCar = Script<SU_EnemyWaypointScript>("ThiefCar");
		// ThiefCar starts at (40, 0, 0), 40 units from Waypoint0 at (40, 0, 40), with speed 20.
		Run("wait 2");
		Assert.Equal(1, thiefCar.waypointID);
		thiefCar.waypointID = 3;
		// Moving onto Waypoint3 at (40, 0, -40) while waypointID is 3 must wrap the index to 0.
		Run("move ThiefCar 40 0 -40", "wait 0.1");
		Assert.Equal(0, thiefCar.waypointID);
	}

	[Fact]
	public void WaypointGizmosMarkThePointAndALineToTheNext()
	{
		Level(5);
		// The frame loop never calls OnDrawGizmos, so it is called here through send.
		string output = Run("send Waypoint0 OnDrawGizmos");
		Assert.Contains("Gizmos: sphere at (40.00, 0.00, 40.00) radius 0.5 " + Color.yellow, output);
		Assert.Contains("Gizmos: line from (40.00, 0.00, 40.00) to (-40.00, 0.00, 40.00) " + Color.yellow, output);
	}
}
