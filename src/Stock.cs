using System.Collections.Generic;
using System.Xml;

public static class Stock {
	public static Table stock = new Table();

	/// <summary>
	/// A stock lookup whose indexer gives null for an item it does not hold.
	/// </summary>
	public class Table : Dictionary<IStockable, StockEntry> {
		public new StockEntry this[IStockable item] {
			get {
				StockEntry entry;
				TryGetValue(item, out entry);
				return entry;
			}
			set { base[item] = value; }
		}
	}

	public static void SaveToXml(XmlWriter writer) {
	}

	public static void LoadFromXml(XmlReader reader) {
	}
}
