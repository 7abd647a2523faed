using UnityEngine;
using System.Collections.Generic;

// A boss funeral at its job's structure: Funeral's mourners stand round the structure, then the boss is buried.
public class BossFuneral : Funeral {
	public BossJob bossJob;

	public static Funeral DoFuneral(CarController car, BossJob job) {
		BossFuneral funeral = (BossFuneral)Instantiate(JobManager.instance.bossFuneral);
		funeral.car = car;
		funeral.bossJob = job;
		return funeral;
	}

	// The squares two round the structure's own.
	protected override List<Square> MournerSquares() {
		IntVector2 at = Grid.WorldToGridPosition(bossJob.structure.transform.position);
		return ValidSquares(new Rect(at.x - 2, at.y - 2, 5, 5), car.spawnLocation);
	}

	// A funeral sent again after the burial (by a load or the day's end) does not bury twice.
	protected override void Bury() {
		if (bossJob.state == BossState.Unlocked) {
			bossJob.Burial();
		}
	}
}
