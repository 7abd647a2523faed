using UnityEngine;
using System.Xml;

public class JobManager : MonoBehaviour {
	public static JobManager instance;

	public JobTypeDef[] jobTypeDef;
	public ReportSubject noGraveReport, tooCheapReport, notReachableReport, spaceReport, pathReport,
		unconnectedPathReport, normalReport, zombiesReport, perfectGraveReport;
	public Texture redX, checkMark;

	void Awake() {
		if (!instance) {
			instance = this;
		}
	}

	public static void AddJob(Job job) {
	}

	public static void FinishJob(Job job) {
	}

	public static BossJob CurrentBossJob() {
		return null;
	}

	public static Job CurrentEarlyJob() {
		return null;
	}

	public static void NotifyDoneEarlyJob() {
	}

	public static void NotifyBossComplete() {
	}

	public static void IncrementPopulation() {
	}

	public static int GetLevel() {
		return 0;
	}

	public static void SaveToXml(XmlWriter writer) {
	}

	public static void LoadFromXml(XmlReader reader) {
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
