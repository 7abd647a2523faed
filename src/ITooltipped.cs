/*
 * Lets an object draw its own tooltip and give its size, colour and order.
 */
using UnityEngine;

public interface ITooltipped {
	void Tooltip();
	Vector2 TooltipSize();
	Color TipColor { get; }
	int Order { get; }
}
