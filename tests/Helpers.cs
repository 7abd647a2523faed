using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh data folder for each test, so profiles, saves and prefs never leak between tests.
public static class TestData {
	public static string NewFolder() {
		string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "graveyard-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// The main scene on a new graveyard of a new profile; tutorials off unless asked for.
	public static void OpenNewGraveyard(bool tutorials) {
		Scenes.Start(NewFolder());
		Profile.Create("Ann");
		Profile.CreateGraveyard("Yard");
		Profile.currentGraveyard = "Yard";
		Host.LoadLevel("Main Scene");
		Tutorials.instance.showTutorials = tutorials;
		Host.Frame();
	}

	// Keeps the main scene's wandering creatures out of a test that isn't about them.
	public static void StillCreatures() {
		foreach (GameObject go in Host.SceneObjects) {
			if (go.GetComponent(typeof(GhostStartStop)) || go.GetComponent(typeof(Zombie)) || go.GetComponent(typeof(Kranky))) {
				go.active = false;
			}
		}
	}
}
