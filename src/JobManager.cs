using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The graveyard's business: the job types and report subjects, the accepted jobs, the boss jobs, money,
/// reputation and population. The day's end counts the accepted jobs' days down.
/// </summary>
public class JobManager : MonoBehaviour, ICleanup {
	public static JobManager instance;

	public JobTypeDef[] jobTypeDef;
	public ReportSubject noGraveReport, tooCheapReport, notReachableReport, spaceReport, pathReport,
		unconnectedPathReport, normalReport, zombiesReport, perfectGraveReport;
	public Texture redX, checkMark;
	public Funeral funeral;
	public BossJob[] bossJobs = new BossJob[0];
	public BossFuneral bossFuneral;
	// The first visitors' job types, in order (the tutorial's decline lesson wants a rich one first).
	public int[] earlyJobTypes = { 2 };
	// The level rises by one every populationPerLevel burials.
	public int populationPerLevel = 5;

	public int money = 500;
	public float reputation = 0.5f;
	public int population;
	public List<Job> jobs = new List<Job>();
	int earlyJobIndex;
	Job earlyJob;

	void Awake() {
		instance = this;
		Grave.graves.Clear();
	}

	void Start() {
		TimeManager.RegisterCleanup(this);
	}

	// The accepted boss job unlocks as soon as the player holds its lithodes.
	void Update() {
		BossJob boss = CurrentBossJob();
		if (boss != null && boss.CanUnlock()) {
			boss.Unlock();
		}
	}

	public static void AddJob(Job job) {
		instance.jobs.Add(job);
		if (job == instance.earlyJob) {
			NotifyDoneEarlyJob();
		}
	}

	/// <summary>
	/// Pays a funeral the family was content with (the capped score and the tip); reputation rises by
	/// 0.05 for it and falls by 0.1 for one they would not pay for.
	/// </summary>
	public static void FinishJob(Job job) {
		bool paid = job.valuableEnough && job.reachable && job.grave != null;
		if (paid) {
			instance.money += job.ClampFuneralScore() + job.tip;
		}
		instance.reputation = Mathf.Clamp01(instance.reputation + (paid ? 0.05f : -0.1f));
		job.Finish();
		instance.jobs.Remove(job);
	}

	public static BossJob CurrentBossJob() {
		foreach (BossJob job in instance.bossJobs) {
			if (job.state != BossState.Complete && job.state != BossState.Failed) {
				return job;
			}
		}
		return null;
	}

	public static Job CurrentEarlyJob() {
		if (instance.earlyJob == null && instance.earlyJobIndex < instance.earlyJobTypes.Length) {
			instance.earlyJob = JobScheduler.NewJob(instance.earlyJobTypes[instance.earlyJobIndex]);
		}
		return instance.earlyJob;
	}

	public static void NotifyDoneEarlyJob() {
		instance.earlyJobIndex++;
		instance.earlyJob = null;
	}

	// The next boss job is offered; its visitor comes once the level allows (JobScheduler).
	public static void NotifyBossComplete() {
		BossJob next = CurrentBossJob();
		if (next != null) {
			next.MakeAvailable();
		}
	}

	public static void IncrementPopulation() {
		int level = GetLevel();
		instance.population++;
		if (GetLevel() > level) {
			LevelUpdater.UpdateAllWithEffects(GetLevel());
		}
	}

	public static int GetLevel() {
		return instance.population / instance.populationPerLevel;
	}

	// An accepted job still without a grave when its days run out gets its funeral all the same; an accepted
	// boss job whose structure is not ready by then fails.
	public void Cleanup() {
		foreach (Job job in jobs) {
			if (job.state == JobState.Accepted && --job.daysLeft <= 0) {
				FuneralScheduler.ScheduleFuneral(job);
			}
		}
		BossJob boss = CurrentBossJob();
		if (boss != null && boss.state == BossState.Accepted && --boss.daysLeft <= 0) {
			boss.Fail();
		}
	}

	public void CleanupForLoad() {
	}

	public static void SaveToXml(XmlWriter writer) {
		writer.WriteStartElement("jobs");
		writer.WriteAttributeString("money", XmlConvert.ToString(instance.money));
		writer.WriteAttributeString("reputation", XmlConvert.ToString(instance.reputation));
		writer.WriteAttributeString("population", XmlConvert.ToString(instance.population));
		foreach (Job job in instance.jobs) {
			job.SaveToXml(writer);
		}
		foreach (BossJob boss in instance.bossJobs) {
			writer.WriteStartElement("boss");
			writer.WriteAttributeString("state", boss.state.ToString());
			writer.WriteAttributeString("daysLeft", XmlConvert.ToString(boss.daysLeft));
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// Expects the reader on the jobs element and leaves it past its end.
	/// </summary>
	public static void LoadFromXml(XmlReader reader) {
		instance.money = XmlConvert.ToInt32(reader.GetAttribute("money"));
		instance.reputation = XmlConvert.ToSingle(reader.GetAttribute("reputation"));
		instance.population = XmlConvert.ToInt32(reader.GetAttribute("population"));
		instance.jobs.Clear();
		bool empty = reader.IsEmptyElement;
		reader.ReadStartElement("jobs");
		if (empty) {
			return;
		}
		while (reader.LocalName == "job") {
			Job job = new Job();
			job.LoadFromXml(reader);
			instance.jobs.Add(job);
			reader.Read();
		}
		for (int i = 0; reader.LocalName == "boss"; i++) {
			instance.bossJobs[i].daysLeft = XmlConvert.ToInt32(reader.GetAttribute("daysLeft"));
			instance.bossJobs[i].LoadState((BossState)System.Enum.Parse(typeof(BossState), reader.GetAttribute("state")));
			reader.ReadStartElement("boss");
		}
		reader.ReadEndElement();
	}
}

// A report line's subject set in the inspector, which cannot hold a bare INamed.
[System.Serializable]
public class ReportSubject : INamed {
	public Texture2D icon;
	public string fullName;
	public string description;

	public Texture2D Icon {
		get { return icon; }
	}

	public string FullName {
		get { return fullName; }
	}

	public string Description {
		get { return description; }
	}
}
