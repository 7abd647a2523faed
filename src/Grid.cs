using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

// The graveyard's squares, laid out on x and z one unit apart: square (x,y) is centred at world (x, 0, y).
// Awake builds the statics from the inspector fields; the game uses only the statics.
[AddComponentMenu("Grid/Grid")]
public class Grid : MonoBehaviour {
	public int width = 20;
	public int height = 20;
	// Every type a save may name; blocking, normal and noItem are known too.
	public SquareItemType[] itemTypes;
	public SquareItemType blocking;
	public SquareItemType normal;
	public SquareItemType noItem;

	public static Square[,] squares;
	public static SquareItemType blockingType;
	public static SquareItemType normalType;
	public static SquareItemType noItemType;
	static List<SquareItemType> types;

	void Awake() {
		blockingType = blocking;
		normalType = normal;
		noItemType = noItem;
		types = new List<SquareItemType>(itemTypes ?? new SquareItemType[0]);
		foreach (SquareItemType type in new SquareItemType[] { blocking, normal, noItem }) {
			if (type && !types.Contains(type)) {
				types.Add(type);
			}
		}
		squares = new Square[width, height];
		for (int x = 0; x < width; x++) {
			for (int y = 0; y < height; y++) {
				GameObject go = new GameObject("Square " + x + "," + y);
				go.transform.parent = transform;
				go.transform.position = new Vector3(x, 0, y);
				Square square = (Square)go.AddComponent(typeof(Square));
				square.location = new IntVector2(x, y);
				square.type = noItemType;
				squares[x, y] = square;
			}
		}
	}

	public static Square GetSquare(IntVector2 location) {
		if (squares == null || location.x < 0 || location.y < 0 ||
			location.x >= squares.GetLength(0) || location.y >= squares.GetLength(1)) {
			return null;
		}
		return squares[location.x, location.y];
	}

	// Rounds to the nearest square; halves round up.
	public static IntVector2 WorldToGridPosition(Vector3 position) {
		return new IntVector2(Mathf.FloorToInt(position.x + 0.5f), Mathf.FloorToInt(position.z + 0.5f));
	}

	public static Square WorldToGridSquare(Vector3 position) {
		return GetSquare(WorldToGridPosition(position));
	}

	public static Square GetRandomSquare() {
		return squares[UnityEngine.Random.Range(0, squares.GetLength(0)), UnityEngine.Random.Range(0, squares.GetLength(1))];
	}

	// The squares of a selection in one array, column by column; null entries stay.
	public static Square[] FlattenSquareArray(Square[,] selection) {
		if (selection == null) {
			return null;
		}
		Square[] flat = new Square[selection.Length];
		int i = 0;
		foreach (Square square in selection) {
			flat[i++] = square;
		}
		return flat;
	}

	// The four neighbours of a square (right, left, up, down); null where outside the grid.
	public static Square[] Neighbours(Square square) {
		IntVector2 l = square.location;
		return new Square[] {
			GetSquare(new IntVector2(l.x + 1, l.y)), GetSquare(new IntVector2(l.x - 1, l.y)),
			GetSquare(new IntVector2(l.x, l.y + 1)), GetSquare(new IntVector2(l.x, l.y - 1))
		};
	}

	// Breadth-first over passable squares from start; returns the nearest square for which isGoal holds
	// (passable or not), or null. cameFrom maps each reached square to the one before it.
	static Square Search(Square start, Predicate<Square> isGoal, Dictionary<Square, Square> cameFrom) {
		Queue<Square> open = new Queue<Square>();
		open.Enqueue(start);
		cameFrom[start] = null;
		while (open.Count > 0) {
			Square current = open.Dequeue();
			foreach (Square next in Neighbours(current)) {
				if (!next || cameFrom.ContainsKey(next)) {
					continue;
				}
				if (isGoal(next)) {
					cameFrom[next] = current;
					return next;
				}
				if (next.Passable) {
					cameFrom[next] = current;
					open.Enqueue(next);
				}
			}
		}
		return null;
	}

