/*
 * Tests the task flow on a fresh scene. Parking starts a task only for the vehicle's parking
 * trigger at a low speed; then each task type steps through its rescue controls, animations and
 * timed waits until the next task opens or panel 3 marks the level complete. Buttons are called
 * directly, and GameScene.Run provides the waits.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class TaskTests : SceneTest
{
	[Fact]
	public void ParkingSlowlyStartsTheTaskAndRemovesTheParking ()
	{
		// Parking is expected to show rescue control 0, hide the driving controls, stop the
		// vehicle and leave no ParkingGroup that Find can reach.
		Park (GameScene.AddTask (0, Tasks.FireExtinguish));
		Assert.Equal (0, RescueControl);
		Assert.False (scene.manager.control_panel.activeSelf);
		Assert.Equal (0, scene.vehicle.move_speed);
		Assert.Null (GameObject.Find ("ParkingGroup"));
	}

	/// <summary>
	/// Speeds of 8 and -8 are too fast in either direction; speed 0 passes the speed check, so the
	/// "Body" case tests only the collider's name.
	/// </summary>
	[Theory]
	[InlineData (8f, "ParkingTrigger")]
	[InlineData (-8f, "ParkingTrigger")]
	[InlineData (0f, "Body")]
	public void TooFastOrAnotherColliderDoesNotPark (float speed, string collider)
	{
		ParkingHandling parking = GameScene.ParkingOf (GameScene.AddTask (0, Tasks.FireExtinguish));
		GameScene.Run (0.1f);
		scene.vehicle.move_speed = speed;
		// The collider is added to the named object, so the "ParkingTrigger" cases report a
		// collider whose name matches.
		parking.gameObject.SendMessage ("OnTriggerStay", GameObject.Find (collider).AddComponent<Collider> ());
		Assert.NotNull (GameObject.Find ("ParkingGroup"));
		// Here -1 means no rescue control is shown, so the task did not start.
		Assert.Equal (-1, RescueControl);
	}

	/// <summary>
	/// kept is how many of the two "Keep" pieces are no longer under a parent after parking: one
	/// for a fire or a ladder task, both for a fire and ladder task.
	/// </summary>
	[Theory]
	[InlineData (Tasks.FireExtinguish, 1)]
	[InlineData (Tasks.LadderTask, 1)]
	[InlineData (Tasks.FireLadderTask, 2)]
	public void EachParkingTaskKeepsItsChildren (Tasks task, int kept)
	{
		Task node = GameScene.AddTask (0, task);
		Transform group = GameScene.ParkingOf (node).transform.parent;
		// The pieces are taken before parking, since they may not be under the group afterwards.
		Transform[] pieces = { group.GetChild (0), group.GetChild (1) };
		Park (node);
		Assert.Equal (kept, pieces.Count (p => p.parent == null));
	}

	[Fact]
	public void FireTaskRunsToTheNextTaskThenToLevelComplete ()
	{
		Task first = GameScene.AddTask (0, Tasks.FireExtinguish);
		Task last = GameScene.AddTask (1, Tasks.FireExtinguish, false);
		// The second task starts inactive; linking it here lets finishing the first turn it on.
		first.next_task = last.gameObject;
		Park (first);
		scene.rescue.LiftUp ();
		Assert.True (scene.rescue.fire_fighter.IsPlaying ("FireFighterUp"));
		Assert.All (scene.rescue.doors, d => Assert.True (d.IsPlaying ("Open")));
		// Rescue control 0 still shows at 5.9 s and control 1 shows at 6.0 s, so the lift takes 6
		// s; Host's slack lets that wait fall due despite float sums.
		GameScene.Run (5.9f);
		Assert.Equal (0, RescueControl);
		GameScene.Run (0.1f);
		Assert.Equal (1, RescueControl);
		scene.rescue.WaterBtn (GameObject.Find ("WaterBtn"));
		Assert.Null (GameObject.Find ("WaterBtn"));
		Assert.All (scene.rescue.water_particles, w => Assert.True (w.activeSelf));
		Assert.False (scene.sound.audio_source [3].mute);
		// Putting the fire out turns the water and its sound off, hides the water control and
		// moves on to control 2.
		scene.tasks.FireTaskComplete ();
		Assert.All (scene.rescue.water_particles, w => Assert.False (w.activeSelf));
		Assert.True (scene.sound.audio_source [3].mute);
		Assert.False (scene.manager.water_control.activeSelf);
		Assert.Equal (2, RescueControl);
		scene.rescue.LadderPersonsDown ();
		Assert.True (scene.rescue.person.IsPlaying ("LadderPersonDown"));
		Assert.True (scene.rescue.fire_fighter.IsPlaying ("FireFighterDown"));
		Assert.All (scene.rescue.doors, d => Assert.True (d.IsPlaying ("Close")));
		// The wings have turned after 6 s and are unchanged a second later, so they stop by then;
		// after that the next task is active and the driving controls are back.
		GameScene.Run (6);
		float wings = scene.rescue.wings [0].transform.rotation.eulerAngles.z;
		Assert.NotEqual (0, wings);
		GameScene.Run (1);
		Assert.Equal (wings, scene.rescue.wings [0].transform.rotation.eulerAngles.z);
		Assert.Equal (1, DataStorage.count_task);
		Assert.True (last.gameObject.activeSelf);
		Assert.True (scene.cameras.rescue_scenario_camera.activeSelf);
		Assert.True (scene.manager.control_panel.activeSelf);
		Assert.Equal (-1, RescueControl);

		// The second run presses the buttons back to back without the waits.
		Park (last);
		scene.rescue.LiftUp ();
		scene.tasks.FireTaskComplete ();
		scene.rescue.LadderPersonsDown ();
		GameScene.Run (6);
		Assert.True (scene.manager.panels [3].activeSelf);
		// The frames add up to 19.2 s (0.1+5.9+0.1+6+1+0.1+6), which is shown as "00:19"; two more
		// seconds leave the timer unchanged, because panel 3 stopped it.
		Assert.Equal ("00:19", scene.time.timer2.text);
		string left = scene.time.timer.text;
		GameScene.Run (2);
		Assert.Equal (left, scene.time.timer.text);
	}

	/// <summary>
	/// The seconds are counted from parking until panel 3 appears: 2.5 s for the firemen pick and 5
	/// s for either drop.
	/// </summary>
	[Theory]
	[InlineData (Tasks.FireMenPick, 2.5f)]
	[InlineData (Tasks.FireMenDrop, 5f)]
	[InlineData (Tasks.SafePersonsDrop, 5f)]
	public void FiremenAndSafePersonsWalkThenTheTaskCompletes (Tasks task, float seconds)
	{
		Task node = GameScene.AddTask (0, task);
		Transform fire_fighter = node.transform.FindChild ("FireFighter");
		// The group is the Pick firemen, the inactive Drop firemen, or the inactive DropCivilian.
		Transform group = task == Tasks.FireMenPick ? fire_fighter.GetChild (0) : task == Tasks.FireMenDrop ? fire_fighter.GetChild (1) : node.transform.FindChild ("DropCivilian");
		Park (node);
		Assert.Equal (0, scene.vehicle.move_speed);
		Assert.False (scene.manager.control_panel.activeSelf);
		Assert.True (scene.cameras.passenger_camera.activeSelf);
		Assert.False (scene.cameras.player_camera.activeSelf);
		for (int i = 0; i < group.childCount; i++) {
			// Picked firemen walk to the ladder's Pick trigger and dropped persons walk to the
			// matching drop point; activeInHierarchy shows that the task turned the inactive
			// groups on.
			Transform target = task == Tasks.FireMenPick ? scene.ladder.FindChild ("Trigger").FindChild ("Pick") : node.transform.FindChild ("DropPoints").GetChild (i);
			Assert.True (group.GetChild (i).gameObject.activeInHierarchy);
			Assert.Equal (target, group.GetChild (i).GetComponent<AICharacterControl> ().target);
			Assert.Equal (0.4f, group.GetChild (i).GetComponent<NavMeshAgent> ().speed);
		}
		// Checking 0.1 s before and at the time pins the completion to that frame.
		GameScene.Run (seconds - 0.1f);
		Assert.False (scene.manager.panels [3].activeSelf);
		GameScene.Run (0.1f);
		Assert.True (scene.manager.panels [3].activeSelf);
	}

	[Fact]
	public void LadderRescueTakesInTheSafePersonsAtTheSeventh ()
	{
		Task node = GameScene.AddTask (0, Tasks.LadderTask);
		Transform[] persons = AddPickCivilian ();
		Transform points = scene.ladder.FindChild ("Trigger").FindChild ("DropPoint");
		Park (node);
		Assert.Equal (0, RescueControl);
		scene.rescue.LiftUp ();
		GameScene.Run (6);
		// After the lift, a ladder task offers control 3 (LadderOut) instead of water.
		Assert.Equal (3, RescueControl);
		scene.rescue.AnimationPlay (GameObject.Find ("LadderOut"));
		Assert.True (scene.body.GetComponent<Animation> ().IsPlaying ("LadderOut"));
		Assert.Null (GameObject.Find ("LadderOut"));
		// The persons get their targets 3 s after LadderOut, not at 2.9 s.
		GameScene.Run (2.9f);
		Assert.Null (persons [0].GetComponent<AICharacterControl> ().target);
		GameScene.Run (0.1f);
		for (int i = 0; i < 7; i++) {
			Assert.Equal (points.GetChild (i), persons [i].GetComponent<AICharacterControl> ().target);
			Assert.Equal (0.4f, persons [i].GetComponent<NavMeshAgent> ().speed);
			// This is checked before each Enter, so LadderPersonIn must not start until the
			// seventh person is in.
			Assert.False (scene.rescue.person.IsPlaying ("LadderPersonIn"));
			Enter (points.GetChild (i), persons [i].gameObject);
			Assert.Equal (scene.body.FindChild ("Passenger"), persons [i].parent);
		}
		Assert.True (scene.rescue.person.IsPlaying ("LadderPersonIn"));
		Assert.True (scene.body.GetComponent<Animation> ().IsPlaying ("LadderIn"));
		Assert.All (persons, p => Assert.False (p.GetComponent<AICharacterControl> ().enabled || p.GetComponent<NavMeshAgent> ().enabled));
		// Control 2 replaces control 3 at 3 s, not at 2.9 s.
		GameScene.Run (2.9f);
		Assert.Equal (3, RescueControl);
		GameScene.Run (0.1f);
		Assert.Equal (2, RescueControl);
		scene.rescue.LadderPersonsDown ();
		GameScene.Run (6);
		Assert.True (scene.manager.panels [3].activeSelf);
	}

	/// <summary>
	/// Runs a fire and ladder task up to the fire going out; returns the ladder parking it opens.
	/// </summary>
	ParkingHandling PutOutTheFireOfAFireAndLadderTask (Task node)
	{
		// The ladder parking starts inactive inside the task's "Parking" child, ready for the fire
		// to open it.
		ParkingHandling ladder_parking = GameScene.AddParking (Tasks.LadderTask, node.transform.FindChild ("Parking"), false);
		AddPickCivilian ();
		Park (node);
		Assert.Equal (0, RescueControl);
		scene.rescue.LiftUp ();
		GameScene.Run (6);
		Assert.Equal (1, RescueControl);
		scene.rescue.WaterBtn (GameObject.Find ("WaterBtn"));
		scene.tasks.FireTaskComplete ();
		GameScene.Run (0.1f);
		return ladder_parking;
	}

	[Fact]
	public void FireAndLadderTaskOpensTheLadderParking ()
	{
		ParkingHandling ladder_parking = PutOutTheFireOfAFireAndLadderTask (GameScene.AddTask (0, Tasks.FireLadderTask));
		Assert.All (scene.rescue.water_particles, w => Assert.False (w.activeSelf));
		Assert.True (ladder_parking.gameObject.activeInHierarchy);
		// After the fire is out, Find no longer reaches the persons to rescue.
		Assert.Null (GameObject.Find ("PickCivilian"));
		Assert.True (scene.cameras.player_camera.activeSelf);
		Assert.True (scene.manager.control_panel.activeSelf);
		scene.vehicle.move_speed = 5;
		// The ladder parking goes straight to control 3 with no LiftUp, hides the water control
		// and stops the vehicle.
		scene.Park (ladder_parking);
		Assert.Equal (3, RescueControl);
		Assert.False (scene.manager.water_control.activeSelf);
		Assert.Equal (0, scene.vehicle.move_speed);
	}

	[Fact]
	public void ALadderTaskAfterAFireAndLadderTaskUsesTheNormalControls ()
	{
		Task first = GameScene.AddTask (0, Tasks.FireLadderTask);
		Task next = GameScene.AddTask (1, Tasks.LadderTask, false);
		first.next_task = next.gameObject;
		scene.Park (PutOutTheFireOfAFireAndLadderTask (first));
		scene.rescue.LadderPersonsDown ();
		GameScene.Run (6);
		Park (next);
		// The next ladder task starts at control 0, the normal LiftUp step, rather than control 3.
		Assert.Equal (0, RescueControl);
		Assert.False (scene.manager.control_panel.activeSelf);
	}
}
