using UnityEngine;

// The boss part of the main scene: the mausoleum (a BossStructure on the blocked squares left of the roads), the
// baron's commission on the JobManager, the boss road with the baron's family's visitor and funeral NPC, the boss
// funeral prefab and the prizes (the walk tool's tractor, and a second path tool, off until won: a stand-in upgrade).
public static partial class MainScene {
	static partial void Boss() {
		BossStructure mausoleum = Scenes.Add<BossStructure>("Mausoleum");
		mausoleum.transform.position = new Vector3(1.5f, 0, 19);
		mausoleum.viewingLocation = new Vector3(1.5f, 20, 16);
		mausoleum.plainObject = Child("Mausoleum foundations", mausoleum.transform, mausoleum.transform.position);
		mausoleum.niceObject = Child("Finished mausoleum", mausoleum.transform, mausoleum.transform.position);
		mausoleum.niceObject.active = false;
		mausoleum.emitter = mausoleum.gameObject.AddComponent<ParticleEmitter>();

		jobManager.bossJobs = new BossJob[] { new BossJob {
			name = "Baron Grimsby",
			introductionText = "The old baron is failing, and his family wants him laid to rest in style.",
			icon = Scenes.Blank("Baron icon"),
			daysLeft = 5,
			requiredLithodes = 10,
			structure = mausoleum,
			// The family comes in it to commission the job and again for the funeral, as a job visitor's family does.
			carType = CarPrefab("Hearse"),
		} };
		jobManager.bossFuneral = Host.Prefab("Boss Funeral").AddComponent<BossFuneral>();
		jobManager.bossFuneral.funeralgoer = jobManager.funeral.funeralgoer;

		jobScheduler.roads[4] = Road("Boss road", 15);
		// The square to the hearse's right is blocked: the heir and the widow get out in front of it.
		jobScheduler.spots[4] = new IntVector2(15, 18);
		jobScheduler.npcs[4] = Visitor<BossJobNPC>("Baron's heir", DrivewayIcon.Boss, "");
		BossJobNPC heir = jobScheduler.npcs[4].prefab.GetComponent<BossJobNPC>();
		heir.secondsToHoverViewOnBossGrave = 3;
		heir.prizesGraphic = Scenes.Blank("Prizes");
		heir.prizesGraphicOffset = new Vector2(400, 300);
		jobScheduler.bossFuneralNPC = Visitor<BossFuneralNPC>("Baron's widow", DrivewayIcon.Boss, "");

		ProgressRewardManager rewards = Scenes.Add<ProgressRewardManager>("Progress Rewards");
		Path path = pathTool, paving = AddTool<Path>("Paving", false, 200);
		paving.subtools = path.subtools;
		paving.roadEntries = path.roadEntries;
		rewards.prizes = new ProgressRewardManager.Prize[] {
			new ProgressRewardManager.Prize { name = "Tractor", tool = "Walk", tractorMode = true },
			new ProgressRewardManager.Prize { name = "Paving", tool = "Paving" },
		};
	}
}
