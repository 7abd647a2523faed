/// <summary>
/// A serializable pair of bounds, lowerPrice and upperPrice, with nothing checking their order.
/// </summary>
[System.Serializable]
public class JobTypeDef {
	public int lowerPrice;
	public int upperPrice;
}
