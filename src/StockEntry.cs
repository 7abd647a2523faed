/// <summary>
/// Two counts for one stock entry: owned and available.
/// </summary>
public class StockEntry {
	public int owned;
	public int available;
}
