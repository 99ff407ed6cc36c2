// The start: plays the engine's part for one fire task, from parking to level complete, pressing
// what a player would press and printing what the player would see after each step.
using System;
using System.Linq;
using UnityEngine;

// Build only adds the objects; no frame has run yet, so no script's Start has been called.
GameScene scene = GameScene.Build ();
ParkingHandling parking = GameScene.ParkingOf (GameScene.AddTask (DataStorage.count_task, Tasks.FireExtinguish));
// The first of these 50 frames calls Start on each active script, which sets lookups such as
// CameraControl's manager before anything is parked.
GameScene.Run (1);
Show ("Started");

// The tests show that 8 and -8 do not park but 5 does, so this first try is expected to leave the
// parking in place.
scene.vehicle.move_speed = 20;
scene.Park (parking);
Show ("Drove into the parking at speed 20");
scene.vehicle.move_speed = 5;
scene.Park (parking);
Show ("Drove into the parking at speed 5");

scene.rescue.LiftUp ();
GameScene.Run (1);
Show ("Pressed LiftUp, 1 s later");
GameScene.Run (5);
Show ("6 s later");
// Find matches only objects that are active all the way up, so the button is found only while
// rescue control 1, its parent, is shown.
scene.rescue.WaterBtn (GameObject.Find ("WaterBtn"));
GameScene.Run (3);
Show ("Pressed the water button, 3 s later");
scene.tasks.FireTaskComplete ();
Show ("The fire went out");
scene.rescue.LadderPersonsDown ();
GameScene.Run (1);
Show ("Pressed LadderPersonsDown, 1 s later");
GameScene.Run (5);
Show ("6 s later");
// Per GameManager.ActivePanel, panel 3 is level complete, which stops the timer and fills timer2
// with the time used.
Console.WriteLine (scene.manager.panels [3].activeSelf ? "Level complete: panel 3 shows, time used " + scene.time.timer2.text : "The level is not complete");

void Show (string step)
{
	GameManager manager = scene.manager;
	// FindIndex gives -1 when nothing is active, which is printed as "none".
	int control = Array.FindIndex (manager.rescue_controls, c => c.activeSelf);
	int panel = Array.FindIndex (manager.panels, p => p.activeSelf);
	string[] clips = { "FireFighterUp", "FireFighterDown", "Open", "Close", "LadderPersonDown" };
	Animation[] animations = scene.rescue.doors.Append (scene.rescue.fire_fighter).Append (scene.rescue.person).ToArray ();
	// The stub Animation holds a single clip name, so each animation matches at most one of these
	// clips; a bare Play() stores "", which matches none of them.
	string playing = string.Join (", ", from a in animations from c in clips where a.IsPlaying (c) select a.name + " " + c);
	Console.WriteLine (step + ":");
	Console.WriteLine ("  rescue control " + (control < 0 ? "none" : control) + ", panel " + (panel < 0 ? "none" : panel)
		+ ", driving controls " + (manager.control_panel.activeSelf ? "shown" : "hidden") + ", speed " + scene.vehicle.move_speed
		+ ", parking " + (GameObject.Find ("ParkingGroup") != null ? "there" : "gone"));
	Console.WriteLine ("  playing: " + (playing == "" ? "nothing" : playing) + "; wings at " + scene.rescue.wings [0].transform.rotation.eulerAngles.z
		+ " degrees; water control " + (manager.water_control.activeInHierarchy ? "shown" : "hidden") + ", water " + (scene.rescue.water_particles [0].activeSelf ? "on" : "off") + ", water sound " + (scene.sound.audio_source [3].mute ? "off" : "on")
		+ "; timer " + scene.time.timer.text);
}
