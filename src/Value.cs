using UnityEngine;

/// <summary>
/// What a family pays for the things around its grave.
/// </summary>
public static class Value {
	/// <summary>
	/// The sum of the report's lines but the tip: a report made as if the grave were reachable and dear
	/// enough, so those checks, which need this score, do not cut it short.
	/// </summary>
	public static int ScoreGrave(Grave grave, Job job) {
		Job probe = new Job();
		probe.grave = grave;
		probe.type = job.type;
		probe.likes = job.likes;
		probe.dislikes = job.dislikes;
		probe.sawZombie = job.sawZombie;
		probe.valuableEnough = probe.reachable = true;
		probe.CreateReport();
		int score = 0;
		foreach (ReportEntry entry in probe.report) {
			if (entry.subject != JobManager.instance.perfectGraveReport) {
				score += entry.total;
			}
		}
		return score;
	}

	// The space bonus for a grave with no other grave beside it: a tenth of the job's lower price.
	public static int ScoreGraveNearby(bool overlap, Job job) {
		return overlap ? 0 : job.GetTypeDef().lowerPrice / 10;
	}

	/// <summary>
	/// Liked and magic items pay double their value, disliked ones cost their value, and the rest pay
	/// their value with the difficulty's markup.
	/// </summary>
	public static int ScoreItem(SquareItemType type, Job job) {
		if (type.magic || System.Array.IndexOf(job.likes, type) >= 0) {
			return type.value * 2;
		}
		if (System.Array.IndexOf(job.dislikes, type) >= 0) {
			return -type.value;
		}
		return Mathf.RoundToInt(type.value * (1 + Difficulty.Get().markupMultiplier));
	}

	// A connected path pays a tenth of the job's lower price per grade: 1 dirt, 2 cobble.
	public static int ScorePathNearby(int path, Job job) {
		return path * job.GetTypeDef().lowerPrice / 10;
	}
}
