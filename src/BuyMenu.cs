using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The delivery van's shop: a window listing what Stock holds of the tools on the player's toolbar, owned and
/// available, with a Buy button for each thing there is still some of and money enough for.
/// </summary>
public class BuyMenu : MonoBehaviour {
	public static BuyMenu instance;

	public string title = "Delivery";
	public string stockString = "Owned: {0}, available: {1}";
	public string buyString = "Buy";
	public string closeString = "Close";
	bool open;

	void Awake() {
		instance = this;
		Stock.stock = new Stock.Table();
	}

	// The player's tools are the stock: one owned of each the player starts with.
	void Start() {
		foreach (Tool tool in Player.tools.tools) {
			Stock.stock[tool] = new StockEntry { owned = tool.startsWith ? 1 : tool.StartAmount, available = tool.Availability };
		}
	}

	public void Open() {
		if (!open) {
			open = true;
			TimeManager.Pause();
			InterfaceStates.SetAndPush(InterfaceState.MENU);
		}
	}

	void OnGUI() {
		if (!open) {
			return;
		}
		GUI.skin = GraveyardGUI.skin;
		GUILayout.BeginArea(new Rect(Screen.width / 2 - 200, 100, 400, Screen.height - 200), GUI.skin.box);
		GUILayout.Label(Localization.Translate(title), "Header");
		GUILayout.Label(Localization.Cash(JobManager.instance.money));
		foreach (KeyValuePair<IStockable, StockEntry> pair in Stock.stock) {
			IStockable item = pair.Key;
			StockEntry entry = pair.Value;
			int toolIndex = System.Array.IndexOf(Player.tools.tools, item);
			if (toolIndex >= 0 && !Player.tools.enabledTools[toolIndex]) {
				continue;
			}
			GUILayout.BeginHorizontal();
			GUILayout.Label(Localization.Translate(item.FullName) + " " + Localization.Cash(item.Cost));
			GUILayout.Label(string.Format(Localization.Translate(stockString), entry.owned, entry.available));
			if (entry.available > 0 && JobManager.instance.money >= item.Cost && GUILayout.Button(Localization.Translate(buyString))) {
				JobManager.instance.money -= item.Cost;
				entry.owned++;
				entry.available--;
				item.Buy();
			}
			GUILayout.EndHorizontal();
		}
		if (GUILayout.Button(Localization.Translate(closeString))) {
			open = false;
			TimeManager.UnPause();
			InterfaceStates.Pop();
		}
		GUILayout.EndArea();
	}
}
