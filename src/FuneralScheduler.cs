using System.Collections.Generic;

/// <summary>
/// The funerals waiting for their car, sent one road at a time through SendNext.
/// </summary>
public static class FuneralScheduler {
	public static List<Job> scheduled = new List<Job>();
	public static bool bossFuneralScheduled;
	// The car holding a funeral on each road; the road is free again at NotifyDone or once that car is gone.
	static Dictionary<CarPath, CarController> cars = new Dictionary<CarPath, CarController>();

	public static void ScheduleFuneral(Job job) {
		// An offer not yet accepted has no funeral (its visitor's car is cleaned up at the day's end).
		if (job.state != JobState.New && !scheduled.Contains(job)) {
			scheduled.Add(job);
		}
	}

	public static void ScheduleBossFuneral() {
		bossFuneralScheduled = true;
	}

	public static void ClearSchedule() {
		scheduled.Clear();
		bossFuneralScheduled = false;
		cars.Clear();
	}

	public static void NotifyDone(CarPath path) {
		cars.Remove(path);
	}

	/// <summary>
	/// Sends the boss funeral along the road when the road holds no funeral: the current boss job's car, with
	/// bossFuneral set, whose NPC gets out at npcLocation after the funeral.
	/// </summary>
	public static void SendBoss(CarPath road, SquareItemType npc, IntVector2 npcLocation) {
		CarController car;
		if (!bossFuneralScheduled || (cars.TryGetValue(road, out car) && car)) {
			return;
		}
		bossFuneralScheduled = false;
		car = Car.SpawnCar(JobManager.CurrentBossJob().carType, road, npc, npcLocation);
		car.bossFuneral = true;
		cars[road] = car;
	}

	/// <summary>
	/// Sends the first scheduled funeral's car along the road when the road holds no funeral; its
	/// FuneralNPC gets out at npcLocation.
	/// </summary>
	public static void SendNext(CarPath road, SquareItemType npc, IntVector2 npcLocation) {
		CarController car;
		if (scheduled.Count == 0 || (cars.TryGetValue(road, out car) && car)) {
			return;
		}
		Job job = scheduled[0];
		scheduled.RemoveAt(0);
		car = Car.SpawnCar(Car.RandomCar(job.type), road, npc, npcLocation);
		car.job = job;
		cars[road] = car;
	}
}
