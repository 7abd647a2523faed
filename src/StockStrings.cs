/*
 * Maps stock categories to display names through the first StockStrings instance's arrays, indexed
 * by each category's integer value.
 */
using UnityEngine;

[System.Serializable]
public class CategoryInfo {
	public StockCategory category;
	public Texture image;
}

[AddComponentMenu("Scripts/StockStrings")]
public class StockStrings : MonoBehaviour {
	
	static StockStrings i;
	
	public string[] stockStrings = {"Tool", "Headstone", "Structure", "Flower", "Other", "None"};
	public string[] stockStringsPlural = {"Tools", "Headstones", "Structures", "Flowers", "Others", "None"};
	
	public static string StockName(StockCategory category) {
		// Needs an Awake to have run first. With the default arrays, a category whose value is 1
		// gives "Headstone".
		return i.stockStrings[(int)category];
	}
	
	public static string StockNamePlural(StockCategory category) {
		return i.stockStringsPlural[(int)category];
	}
	
	protected void Awake() {
		if (!i) {
			i = this;
		}
	}
}
