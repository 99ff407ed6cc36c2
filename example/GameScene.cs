// The engine's part, played by the host: builds the scene that the scripts look up by name and tag,
// with blank sprites, clips and materials for the art, and runs its frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class GameScene
{
	public GameManager manager;
	public TasksHandling tasks;
	public VehicleControls vehicle;
	public CameraControl cameras;
	public RescueTaskHandling rescue;
	public SoundManager sound;
	public TimeSystem time;
	public BusPassenger bus;
	// The player's child 0 (the vehicle body) and child 1 (the ladder).
	public Transform body;
	public Transform ladder;
	public Collider parking_trigger;

	public static GameObject Node (string name, Transform parent = null, bool active = true)
	{
		GameObject node = new GameObject (name);
		node.transform.parent = parent;
		node.SetActive (active);
		return node;
	}

	public static T Add<T> (string name, Transform parent = null) where T : Component, new()
	{
		return Node (name, parent).AddComponent<T> ();
	}

	public static T[] Many<T> (int count, Func<int, T> make)
	{
		return Enumerable.Range (0, count).Select (make).ToArray ();
	}

	/// <summary>
	/// A walking person: tagged "Passenger", with the collider, body, agent and AI the scripts use.
	/// </summary>
	public static GameObject Person (string name, Transform parent, bool active = true)
	{
		GameObject person = Node (name, parent, active);
		person.tag = "Passenger";
		person.AddComponent<Collider> ();
		person.AddComponent<Rigidbody> ();
		person.AddComponent<NavMeshAgent> ();
		person.AddComponent<AICharacterControl> ();
		return person;
	}

	/// <summary>
	/// A group of points, each a passenger trigger of the given name.
	/// </summary>
	public static Transform Triggers (string name, string trigger, int count, Transform parent)
	{
		Transform group = Node (name, parent).transform;
		Many (count, i => Add<PassengerTrigger> (trigger, group));
		return group;
	}

	/// <summary>
	/// A parking group: two pieces the task may keep (children 0 and 1) and the parking itself.
	/// </summary>
	public static ParkingHandling AddParking (Tasks task, Transform parent, bool active = true)
	{
		Transform group = Node ("ParkingGroup", parent, active).transform;
		Node ("Keep", group);
		Node ("Keep", group);
		ParkingHandling parking = Add<ParkingHandling> ("Parking", group);
		parking.parking = task;
		return parking;
	}

	/// <summary>
	/// "Task" + number with its firemen, drop points, civilians to drop, an empty "Parking" for a
	/// next parking, and a parking that starts the given task.
	/// </summary>
	public static Task AddTask (int number, Tasks task, bool active = true)
	{
		GameObject node = Node ("Task" + number, null, active);
		Transform fire_fighter = Node ("FireFighter", node.transform).transform;
		Transform pick = Node ("Pick", fire_fighter).transform;
		Transform drop = Node ("Drop", fire_fighter, false).transform;
		Transform drop_civilian = Node ("DropCivilian", node.transform).transform;
		for (int i = 0; i < 2; i++) {
			Person ("Pick", pick);
			Person ("Drop", drop);
			Person ("Drop", drop_civilian, false);
		}
		Triggers ("DropPoints", "Drop", 2, node.transform);
		Node ("Parking", node.transform);
		AddParking (task, node.transform);
		return node.AddComponent<Task> ();
	}

	public static ParkingHandling ParkingOf (Task task)
	{
		return task.transform.FindChild ("ParkingGroup").FindChild ("Parking").GetComponent<ParkingHandling> ();
	}

	/// <summary>
	/// Runs frames at 50 a second.
	/// </summary>
	public static void Run (float seconds)
	{
		for (int i = 0; i < Math.Round (seconds * 50); i++) {
			Host.Frame (0.02f);
		}
	}

	/// <summary>
	/// The vehicle's "ParkingTrigger" collider staying in the parking, as the physics would report it.
	/// </summary>
	public void Park (ParkingHandling parking)
	{
		parking.gameObject.SendMessage ("OnTriggerStay", parking_trigger);
	}

	/// <summary>
	/// "EventHandling" with its scripts and their UI, and the "Player" vehicle.
	/// </summary>
	public static GameScene Build ()
	{
		GameScene scene = new GameScene ();
		GameObject events = Node ("EventHandling");
		Transform ui = Node ("UI").transform;

		scene.manager = events.AddComponent<GameManager> ();
		scene.manager.control_panel = Node ("ControlPanel", ui);
		scene.manager.rescue_controls = Many (4, i => Node ("RescueControl" + i, ui, false));
		string[] buttons = { "LiftUp", "WaterBtn", "LadderPersonsDown", "LadderOut" };
		Many (4, i => Node (buttons [i], scene.manager.rescue_controls [i].transform));
		scene.manager.water_control = Node ("WaterControl", scene.manager.rescue_controls [1].transform);
		scene.manager.panels = Many (4, i => Node ("Panel" + i, ui, false));
		scene.manager.rewarded_panel = Node ("TimeOutPanel", ui, false);

		scene.tasks = events.AddComponent<TasksHandling> ();
		scene.vehicle = events.AddComponent<VehicleControls> ();
		scene.cameras = events.AddComponent<CameraControl> ();
		scene.cameras.player_camera = Node ("PlayerCamera");
		scene.cameras.passenger_camera = Node ("PassengerCamera", null, false);
		scene.cameras.rescue_scenario_camera = Node ("RescueScenarioCamera", null, false);

		scene.sound = events.AddComponent<SoundManager> ();
		scene.sound.audio_source = Many (5, i => Add<AudioSource> ("AudioSource" + i, events.transform));
		// The water sound and the siren start muted.
		scene.sound.audio_source [3].mute = true;
		scene.sound.audio_source [4].mute = true;
		scene.sound.clips = Many (6, i => new AudioClip { name = "Clip" + i });
		scene.sound.music_slider = Add<Slider> ("MusicSlider", ui);
		scene.sound.sound_slider = Add<Slider> ("SoundSlider", ui);
		scene.sound.slider_bar_sprites = Many (11, i => new Sprite { name = "Bar" + i });
		scene.sound.music_sound = Many (2, i => Add<Image> ("SliderBar" + i, ui));

		scene.time = events.AddComponent<TimeSystem> ();
		scene.time.timer = Add<Text> ("Timer", ui);
		scene.time.timer2 = Add<Text> ("TimeUsed", ui);
		scene.time.required_time = new float[] { 120, 150, 180, 210, 240 };

		scene.bus = events.AddComponent<BusPassenger> ();
		scene.bus.passenger_text = Add<Text> ("PassengerCount", ui);
		scene.bus.passenger_count = 7;

		GameObject player = Node ("Player");
		player.tag = "Player";
		scene.body = Node ("Body", player.transform).transform;
		scene.body.gameObject.AddComponent<Animation> ();
		Node ("Passenger", scene.body);
		Transform drop_passenger = Node ("DropPassenger", scene.body).transform;
		Many (7, i => Person ("Drop", drop_passenger, false));
		Triggers ("Trigger", "Pick", 1, scene.body);
		scene.parking_trigger = Add<Collider> ("ParkingTrigger", scene.body);
		scene.ladder = Node ("Ladder", player.transform).transform;
		Triggers ("DropPoint", "SafePerson", 7, Triggers ("Trigger", "Pick", 1, scene.ladder));

		scene.rescue = events.AddComponent<RescueTaskHandling> ();
		scene.rescue.wings = Many (2, i => Node ("Wing" + i, scene.body));
		scene.rescue.doors = Many (2, i => Add<Animation> ("Door" + i, scene.body));
		scene.rescue.water_particles = Many (2, i => Node ("Water" + i, scene.body, false));
		scene.rescue.person = Add<Animation> ("LadderPerson", scene.body);
		scene.rescue.fire_fighter = Add<Animation> ("FireFighter", scene.body);
		return scene;
	}
}
