using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A funeral at a grave: mourners gather round it, the body is buried, then the car's FuneralNPC gets out
/// to give the report. Made from JobManager's funeral prefab.
/// </summary>
public class Funeral : MonoBehaviour {
	public Funeralgoer funeralgoer;
	public int mourners = 3;
	// Seconds the mourners stand at the grave before the burial.
	public float duration = 5;
	public CarController car;
	public Job job;

	public static Funeral DoFuneral(CarController car, Job job) {
		Funeral funeral = (Funeral)Instantiate(JobManager.instance.funeral);
		funeral.car = car;
		funeral.job = job;
		return funeral;
	}

	IEnumerator Start() {
		int count = 0;
		foreach (Square s in MournerSquares()) {
			if (count++ == mourners) {
				break;
			}
			Funeralgoer goer = (Funeralgoer)Instantiate(funeralgoer, s.transform.position, Quaternion.identity);
			goer.funeral = this;
			goer.transform.parent = transform;
		}
		yield return new WaitForSeconds(duration);
		Bury();
		car.SpawnNPC();
	}

	// Where the mourners stand and who is buried: a BossFuneral has its own.
	protected virtual List<Square> MournerSquares() {
		return ValidSquares(job.grave, car.spawnLocation);
	}

	protected virtual void Bury() {
		job.Burial();
	}

	// The mourners go with the car when it is cleaned up at the day's end.
	void Update() {
		if (!car) {
			Destroy(gameObject);
		}
	}

	// A boss funeral has no job whose report a zombie could spoil.
	public void SawZombie() {
		if (job != null) {
			job.sawZombie = true;
		}
	}

	public static List<Square> ValidSquares(Grave grave, IntVector2 from) {
		return ValidSquares(Grave.GetSurroundingSelection(grave), from);
	}

	/// <summary>
	/// The passable squares of the area (not on a grave) that can be walked to from the given location.
	/// </summary>
	public static List<Square> ValidSquares(Rect area, IntVector2 from) {
		List<Square> valid = new List<Square>();
		Square start = Grid.GetSquare(from);
		foreach (Square s in Grid.FlattenSquareArray(GridSelection.GetSquaresFromSelection(area))) {
			if (s && s.Passable && !s.HasGrave && (s == start || Grid.GetPath(start, s).Count > 0)) {
				valid.Add(s);
			}
		}
		return valid;
	}
}
