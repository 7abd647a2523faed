using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh data folder for each test, so profiles, saves and prefs never leak between tests.
public static class TestData {
	public static string NewFolder() {
		string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "graveyard-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}
}
