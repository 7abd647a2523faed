// In the order of StockStrings' name arrays, which it indexes.
public enum StockCategory {
	Tool,
	Headstone,
	Structure,
	Flower,
	Other,
	None
}
