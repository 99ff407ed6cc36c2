/*
 * Builds small scenes from single components and checks traffic cars, traffic lights,
 * cross-promotion icons and the turn symbol by sending messages and stepping simulated time.
 */
using System.Linq;
using FluffyUnderware.Curvy.Examples;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : SceneTest
{
	/// <summary>
	/// Each run uses one of the two car drivers. Both must stop for a Traffic-tagged trigger, but
	/// only TrafficInput stops at the stop-signal tags.
	/// </summary>
	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void TrafficCarsStopInTrafficAndAtStations (bool traffic_input)
	{
		MotorController motor = GameScene.Add<MotorController> ("Car");
		if (traffic_input) {
			TrafficInput car = motor.gameObject.AddComponent<TrafficInput> ();
			car.motor_controller = motor;
			car.speed = 10;
			// For TrafficInput the motor speed is set here directly, while
			// SmallGyroscopicTraffic's speed field must reach the motor within the first 0.1 s
			// run.
			motor.Speed = 10;
		} else {
			motor.gameObject.AddComponent<SmallGyroscopicTraffic> ().speed = 10;
		}
		// Send delivers a Unity message to the car, passing a new collider whose object carries
		// the given tag, or null when no tag is given.
		void Send (string method, string tag = null) => motor.gameObject.SendMessage (method, tag == null ? null : new GameObject (tag) { tag = tag }.AddComponent<Collider> ());
		GameScene.Run (0.1f);
		Assert.Equal (10, motor.Speed);
		Send ("OnTriggerEnter", "Traffic");
		Assert.Equal (0, motor.Speed);
		Send ("OnTriggerExit", "Traffic");
		Assert.Equal (10, motor.Speed);
		foreach (string signal in new[] { "TrafficStopSignal", "TrafficStopSignal2" }) {
			Send ("OnTriggerEnter", signal);
			Assert.Equal (traffic_input ? 0 : 10, motor.Speed);
			Send ("OnTriggerExit", signal);
		}

		// A car stopped by traffic is no station stop: StationMove leaves it standing.
		Send ("OnTriggerEnter", "Traffic");
		Send ("StationStop");
		Send ("StationMove");
		Assert.Equal (0, motor.Speed);
		Send ("OnTriggerExit", "Traffic");
		// Leaving traffic while held at a station must not restart the car; only StationMove does.
		Send ("StationStop");
		Send ("OnTriggerExit", "Traffic");
		Assert.Equal (0, motor.Speed);
		Send ("StationMove");
		Assert.Equal (10, motor.Speed);
		// StopTraffic holds the car the way a station stop does: a traffic exit leaves it at 0,
		// and StationMove releases it.
		Send ("StopTraffic");
		Send ("OnTriggerExit", "Traffic");
		Assert.Equal (0, motor.Speed);
		Send ("StationMove");
		Assert.Equal (10, motor.Speed);
	}

	[Fact]
	public void TrafficLightsTurnGreenPoleByPole ()
	{
		SignalsHandling signals = GameScene.Add<SignalsHandling> ("Signals");
		// Each pole gets six light renderers. The test reads children 0 to 2 for materials, child
		// 3 for its position and child 5 as an object switched off and on.
		Material[] materials = signals.signals_materials = GameScene.Many (6, i => new Material ());
		signals.poles = GameScene.Many (3, p => GameScene.Node ("Pole" + p));
		foreach (GameObject pole in signals.poles) {
			GameScene.Many (6, i => GameScene.Add<Renderer> ("Light" + i, pole.transform));
		}
		signals.trigger_position = GameScene.Many (3, p => GameScene.Node ("TriggerPosition" + p));
		signals.trigger_position [0].transform.position = new Vector3 (5, 0, 0);
		GameObject other_green = signals.poles [0].transform.GetChild (5).gameObject;
		other_green.SetActive (false);
		Material Light (int pole, int child) => signals.poles [pole].transform.GetChild (child).GetComponent<Renderer> ().material;

		GameScene.Run (0.02f);
		Assert.Same (materials [1], Light (0, 0));
		Assert.Same (materials [4], Light (0, 2));
		Assert.Equal (new Vector3 (5, 0, 0), signals.poles [0].transform.GetChild (3).position);
		Assert.Same (materials [3], Light (1, 1));
		// At about 1.04 s pole 1's first light takes material 0, poles 0 and 2 show material 2,
		// and pole 0's child 5 is active again.
		GameScene.Run (1.02f);
		Assert.Same (materials [0], Light (1, 0));
		Assert.Same (materials [2], Light (0, 1));
		Assert.Same (materials [2], Light (2, 1));
		Assert.All (new[] { 0, 1, 2 }, p => Assert.Same (materials [5], Light (p, 2)));
		Assert.True (other_green.activeSelf);
		Assert.True (signals.poles [1].transform.GetChild (3).position.y < 0);
		// Pole 2 takes material 0 between 4.94 s and 5.04 s, and pole 0 does by about 9 s, when
		// its child 5 is hidden again.
		GameScene.Run (3.9f);
		Assert.Same (materials [3], Light (2, 1));
		Assert.NotSame (materials [0], Light (2, 0));
		GameScene.Run (0.1f);
		Assert.Same (materials [0], Light (2, 0));
		GameScene.Run (4);
		Assert.Same (materials [0], Light (0, 0));
		Assert.False (other_green.activeSelf);
	}

	[Fact]
	public void CrossPromotionIconsDifferRedrawAndOpenTheirLinks ()
	{
		RandomIconsHandling icons = GameScene.Add<RandomIconsHandling> ("Icons");
		Image[] slots = icons.icon_positions = GameScene.Many (3, i => GameScene.Add<Image> ("Game" + (i + 1)));
		GameScene.Many (3, i => slots [i].gameObject.AddComponent<Animation> ());
		icons.icons = GameScene.Many (3, i => new Sprite { name = i.ToString () });
		icons.links = GameScene.Many (3, i => "link " + i);
		icons.maximum_icons = 3;
		GameScene.Run (0.1f);
		// With three icons for three slots, every redraw must be a permutation; it is checked 20
		// times to catch random repeats.
		for (int n = 0; n < 20; n++) {
			icons.UpdateIcons ();
			Assert.Equal (3, slots.Select (s => s.sprite).Distinct ().Count ());
		}
		// Slot names Game1 to Game3 match slots 0 to 2, and each icon's name is its index into
		// links, so Game2 opens the link of the sprite in slot 1.
		icons.GameLinks ("Game2");
		Assert.Equal ("link " + slots [1].sprite.name, Application.lastURL);

		icons.StartUpdateIcon ();
		Assert.All (slots, s => Assert.True (s.GetComponent<Animation> ().isPlaying));
		// Assert.All only clears each sprite here, so the 5.1 s run shows whether the started
		// cycle redraws them.
		Assert.All (slots, s => s.sprite = null);
		GameScene.Run (5.1f);
		Assert.All (slots, s => Assert.NotNull (s.sprite));
		icons.StopUpdateIcon ();
		Assert.All (slots, s => s.sprite = null);
		GameScene.Run (5.1f);
		Assert.All (slots, s => Assert.Null (s.sprite));
	}

	[Fact]
	public void TurnSymbolBlinksWhileOn ()
	{
		TurnSymbol turn = GameScene.Add<TurnSymbol> ("Turn");
		turn.turn_images = GameScene.Many (2, i => GameScene.Node ("TurnImage" + i, null, false));
		turn.slow_down_warning = GameScene.Node ("SlowDown", null, false);
		GameScene.Run (0.1f);
		turn.symbolHandling (true, 1);
		Assert.True (turn.turn_images [1].activeSelf);
		// While the symbol is on, image 1 and the slow-down warning blink together and flip every
		// 0.3 s, while image 0 stays off.
		foreach (bool shown in new[] { false, true, false }) {
			GameScene.Run (0.3f);
			Assert.Equal (shown, turn.turn_images [1].activeSelf);
			Assert.Equal (shown, turn.slow_down_warning.activeSelf);
		}
		Assert.False (turn.turn_images [0].activeSelf);
		// After switching off, a further second must leave both hidden, so no blink carries on.
		turn.symbolHandling (false, 1);
		GameScene.Run (1);
		Assert.False (turn.turn_images [1].activeSelf || turn.slow_down_warning.activeSelf);
	}
}
