/*
 * Holds one shared static array of level-dependent objects and sends a level number to each, with
 * or without effects. InitializeStatics must run before either UpdateAll call, because both loop
 * over the stored array.
 */
using UnityEngine;

public abstract class LevelUpdater : MonoBehaviour {
	
	public static LevelUpdater[] levelUpdaters;
	public static void InitializeStatics(LevelUpdater[] levelUpdaters) {
		LevelUpdater.levelUpdaters = levelUpdaters;
	}
	public static void UpdateAllWithEffects(int level) {
		foreach (LevelUpdater updater in levelUpdaters) {
			updater.UpdateWithEffects(level);
		}
	}
	
	public static void UpdateAllInstant(int level) {
		foreach (LevelUpdater updater in levelUpdaters) {
			updater.UpdateInstant(level);
		}
	}
	
	public Rect unpassableArea;
	/// <summary>
	/// With true, every square in the area that isn't blocking becomes blocking; with false, every
	/// square that isn't normal becomes normal. Null entries from the selection are skipped.
	/// </summary>
	protected void SwapBlockers(bool on) {
		if (on) {
			foreach (Square square in Grid.FlattenSquareArray(GridSelection.GetSquaresFromSelection(unpassableArea))) {
				if (square) {
					if (square.type != Grid.blockingType) {
						Grid.ReplaceSquare(square.location, Grid.blockingType);
					}
				}
			}
		}
		if (!on) {
			foreach (Square square in Grid.FlattenSquareArray(GridSelection.GetSquaresFromSelection(unpassableArea))) {
				if (square) {
					if (square.type != Grid.normalType) {
						Grid.ReplaceSquare(square.location, Grid.normalType);
					}
				}
			}
		}
	}
	
	protected abstract void UpdateWithEffects(int level);
	protected abstract void UpdateInstant(int level);
}
