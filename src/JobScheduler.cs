using UnityEngine;

/// <summary>
/// Sends the visitors nothing else sends: a job visitor whenever the road is free, the funerals
/// FuneralScheduler holds, the delivery van once a day and the end-game visitor once the goal is reached.
/// roads, npcs and spots are indexed by DrivewayIcon: each kind of visitor has its own road, NPC and spot.
/// </summary>
public class JobScheduler : MonoBehaviour, ICleanup {
	public static JobScheduler instance;
	public static bool roadInUse;
	public static bool bossRoadInUse;

	public CarPath[] roads;
	public SquareItemType[] npcs;
	public IntVector2[] spots;
	public CarController deliveryVan, endGameCar;
	// The boss funeral's NPC; the boss road, spot and visitor are slot Boss of roads, spots and npcs.
	public SquareItemType bossFuneralNPC;
	public string[] names;
	// The item types a family may like or dislike.
	public SquareItemType[] likeableItems;
	public int daysToBury = 3;
	// Seconds from one job visitor leaving to the next coming.
	public float visitorInterval = 10;
	// The delivery van comes once a day at this time of day (seconds).
	public float deliveryTime = 7 * 60 * 60;
	float nextVisitor;
	bool vanSent, endGameSent;

	void Awake() {
		instance = this;
		roadInUse = bossRoadInUse = false;
		FuneralScheduler.ClearSchedule();
	}

	void Start() {
		TimeManager.RegisterCleanup(this);
	}

	void Update() {
		if (TimeManager.Paused) {
			return;
		}
		FuneralScheduler.SendNext(roads[(int)DrivewayIcon.Funeral], npcs[(int)DrivewayIcon.Funeral], spots[(int)DrivewayIcon.Funeral]);
		FuneralScheduler.SendBoss(roads[(int)DrivewayIcon.Boss], bossFuneralNPC, spots[(int)DrivewayIcon.Boss]);
		BossJob boss = JobManager.CurrentBossJob();
		// The visitor of the i-th boss job comes from level i + 1 on: the graveyard grows between commissions.
		if (!bossRoadInUse && boss != null && boss.state == BossState.Available && JobManager.GetLevel() > System.Array.IndexOf(JobManager.instance.bossJobs, boss)) {
			bossRoadInUse = true;
			Send(DrivewayIcon.Boss, boss.carType);
		}
		if (!vanSent && TimeManager.TimeOfDay >= deliveryTime) {
			vanSent = true;
			Send(DrivewayIcon.Delivery, deliveryVan);
		}
		if (!endGameSent && !EndgameManager.instance.ended && JobManager.instance.population >= EndgameManager.instance.goalPopulation) {
			endGameSent = true;
			Send(DrivewayIcon.EndGame, endGameCar);
		}
		if (roadInUse) {
			nextVisitor = Time.time + visitorInterval;
		}
		else if (Time.time >= nextVisitor) {
			roadInUse = true;
			Job job = JobManager.CurrentEarlyJob() ?? NewJob(Randomx.Index(JobManager.instance.jobTypeDef));
			Send(DrivewayIcon.Job, Car.RandomCar(job.type)).job = job;
		}
	}

	CarController Send(DrivewayIcon kind, CarController car) {
		return Car.SpawnCar(car, roads[(int)kind], npcs[(int)kind], spots[(int)kind]);
	}

	/// <summary>
	/// A new offer of the given type from a family named from names, liking one of likeableItems and
	/// disliking another (neither when there are fewer than two).
	/// </summary>
	public static Job NewJob(int type) {
		Job job = new Job();
		job.type = type;
		job.name = instance.names[Randomx.Index(instance.names)];
		job.daysLeft = instance.daysToBury;
		SquareItemType[] items = instance.likeableItems;
		job.likes = new SquareItemType[0];
		job.dislikes = new SquareItemType[0];
		if (items.Length > 1) {
			int like = Randomx.Index(items);
			job.likes = new SquareItemType[] { items[like] };
			job.dislikes = new SquareItemType[] { items[(like + 1 + Randomx.Index(items.Length - 1)) % items.Length] };
		}
		return job;
	}

	// Every car is gone at the day's end: the roads are free, and the van and the end-game visitor may come again.
	public void Cleanup() {
		roadInUse = bossRoadInUse = false;
		vanSent = endGameSent = false;
	}

	public void CleanupForLoad() {
		Cleanup();
	}
}
