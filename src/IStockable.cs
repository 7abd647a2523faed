/*
 * Describes an item that can be stocked: its names, icon, cost, counts, category and wealth, with
 * Buy.
 */
using UnityEngine;

public interface IStockable {
	string ShortName { get; }
	string FullName { get; }
	Texture2D Icon { get; }
	int Cost { get; }
	int Owned { get; }
	int Available { get; }
	int StartAmount { get; }
	int Availability { get; }
	StockCategory Category { get; }
	int Wealth { get; }
	void Buy();
}
