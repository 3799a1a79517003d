using System.IO;
using UnityEngine;

// Level 1, the capture scene (GAME_LEVEL=1): the game's scene with its scripted events, which set
// the time and weather, place the rider, record numbered frames, jump and flip, tween the camera's
// field of view and the time scale, and bring a storm.
public static partial class GameScene {

	static void Capture() {
		// The capture shows the gameplay screen, with its score messages.
		GUIManager gui = Made<GUIManager>();
		gui.screens[(int)GameState.Capture] = gui.screens[(int)GameState.Gameplay];
		ScreenshotMovie movie = Manager<ScreenshotMovie>();
		movie.enabled = false;
		movie.rootFolder = Path.Combine(Application.persistentDataPath, "CaptureOutput");
		movie.subFolder = "Take";
		Obj("Background").AddComponent<Follow>();
		Obj("Tracking Sphere");

		ScriptedEventManager capture = Manager<ScriptedEventManager>();
		capture.scriptedEventsActive = true;
		capture.startTime = 300;
		capture.clockSpeed = 200;
		capture.startWeather = 1;
		capture.startWeatherStrength = 0.5f;
		ScriptedEventManager.ScriptedEvent start = Scripted("Start", ScriptedEventManager.ScriptedEvent.Type.PlayerStart, 0);
		start.startPosition = riderStart;
		start.startCustomSpeed = 15;
		start.startState = Player.PlayerState.boarding;
		ScriptedEventManager.ScriptedEvent record = Scripted("Record", ScriptedEventManager.ScriptedEvent.Type.Record, 0.1f);
		record.record = true;
		ScriptedEventManager.ScriptedEvent jump = Scripted("Jump", ScriptedEventManager.ScriptedEvent.Type.PlayerJump, 1);
		jump.jumpHoldTime = 1.2f;
		ScriptedEventManager.ScriptedEvent zoom = Scripted("Zoom", ScriptedEventManager.ScriptedEvent.Type.CameraTrack, 1.5f);
		zoom.targetPosition = riderStart + new Vector3(30, 5, 0);
		zoom.targetFov = 40;
		zoom.animationTime = zoom.animationTimeX = zoom.animationTimeY = 1;
		ScriptedEventManager.ScriptedEvent slow = Scripted("Slow Motion", ScriptedEventManager.ScriptedEvent.Type.SlowMotion, 2);
		slow.targetTimeScale = 0.3f;
		slow.animationTime = 0.5f;
		ScriptedEventManager.ScriptedEvent storm = Scripted("Storm", ScriptedEventManager.ScriptedEvent.Type.WeatherChange, 2.5f);
		storm.newWeather = 2;
		storm.newStrength = 1;
		storm.changeSpeed = 1;
		storm.allowLightning = true;
		ScriptedEventManager.ScriptedEvent stop = Scripted("Stop", ScriptedEventManager.ScriptedEvent.Type.Record, 4);
		capture.scriptedEvents = new ScriptedEventManager.ScriptedEvent[] { start, record, jump, zoom, slow, storm, stop };
	}

	static ScriptedEventManager.ScriptedEvent Scripted(string name, ScriptedEventManager.ScriptedEvent.Type type, float delay) {
		ScriptedEventManager.ScriptedEvent e = new ScriptedEventManager.ScriptedEvent();
		e.name = name;
		e.type = type;
		e.delayTime = delay;
		return e;
	}
}
