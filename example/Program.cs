/*
 * Runs the game's scripts from text commands without the Unity engine. The static constructor
 * registers the menu and five level scenes in build order, and Start loads scene 0. After that,
 * each line read from standard input does one of three things: it advances simulated time, prints
 * the scene state, or acts on objects found by name. The contact commands enter, stay, exit and
 * hit deliver trigger or collision messages to two objects through SceneManager.Contact, while
 * send, move, speed and show act on one object. MainMenu and Level are the builders that
 * SceneManager calls after a load has cleared all objects; they create named objects and wire them
 * into the game's scripts, giving tags and colliders to those that take part in contacts.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Registration order fixes the build indices: MainMenu is 0 and Level1 to Level5 are 1 to 5,
	/// so Application.LoadLevel(3) builds Level3 with the shared Level builder.
	/// </summary>
	static Program()
	{
		SceneManager.Add("MainMenu", MainMenu);
		for (int i = 1; i <= 5; i++)
			SceneManager.Add("Level" + i, Level);
	}

	public static void Main()
	{
		Start();
		string line;
		// Reading stops at end of input. An exception from one line, such as a missing word or a
		// number that fails to parse, is printed with that line and the loop goes on.
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine(line + ": " + e.Message);
			}
		}
	}

	public static void Start()
	{
		// LoadLevel only queues index 0. The first Frame builds MainMenu at its end, and the
		// second runs Awake and Start of the new scripts, then their first FixedUpdate and Update.
		Application.LoadLevel(0);
		SceneManager.Frame();
		SceneManager.Frame();
	}

	public static void Command(string line)
	{
		// Repeated spaces give no empty words, so a blank line has no words and is skipped, as is
		// any line whose first word starts with #.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0 || word[0].StartsWith("#"))
			return;
		if (word[0] == "wait")
		{
			// Time advances in frames of 0.02 seconds, so for example wait 1.1 runs 55 frames.
			SceneManager.Run(float.Parse(word[1]));
			return;
		}
		if (word[0] == "scene")
		{
			Console.WriteLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName + " timeScale=" + Time.timeScale
				+ " VehicleNo=" + PlayerPrefs.GetInt("VehicleNo") + " LevelsUnlocked=" + PlayerPrefs.GetInt("LevelsUnlocked"));
			return;
		}
		string[] commands = { "enter", "stay", "exit", "hit", "send", "move", "speed", "show" };
		string[] messages = { "OnTriggerEnter", "OnTriggerStay", "OnTriggerExit", "OnCollisionEnter" };
		// Indices 0 to 3 pick the message at the same index, so hit sends OnCollisionEnter;
		// indices 4 and up act on a single object.
		int kind = Array.IndexOf(commands, word[0]);
		if (kind < 0)
		{
			Console.WriteLine("unknown command: " + line);
			return;
		}
		GameObject a = Named(word[1]);
		// Single-object commands reuse a as b, so the null check below covers both cases.
		GameObject b = kind < 4 ? Named(word[2]) : a;
		if (a == null || b == null)
			Console.WriteLine("no such object: " + line);
		else if (kind < 4)
		{
			// Contact returns false and sends nothing when either object is inactive or lacks an
			// enabled collider.
			if (!SceneManager.Contact(messages[kind], a, b))
				Console.WriteLine("no contact: " + line);
		}
		else if (word[0] == "send")
			a.SendMessage(word[2], word.Length > 3 ? Value(word[3]) : null);
		else if (word[0] == "move")
			a.transform.position = new Vector3(float.Parse(word[2]), float.Parse(word[3]), float.Parse(word[4]));
		else if (word[0] == "speed")
			a.rigidbody.velocity = new Vector3(float.Parse(word[2]), float.Parse(word[3]), float.Parse(word[4]));
		else
			Show(a);
	}

	public static GameObject Named(string name)
	{
		// Searches every object of the current scene, active or not, unlike GameObject.Find, which
		// skips inactive ones; the first name match wins.
		return SceneManager.objects.FirstOrDefault(o => o.name == name);
	}

	static object Value(string text)
	{
		// The order decides the type: 3 becomes an int rather than a float, 2.5 becomes a float,
		// true becomes a bool, and any other word stays a string.
		if (int.TryParse(text, out int whole))
			return whole;
		if (float.TryParse(text, out float number))
			return number;
		if (bool.TryParse(text, out bool flag))
			return flag;
		return text;
	}

	static void Show(GameObject o)
	{
		string line = o.name + (o.activeInHierarchy ? " active" : " inactive") + " at " + o.transform.position + " forward " + o.transform.forward;
		foreach (Component component in o.GetComponents<Component>())
		{
			line += " | " + component.GetType().Name;
			// Only public fields of primitive or string type are printed, so vectors and object
			// references are left out.
			foreach (FieldInfo field in component.GetType().GetFields())
				if (field.FieldType.IsPrimitive || field.FieldType == typeof(string))
					line += " " + field.Name + "=" + field.GetValue(component);
		}
		Console.WriteLine(line);
	}

	static GameObject Make(string name, float x = 0, float z = 0, bool active = true, string tag = "Untagged")
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		// Every object stands on the ground plane at (x, 0, z).
		o.transform.position = new Vector3(x, 0, z);
		o.SetActive(active);
		return o;
	}

	static GameObject Solid(string name, float x, float z, string tag, bool active = true)
	{
		GameObject o = Make(name, x, z, active, tag);
		// The Collider is what lets an object take part in contact commands.
		o.AddComponent<Collider>();
		return o;
	}

	static void MainMenu()
	{
		GameObject menu = Make("MainMenu");
		menu.AddComponent<AudioSource>();
		MainMenuController controller = menu.AddComponent<MainMenuController>();
		controller.MainPanel = Make("MainPanel");
		controller.Main3D = Make("Main3D");
		controller.garagePanel = Make("GaragePanel", active: false);
		controller.VehiclesPanel = Make("VehiclesPanel", active: false);
		controller.LoadingSplash = Make("LoadingSplash", active: false);
		// Builds MenuVan0 to MenuVan3 and Stats0 to Stats3; only index 0 of each starts active.
		controller.vehicles = Enumerable.Range(0, 4).Select(i => Make("MenuVan" + i, active: i == 0)).ToArray();
		controller.statsPanel = Enumerable.Range(0, 4).Select(i => Make("Stats" + i, active: i == 0)).ToArray();
	}

	static void Level()
	{
		// SceneManager sets current before calling a builder, so this is the index being built, 1
		// to 5.
		int level = Application.loadedLevel;
		GameManager game = Make("GameManager").AddComponent<GameManager>();
		UIController ui = Make("UIController").AddComponent<UIController>();
		game.Level_clockTime = 120;
		GameObject captureText = Make("CaptureText", active: false);
		// Builds four vans tagged Vehicle at x = 10 and z = 0, 5, 10, 15; CollisionCheck on the
		// player reacts to that tag.
		game.Vehicles = Enumerable.Range(0, 4).Select(i => Solid("Vehicle" + i, 10, 5 * i, "Vehicle")).ToArray();
		foreach (GameObject van in game.Vehicles)
		{
			van.AddComponent<Rigidbody>();
			van.AddComponent<VehicleCollision>().captureText = captureText;
		}

		ui.UI_LevelObjective = Make("LevelObjective");
		ui.UI_PauseButton = Make("PauseButton");
		ui.UI_InGame = Make("InGame");
		ui.UI_PausePanel = Make("PausePanel", active: false);
		ui.UI_PausePanel.AddComponent<RectTransform>();
		ui.my = ui.UI_PausePanel.AddComponent<Animation>();
		ui.UI_LevelCompletePanel = Make("LevelComplete", active: false);
		ui.UI_LevelFailedPanel = Make("LevelFailed", active: false);
		ui.UI_PlayerControls = Make("PlayerControls");
		ui.UI_VehicleControls = Make("VehicleControls");
		ui.UI_Joystick = Make("Joystick");
		Make("Camera").AddComponent<AudioSource>();
		Make("Camera2");
		Make("Objecti").AddComponent<Text>();
		ui.ourPlayer = Solid("Player", 0, 0, "Player");
		ui.ourPlayer.AddComponent<CollisionCheck>();
		ui.PlayerCam = Make("Camera_Character");
		// Setting the parent keeps the camera's world position, so it stays where the player is
		// and follows it afterwards.
		ui.PlayerCam.transform.parent = ui.ourPlayer.transform;
		ui.PlayerCam.AddComponent<AudioListener>();
		ui.VehicleCam = Make("Camera_Vehicle", 10, 0, false);
		ui.VehicleCam.AddComponent<AudioListener>();

		LookAtVehicle arrow = Make("Arrow").AddComponent<LookAtVehicle>();
		Make("ArrowVehicle", 10, 0);
		arrow.StopPoint = Solid("StopPoint", 0, 50, "StopPoint");
		arrow.PoliceStation = Solid("PoliceStation", 0, -50, "PoliceStation");
		// On level 3 the police station's collider starts disabled, so contacts with it fail until
		// it is enabled.
		arrow.PoliceStation.collider.enabled = level != 3;
		arrow.Case = Solid("Case", -40, 0, "Case");
		Solid("Wall", 60, 0, "nogo");
		Make("UnityAds").AddComponent<UnityAds>();
		if (level == 1 || level == 4)
			game.Thief = arrow.Thief = Solid("Thief", 0, 60, "Thief", false);
		if (level == 5)
		{
			// The waypoints form a square of side 80: for i = 0 to 3, x and z are (40, 40), (-40,
			// 40), (-40, -40) and (40, -40).
			Transform[] waypoints = Enumerable.Range(0, 4).Select(i => Make("Waypoint" + i, i % 3 == 0 ? 40 : -40, i < 2 ? 40 : -40).transform).ToArray();
			for (int i = 0; i < 4; i++)
				waypoints[i].gameObject.AddComponent<drawgizmos>().target = waypoints[(i + 1) % 4];
			SU_EnemyWaypointScript thiefCar = Solid("ThiefCar", 40, 0, "ThiefCar").AddComponent<SU_EnemyWaypointScript>();
			thiefCar.waypoints = waypoints;
			thiefCar.speed = 20;
		}
	}
}
