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

	// Each entry by its item's name: <stock><item name owned available/></stock>.
	public static void SaveToXml(XmlWriter writer) {
		writer.WriteStartElement("stock");
		foreach (KeyValuePair<IStockable, StockEntry> pair in stock) {
			writer.WriteStartElement("item");
			writer.WriteAttributeString("name", pair.Key.ShortName);
			writer.WriteAttributeString("owned", XmlConvert.ToString(pair.Value.owned));
			writer.WriteAttributeString("available", XmlConvert.ToString(pair.Value.available));
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	// Expects the reader on the stock element and leaves it past its end; sets the entries the table holds
	// for the saved names (others are skipped).
	public static void LoadFromXml(XmlReader reader) {
		bool empty = reader.IsEmptyElement;
		reader.ReadStartElement("stock");
		if (empty) {
			return;
		}
		while (reader.LocalName == "item") {
			foreach (KeyValuePair<IStockable, StockEntry> pair in stock) {
				if (pair.Key.ShortName == reader.GetAttribute("name")) {
					pair.Value.owned = XmlConvert.ToInt32(reader.GetAttribute("owned"));
					pair.Value.available = XmlConvert.ToInt32(reader.GetAttribute("available"));
				}
			}
			reader.ReadStartElement("item");
		}
		reader.ReadEndElement();
	}
}
