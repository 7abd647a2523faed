/*
 * Opening this NPC's dialog ends a boss funeral at once: it completes the current boss job, sends
 * the car on, removes the funeral object and grants prizes.
 */
using UnityEngine;

[AddComponentMenu("Scripts/DeliveryNPC")]
public class BossFuneralNPC:CarNPC
{
	public override void Leave()
	{
		Destroy(gameObject);
		CloseDialog();
		Alerts.Disable(drivewayIcon);
	}
	public override void OpenDialog()
	{
		if(JobManager.CurrentBossJob() != null) {
			JobManager.CurrentBossJob().Complete();
		}
		if(car) {
			car.Continue();
		}
		if(car && car.funeral != null) {
			Destroy(car.funeral.gameObject);
		}
		Leave();
		if(car) {
			FuneralScheduler.NotifyDone(car.carPath);
		}
		//bonus give out
		ProgressRewardManager.RevealNextPrizes(2);
		ProgressRewardManager.AllowOnePrize();
	}

	public override void CloseDialog()
	{
	}
}
