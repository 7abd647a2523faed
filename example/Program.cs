/*
 * Drives the game from the console. Main reads the flags, sends Host's log to standard output,
 * starts Scenes with the data folder, runs one frame and shows the screen. It then handles one
 * command per line. Run turns a command into HostInput or Host calls, then Settle runs frames
 * until the input is taken. Show prints the GUI transcript only when it differs from the last one
 * printed, which it keeps in shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// The host's part: starts the game at the "Loader" scene, reads one command a line from standard input,
// runs frames and prints what the GUI draws and what the game logs.
public static class Program {
	/// <summary>
	/// The transcript last printed. Show compares against it, so an unchanged screen is not printed
	/// twice.
	/// </summary>
	static List<string> shown = new List<string>();

	public static int Main(string[] args) {
		// The save folder defaults to .graveyard in the user's home folder; --data replaces it.
		string data = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".graveyard");
		MainScene.cheats = args.Contains("--cheats");
		// The loop stops one short of the end, so a flag given as the last argument, with no value
		// after it, is ignored. A --language value that is not a whole number makes int.Parse
		// throw here, before any scene is started.
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args[i] == "--data") {
				data = args[i + 1];
			}
			if (args[i] == "--translations") {
				Translations.folder = args[i + 1];
			}
			if (args[i] == "--language") {
				Translations.language = int.Parse(args[i + 1]);
			}
		}
		Host.LogHandler = Console.WriteLine;
		Scenes.Start(data);
		Host.Frame();
		Show();
		string line;
		// QuitRequested is tested before reading, so a quit from the game ends the loop. The end
		// of input ends it too.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			// Blank lines and lines starting with # are skipped without echo, which lets command
			// files carry comments.
			if (line == "" || line.StartsWith("#")) {
				continue;
			}
			Console.WriteLine("> " + line);
			if (line == "quit") {
				break;
			}
			try {
				Run(line);
			}
			catch (FormatException) {
				Console.WriteLine("? commands: click TEXT | click X Y [right] | type TEXT | select TEXT | key NAME | mouse X Y [down|up] | wait SECONDS | frames N | objects | quit");
			}
		}
		if (Host.QuitRequested) {
			Console.WriteLine("Application quit.");
		}
		return 0;
	}

	static float Number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Splits at the first space only. rest keeps its inner spaces for text commands, while words
	/// serves the numeric ones.
	/// </summary>
	static void Run(string line) {
		int space = line.IndexOf(' ');
		string command = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? "" : line.Substring(space + 1);
		string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x;
		switch (command) {
			case "click":
				// "click 120 40 right" becomes ClickAt(120, 40, 1). "click Start" fails TryParse
				// on its first word and becomes Click("Start"). "click 3 Pigs" parses 3, then
				// throws FormatException on "Pigs", so the usage line is printed.
				if (words.Length >= 2 && float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) {
					HostInput.ClickAt(x, Number(words[1]), words.Length > 2 && words[2] == "right" ? 1 : 0);
				}
				else {
					HostInput.Click(rest);
				}
				break;
			case "type":
				HostInput.Type(rest);
				break;
			case "select":
				HostInput.Select(rest);
				break;
			case "key":
				HostInput.Key(rest);
				break;
			case "mouse":
				HostInput.MoveMouse(Number(words[0]), Number(words[1]));
				if (words.Length > 2) {
					// "mouse 10 20 down" presses button 0. Any other third word releases it.
					HostInput.MouseButton(0, words[2] == "down");
				}
				break;
			case "wait":
				Host.Wait(Number(rest));
				break;
			case "frames":
				// The count is cut to an integer: "frames 2.9" runs 2 frames.
				Host.Frames((int)Number(rest));
				break;
			case "objects":
				PrintObjects();
				// Returns before Show, since listing objects changes nothing on screen.
				return;
			default:
				throw new FormatException();
		}
		// wait and frames move time forward themselves, so only input commands need Settle.
		if (command != "wait" && command != "frames") {
			Settle();
		}
		Show();
	}

	// Runs the frames an input needs: until it is taken, then two more so its effects are drawn.
	static void Settle() {
		Host.Frame();
		// Capped at 1000 frames, so input that is never taken cannot stall the program.
		for (int i = 0; i < 1000 && HostInput.Busy; i++) {
			Host.Frame();
		}
		if (HostInput.LastUnmatched != null) {
			Console.WriteLine("(nothing to click or select: " + HostInput.LastUnmatched + ")");
			HostInput.LastUnmatched = null;
		}
		Host.Frames(2);
	}

	static void Show() {
		List<string> lines = HostInput.Transcript;
		if (lines.SequenceEqual(shown)) {
			return;
		}
		// A copy is kept, so a later change to the transcript list still differs from shown.
		shown = new List<string>(lines);
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "--- screen at {0:0.00} s ---", Time.time));
		foreach (string l in lines) {
			Console.WriteLine(l);
		}
	}

	static void PrintObjects() {
		foreach (GameObject go in Host.SceneObjects) {
			if (!go.active) {
				continue;
			}
			Vector3 p = go.transform.position;
			string extra = "";
			// A screen point is printed only when a main camera exists, and only for objects that
			// are not GUI elements. s.z > 0 keeps objects in front of the camera. y is flipped so
			// the origin is the top left, the same as for click coordinates.
			if (Camera.main && !go.guiTexture && !go.guiText) {
				Vector3 s = Camera.main.WorldToScreenPoint(p);
				if (s.z > 0f) extra = string.Format(CultureInfo.InvariantCulture, " at screen {0:0},{1:0}", s.x, Screen.height - s.y);
			}
			if (go.guiText) {
				extra = " text \"" + go.guiText.text + "\"";
			}
			if (go.guiTexture) {
				// For GUI objects, extra is replaced by their text or by their alpha and whether
				// they are hidden.
				extra = string.Format(CultureInfo.InvariantCulture, " alpha {0:0.00}", go.guiTexture.color.a) + (go.guiTexture.enabled ? "" : " (hidden)");
			}
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}, {3:0.##}){4}", go.name, p.x, p.y, p.z, extra));
		}
	}
}
