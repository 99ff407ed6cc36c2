using System;
using UnityEngine;
using Xunit;

// The stand-in's scene is one global scene, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a new scene built by the example's scene code.
/// </summary>
public abstract class SceneTest
{
	protected GameScene scene;

	protected SceneTest ()
	{
		Host.Clear ();
		DataStorage.count_task = 0;
		DataStorage.current_level = 0;
		DataStorage.level_complete = false;
		scene = GameScene.Build ();
	}

	protected int RescueControl => Array.FindIndex (scene.manager.rescue_controls, c => c.activeSelf);

	protected static void Enter (Component trigger, GameObject other)
	{
		trigger.gameObject.SendMessage ("OnTriggerEnter", other.GetComponent<Collider> ());
	}

	/// <summary>
	/// The seven persons that a ladder task rescues.
	/// </summary>
	protected static Transform[] AddPickCivilian ()
	{
		Transform group = GameScene.Node ("PickCivilian").transform;
		return GameScene.Many (7, i => GameScene.Person ("SafePerson", group).transform);
	}

	protected void Park (Task task)
	{
		GameScene.Run (0.1f);
		scene.vehicle.move_speed = 5;
		scene.Park (GameScene.ParkingOf (task));
	}
}
