using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// A grave over some squares (each square's grave points back here), with its headstone and the job buried in it.
/// </summary>
public class Grave {
	public static List<Grave> graves = new List<Grave>();

	public bool finished;
	public Square[] graveSquares;
	public SquareItem headStone;
	public Job job;

	public Grave(Square[] squares) {
		graveSquares = squares;
		foreach (Square s in squares) {
			s.grave = this;
		}
		graves.Add(this);
	}

	// The grave's squares with a border of one square all round: the area a family judges.
	public static Rect GetSurroundingSelection(Grave grave) {
		IntVector2 min = grave.graveSquares[0].location, max = min;
		foreach (Square s in grave.graveSquares) {
			min = new IntVector2(Mathf.Min(min.x, s.location.x), Mathf.Min(min.y, s.location.y));
			max = new IntVector2(Mathf.Max(max.x, s.location.x), Mathf.Max(max.y, s.location.y));
		}
		return new Rect(min.x - 1, min.y - 1, max.x - min.x + 3, max.y - min.y + 3);
	}

	public void AssignFromLoad(Job job) {
		this.job = job;
	}

	public void CoverGrave() {
		finished = true;
	}

	public static void SaveAllToXml(XmlWriter writer) {
		writer.WriteStartElement("graves");
		foreach (Grave grave in graves) {
			writer.WriteStartElement("grave");
			writer.WriteAttributeString("finished", XmlConvert.ToString(grave.finished));
			foreach (Square s in grave.graveSquares) {
				SaveLoad.SaveLocation(s.location, writer);
			}
			if (grave.headStone) {
				writer.WriteStartElement("headstone");
				SaveLoad.SaveLocation(Grid.WorldToGridPosition(grave.headStone.transform.position), writer);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// Expects the reader on the graves element and leaves it past its end; the headstone is the item the
	/// grid already holds at its saved square.
	/// </summary>
	public static void LoadAllFromXml(XmlReader reader) {
		foreach (Square s in Grid.squares) {
			s.grave = null;
		}
		graves.Clear();
		bool empty = reader.IsEmptyElement;
		reader.ReadStartElement("graves");
		if (empty) {
			return;
		}
		while (reader.LocalName == "grave") {
			bool finished = XmlConvert.ToBoolean(reader.GetAttribute("finished"));
			reader.ReadStartElement("grave");
			List<Square> squares = new List<Square>();
			while (reader.LocalName == "location") {
				squares.Add(Grid.GetSquare(SaveLoad.LoadLocation(reader)));
			}
			Grave grave = new Grave(squares.ToArray());
			grave.finished = finished;
			if (reader.LocalName == "headstone") {
				reader.ReadStartElement("headstone");
				grave.headStone = Grid.GetSquare(SaveLoad.LoadLocation(reader)).item;
				reader.ReadEndElement();
			}
			reader.ReadEndElement();
		}
		reader.ReadEndElement();
	}
}
