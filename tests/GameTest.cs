using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// A fresh engine with the start's scenes, its data in a new folder, and what it prints kept.
public abstract class GameTest {
	protected readonly string data = Path.Combine (Path.GetTempPath (), "alien-climb-tests");
	readonly StringWriter output = new StringWriter ();

	protected GameTest () {
		if (Directory.Exists (data)) Directory.Delete (data, true);
		Engine.Reset (data);
		Scenes.Register ();
		Console.SetOut (output);
	}

	// Types the start's commands and gives what was printed since the last Run.
	protected string Run (params string[] commands) {
		foreach (var command in commands) {
			Assert.True (Scenes.Run (command), command);
			Scenes.Show ();
		}
		string shown = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return shown;
	}

	protected void GoHome () {
		Engine.Load ("Splash");
		Run ("wait 3");
	}

	// Opens Gameplay from Home and frees every meteor, so that none is in the way.
	protected void StartClearGameplay () {
		GoHome ();
		Run ("Play", "wait 0.5");
		foreach (var meteor in UnityEngine.Object.FindObjectsOfType<MeteorScript> ()) meteor.gameObject.SetActive (false);
	}

	protected static GameObject Find (string name) => UnityEngine.Object.FindObjectsOfType<Transform> (true).First (t => t.gameObject.name == name).gameObject;
}
