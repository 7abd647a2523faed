/*
 * Publishes the single player object through statics so other code can reach it without a
 * reference. Awake must run before any static method, since SetTractor works through instance.
 * Switching between person and tractor shows one model and hides the other. SaveToXml writes the
 * position, lithode count and tractor flag as attributes and nests the tools' own save inside the
 * player element. LoadFromXml reads them back in the same shape.
 */
using UnityEngine;
using System.Xml;

// The player object's statics, set in Awake from this object and the inspector fields.
[AddComponentMenu("Player/Player")]
public class Player : MonoBehaviour {
	/// <summary>
	/// These statics hide the inherited instance properties. Inside the class, base.transform and
	/// base.gameObject reach the real ones.
	/// </summary>
	public static new Transform transform;
	public static new GameObject gameObject;
	public static MoveController moveController;
	public static Tools tools;
	public static AudioSource audioSource;
	public static Component lithodeCollector;
	public static int lithodes;
	public static object holding;
	public static bool cheatsEnabled;

	/// <summary>
	/// The last Player to wake. Calling SetTractor before any Awake fails on this null.
	/// </summary>
	static Player instance;
	static bool tractor;

	public Tools playerTools;
	// Where collected lithodes fly to; the player itself when unset.
	public Transform collector;
	public GameObject personModel;
	public GameObject tractorModel;
	public bool cheats;

	void Awake() {
		instance = this;
		transform = base.transform;
		gameObject = base.gameObject;
		moveController = (MoveController)GetComponent(typeof(MoveController));
		audioSource = (AudioSource)GetComponent(typeof(AudioSource));
		tools = playerTools;
		lithodeCollector = collector ? collector : base.transform;
		// Every Awake starts the count at 0 with nothing held, even when a load follows.
		lithodes = 0;
		holding = null;
		cheatsEnabled = cheats;
		SetTractor(false);
	}

	public static void AddLithode(int amount, bool flash) {
		lithodes += amount;
		if (flash) {
			Tools.FlashLithode();
		}
	}

	public static bool IsPerson() {
		return !tractor;
	}

	public static bool IsTractor() {
		return tractor;
	}

	public static void SwitchToPerson() {
		SetTractor(false);
	}

	public static void SwitchToTractor() {
		SetTractor(true);
	}

	static void SetTractor(bool on) {
		tractor = on;
		// Each model is null-checked, so a player without one just skips it.
		if (instance.personModel) {
			instance.personModel.SetActiveRecursively(!on);
		}
		if (instance.tractorModel) {
			instance.tractorModel.SetActiveRecursively(on);
		}
	}

	public static void SaveToXml(XmlWriter writer) {
		writer.WriteStartElement("player");
		// XmlConvert writes culture-independent text, so 1.5 stays "1.5" and the flag becomes
		// "true" or "false" whatever the locale.
		writer.WriteAttributeString("x", XmlConvert.ToString(transform.position.x));
		writer.WriteAttributeString("y", XmlConvert.ToString(transform.position.y));
		writer.WriteAttributeString("z", XmlConvert.ToString(transform.position.z));
		writer.WriteAttributeString("lithodes", XmlConvert.ToString(lithodes));
		writer.WriteAttributeString("tractor", XmlConvert.ToString(tractor));
		// The tools' tractor upgrades go with the player: nothing else saves them.
		if (tools) {
			tools.SaveToXml(writer);
		}
		writer.WriteEndElement();
	}

	// Expects the reader on the player element and leaves it past it.
	public static void LoadFromXml(XmlReader reader) {
		transform.position = new Vector3(XmlConvert.ToSingle(reader.GetAttribute("x")),
			XmlConvert.ToSingle(reader.GetAttribute("y")), XmlConvert.ToSingle(reader.GetAttribute("z")));
		lithodes = XmlConvert.ToInt32(reader.GetAttribute("lithodes"));
		SetTractor(XmlConvert.ToBoolean(reader.GetAttribute("tractor")));
		// IsEmptyElement must be read before ReadStartElement moves the reader. An empty player
		// element has no tools inside and no end tag to read.
		bool empty = reader.IsEmptyElement;
		reader.ReadStartElement("player");
		if (!empty) {
			// Tools are read whenever the element has content, so tools must be set by then.
			// SaveToXml writes content only when it is set.
			tools.LoadFromXml(reader);
			reader.ReadEndElement();
		}
	}
}
