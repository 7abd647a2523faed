using UnityEngine;
using System.Collections.Generic;
using System.Xml;

// The game's clock: the day number and the time of day in seconds, running from dayStart to dayEnd.
[AddComponentMenu("Time/TimeManager")]
public class TimeManager : MonoBehaviour {
	public static TimeManager instance;
	// A graveyard file to load at the next DayEnd instead of starting a new day.
	public static string mapToLoad;

	public int day = 1;
	public float timeOfDay;
	public float dayStart = 6 * 60 * 60;
	public float dayEnd = 22 * 60 * 60;
	// Seconds of the day that pass per real second.
	public float timeScale = 60;

	// Pause and UnPause nest; an UnPause with nothing paused does nothing.
	static int pauses;
	bool opened;
	static List<ICleanup> cleanups = new List<ICleanup>();

	void Awake() {
		instance = this;
		timeOfDay = dayStart;
		pauses = 0;
		cleanups.Clear();
		InterfaceStates.Reset();
		ScreenspaceIndicatorManager.ClearAllIndicators();
	}

	void Update() {
		// A graveyard opened from a file with no game state is saved once at once, so the graveyard list and the
		// next start show its day, cash, reputation and picked difficulty.
		if (!opened) {
			opened = true;
			if (!Profile.HasGamestate(Profile.currentGraveyard)) {
				SaveLoad.SaveGraveyard(Profile.currentGraveyard + ".xml");
			}
		}
		if (Paused) {
			return;
		}
		timeOfDay += Time.deltaTime * timeScale;
		if (timeOfDay >= dayEnd) {
			DayEnd();
		}
	}

	public static float TimeOfDay {
		get {
			return instance ? instance.timeOfDay : 0;
		}
	}

	public static bool Paused {
		get {
			return pauses > 0;
		}
	}

	public static void Pause() {
		pauses++;
	}

	public static void UnPause() {
		pauses = Mathf.Max(0, pauses - 1);
	}

	public static void RegisterCleanup(ICleanup cleanup) {
		cleanups.Add(cleanup);
	}

	public static void DeregisterCleanup(ICleanup cleanup) {
		cleanups.Remove(cleanup);
	}

	// Cleans up the day's objects, then loads mapToLoad when set; otherwise starts the next day and saves it.
	public static void DayEnd() {
		foreach (ICleanup cleanup in new List<ICleanup>(cleanups)) {
			if (mapToLoad != null) {
				cleanup.CleanupForLoad();
			} else {
				cleanup.Cleanup();
			}
		}
		if (mapToLoad != null) {
			string map = mapToLoad;
			mapToLoad = null;
			SaveLoad.LoadGraveyard(map);
			return;
		}
		// The save holds the new day's start, so loading it does not end the day again.
		instance.day++;
		instance.timeOfDay = instance.dayStart;
		SaveLoad.SaveGraveyard(Profile.currentGraveyard + ".xml");
	}

	public static void ForcedDayEnd() {
		DayEnd();
	}

	public static void SaveToXml(XmlWriter writer) {
		writer.WriteStartElement("time");
		writer.WriteStartAttribute("day");
		writer.WriteValue(instance.day);
		writer.WriteEndAttribute();
		writer.WriteStartAttribute("timeOfDay");
		writer.WriteValue(instance.timeOfDay);
		writer.WriteEndAttribute();
		writer.WriteEndElement();
	}

	// Expects the reader on the time element and leaves it past it.
	public static void LoadFromXml(XmlReader reader) {
		instance.day = XmlConvert.ToInt32(reader.GetAttribute("day"));
		instance.timeOfDay = XmlConvert.ToSingle(reader.GetAttribute("timeOfDay"));
		reader.ReadStartElement("time");
	}
}