	// The squares to walk from one square to another over passable squares, without from and with to.
	// Empty when there is no path, when to is not passable, or when from is to.
	public static LinkedList<Square> GetPath(Square from, Square to) {
		LinkedList<Square> path = new LinkedList<Square>();
		if (!from || !to || from == to || !to.Passable) {
			return path;
		}
		Dictionary<Square, Square> cameFrom = new Dictionary<Square, Square>();
		for (Square s = Search(from, square => square == to, cameFrom); s && s != from; s = cameFrom[s]) {
			path.AddFirst(s);
		}
		return path;
	}

	// The location of the nearest square holding the named item that can be reached from the given
	// location; that location itself when there is none.
	public static IntVector2 FindClosestAccessible(string itemName, IntVector2 from) {
		Square start = GetSquare(from);
		if (!start) {
			return from;
		}
		Square found = Search(start, square => square.type && square.type.FullName == itemName, new Dictionary<Square, Square>());
		return found ? found.location : from;
	}

	public static SquareItemType GetSquareItemTypeFromName(string name) {
		foreach (SquareItemType type in types) {
			if (type.FullName == name) {
				return type;
			}
		}
		return null;
	}

	// Sets the square's type; a type with a prefab gets an instance of it placed on the square as its item.
	public static SquareItem PlaceItem(IntVector2 location, SquareItemType type) {
		Square square = GetSquare(location);
		if (!square) {
			return null;
		}
		square.type = type;
		if (!type || !type.prefab) {
			return null;
		}
		GameObject go = (GameObject)Instantiate(type.prefab, square.transform.position, Quaternion.identity);
		SquareItem item = (SquareItem)go.GetComponent(typeof(SquareItem));
		if (!item) {
			item = (SquareItem)go.AddComponent(typeof(SquareItem));
		}
		item.type = type;
		square.item = item;
		return item;
	}

	public static void ReplaceSquare(IntVector2 location, SquareItemType type) {
		Square square = GetSquare(location);
		if (!square) {
			return;
		}
		if (square.item) {
			Destroy(square.item.gameObject);
		}
		square.item = null;
		square.type = noItemType;
		PlaceItem(location, type);
	}

	// Only squares that are not empty are written; loading empties every square first.
	public static void SaveToXml(XmlWriter writer) {
		writer.WriteStartElement("squares");
		foreach (Square square in squares) {
			if ((!square.type || square.type == noItemType) && square.tileType == TileType.None) {
				continue;
			}
			writer.WriteStartElement("square");
			if (square.type && square.type != noItemType) {
				writer.WriteAttributeString("item", square.type.FullName);
			}
			writer.WriteAttributeString("tileType", square.tileType.ToString());
			SaveLoad.SaveLocation(square.location, writer);
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	// Expects the reader on the squares element and leaves it past its end.
	public static void LoadFromXml(XmlReader reader) {
		foreach (Square square in squares) {
			if (square.item || square.type != noItemType) {
				ReplaceSquare(square.location, noItemType);
			}
			square.tileType = TileType.None;
		}
		bool empty = reader.IsEmptyElement;
		reader.ReadStartElement("squares");
		if (empty) {
			return;
		}
		while (reader.LocalName == "square") {
			string item = reader.GetAttribute("item");
			SquareItemType type = item == null ? null : GetSquareItemTypeFromName(item);
			TileType tileType = (TileType)Enum.Parse(typeof(TileType), reader.GetAttribute("tileType"));
			reader.ReadStartElement("square");
			IntVector2 location = SaveLoad.LoadLocation(reader);
			reader.ReadEndElement();
			Square square = GetSquare(location);
			if (square) {
				ReplaceSquare(location, type ? type : noItemType);
				square.tileType = tileType;
			}
		}
		reader.ReadEndElement();
	}
}
