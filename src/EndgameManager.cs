using UnityEngine;
using System.Xml;

/// <summary>
/// The game's goal and its end: once the population reaches goalPopulation the end-game visitor comes, and
/// ending the game records the score, puts on a fireworks show and shows the end menu.
/// </summary>
public class EndgameManager : MonoBehaviour {
	public static EndgameManager instance;

	public int goalPopulation = 25;
	public int fireworks = 10;
	public EndGameMenu endGameMenu;
	public bool ended;

	void Awake() {
		instance = this;
	}

	// Time stands still under the end menu.
	public void EndTheGame() {
		ended = true;
		Leaderboards2.RecordScore(Profile.CurrentProfile, Profile.currentGraveyard, TimeManager.instance.day, JobManager.instance.money, Difficulty.current);
		Fireworks.CreateShow(fireworks);
		// Saved before the end menu shows, so returning to the graveyard reopens it past its end.
		SaveLoad.SaveGraveyard(Profile.currentGraveyard + ".xml");
		Instantiate(endGameMenu);
		TimeManager.Pause();
	}

	public static void SaveToXml(XmlWriter writer) {
		writer.WriteStartElement("endgame");
		writer.WriteAttributeString("ended", XmlConvert.ToString(instance.ended));
		writer.WriteEndElement();
	}

	// Expects the reader on the endgame element and leaves it past it.
	public static void LoadFromXml(XmlReader reader) {
		instance.ended = XmlConvert.ToBoolean(reader.GetAttribute("ended"));
		reader.ReadStartElement("endgame");
	}
}
