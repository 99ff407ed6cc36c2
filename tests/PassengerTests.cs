/*
 * Tests passenger movement on a fresh scene: drop and pick triggers acting on persons that walk to
 * them, and a bus stop whose civilians walk to the vehicle or whose passengers get off. With no
 * physics, Enter fires the triggers by hand, and GameScene.Run supplies the frames that call Start
 * and resume coroutines.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class PassengerTests : SceneTest
{
	[Fact]
	public void PickAndDropTriggersActOnlyOnTheirOwnPassengers ()
	{
		Transform waiting = GameScene.Node ("Waiting").transform;
		GameObject picked = GameScene.Person ("Pick", waiting);
		GameObject walker = GameScene.Person ("Drop", waiting);
		GameObject passing = GameScene.Person ("Drop", waiting);
		Transform pick = GameScene.Triggers ("Stop", "Pick", 1, null).GetChild (0);
		Transform drops = GameScene.Triggers ("Points", "Drop", 2, null);
		drops.GetChild (0).position = new Vector3 (1, 2, 3);
		picked.GetComponent<AICharacterControl> ().target = drops.GetChild (0);
		walker.GetComponent<AICharacterControl> ().target = drops.GetChild (0);
		passing.GetComponent<AICharacterControl> ().target = drops.GetChild (1);
		// One frame runs each trigger's Start before the Enter calls.
		GameScene.Run (0.1f);

		// There are three mismatches here: a Pick person at a drop point, a Drop person at the
		// pick trigger, and a Drop person at a drop point that is not its target. None of them may
		// change anything.
		Enter (drops.GetChild (0), picked);
		Enter (pick, walker);
		Enter (drops.GetChild (0), passing);
		Assert.Equal (3, waiting.childCount);
		Assert.All (new[] { picked, walker, passing }, p => Assert.Equal ("Passenger", p.tag));
		Assert.Equal (drops.GetChild (1), passing.GetComponent<AICharacterControl> ().target);

		// This is the matching case: a Drop person enters the point it targets, stops being a
		// passenger, loses its target, turns kinematic and is placed at the point, (1,2,3).
		Enter (drops.GetChild (0), walker);
		Assert.Equal ("Untagged", walker.tag);
		Assert.Null (walker.GetComponent<AICharacterControl> ().target);
		Assert.True (walker.GetComponent<Rigidbody> ().isKinematic);
		Assert.Equal (new Vector3 (1, 2, 3), walker.transform.position);
		// A Pick person at the pick trigger leaves the waiting group, which goes from 3 to 2
		// children; where it goes is not checked.
		Enter (pick, picked);
		Assert.Equal (2, waiting.childCount);
	}

	static StopHandling AddStop (int waiting, GameObject next_parking)
	{
		StopHandling stop = GameScene.Add<StopHandling> ("Stop");
		Transform civilians = GameScene.Node ("Civilians", stop.transform).transform;
		// The civilians start kinematic so that the test can check that CivilianMove clears it.
		GameScene.Many (waiting, i => GameScene.Person ("Pick", civilians).GetComponent<Rigidbody> ().isKinematic = true);
		GameScene.Triggers ("DropPoint", "Drop", 7, stop.transform);
		stop.next_parking = next_parking;
		return stop;
	}

	[Fact]
	public void CiviliansWalkToTheBusAndTheNextParkingOpens ()
	{
		// The next parking starts inactive, so turning it on is visible.
		GameObject next_parking = GameScene.Node ("NextParking", null, false);
		StopHandling stop = AddStop (2, next_parking);
		GameScene.Run (0.1f);
		stop.CivilianMove ();
		Transform civilians = stop.transform.GetChild (0);
		for (int i = 0; i < 2; i++) {
			Assert.Equal (scene.body.FindChild ("Trigger").FindChild ("Pick"), civilians.GetChild (i).GetComponent<AICharacterControl> ().target);
			Assert.Equal (0.4f, civilians.GetChild (i).GetComponent<NavMeshAgent> ().speed);
			Assert.False (civilians.GetChild (i).GetComponent<Rigidbody> ().isKinematic);
		}
		// The expected count equals the number of civilians waiting, and the bus text reads 7, the
		// starting passenger_count.
		Assert.Equal (2, StopHandling.count_passenger);
		Assert.True (next_parking.activeSelf);
		Assert.False (DataStorage.level_complete);
		Assert.Equal ("7", scene.bus.passenger_text.text);
	}

	[Fact]
	public void AnEmptyLastStopDropsFourToSevenPassengersAndCompletesTheLevel ()
	{
		// This is an empty last stop: no civilians are waiting and there is no next parking.
		StopHandling stop = AddStop (0, null);
		Transform on_board = scene.body.FindChild ("DropPassenger");
		Transform[] passengers = GameScene.Many (7, i => on_board.GetChild (i));
		GameScene.Run (0.1f);
		stop.CivilianMove ();
		// The count is random in 4..7; with 5, the bus text should read "2".
		int count = StopHandling.count_passenger;
		Assert.InRange (count, 4, 7);
		Assert.True (DataStorage.level_complete);
		Assert.Equal ((7 - count).ToString (), scene.bus.passenger_text.text);
		// The timings fit one passenger leaving within the first second and each next one 1.5 s
		// after the last. For count 4 the third wait is 3.1 s, about 5.5 s in all, leaving 3.
		GameScene.Run (1);
		Assert.Equal (6, on_board.childCount);
		GameScene.Run (1.4f);
		Assert.Equal (6, on_board.childCount);
		GameScene.Run (0.1f + 1.5f * (count - 2));
		Assert.Equal (7 - count, on_board.childCount);
		// The first count passengers are shown again and sent, in order, to the stop's drop
		// points.
		for (int i = 0; i < count; i++) {
			Assert.True (passengers [i].gameObject.activeSelf);
			Assert.Equal (stop.transform.FindChild ("DropPoint").GetChild (i), passengers [i].GetComponent<AICharacterControl> ().target);
		}
	}
}
