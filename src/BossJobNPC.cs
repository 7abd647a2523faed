/*
 * Shows the special boss job offer as a dialog when the boss car's NPC is opened. Start takes the
 * current boss job from JobManager and leaves at once if there is none. OnGUI draws the title, the
 * introduction, the description with the days left and the structure name, and the job icon.
 * Accepting sends the car on, frees the boss road, removes the NPC and pans the camera to the boss
 * grave.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Job NPC")]
public class BossJobNPC:CarNPC 
{

	public float secondsToHoverViewOnBossGrave;
	public Texture prizesGraphic;
	public Vector2 prizesGraphicOffset;
	/// <summary>
	/// Cached in Start; OnGUI reads it on every frame while the dialog is open.
	/// </summary>
	private BossJob bossJob;
	/// <summary>
	/// {0} receives the days left and {1} the translated structure name.
	/// </summary>
	public string bossJobDescription = "We will be burying them sometime in the next {0} days. If you can have the {1} ready by then, we will pay handsomely.";
	public string bossJobTitle = "Special Job";
	public string bossJobRefuse = "Maybe Later";
	public string bossJobAccept = "Accept";

	public void Start()
	{
		bossJob = JobManager.CurrentBossJob();
		if(bossJob == null) {
			Debug.LogError ("Error, bossJob NPC spawned when no bossJob available.");
			Leave();
		}
	}

	/// <summary>
	/// Unlike the base Leave, this does not clear JobScheduler.roadInUse.
	/// </summary>
	public override void Leave()
	{
		Destroy(gameObject);
		CloseDialog();
		Alerts.Disable(drivewayIcon);
	}

	public void OnGUI()
	{
		if(!showDialog) {
			return;
		}

		GUI.skin = GraveyardGUI.skin;
		GUI.contentColor = Color.black;
		GUI.depth = -11;
		// The 600-pixel box starts 250 pixels left of and above the screen centre, so it sits 50
		// pixels right of and below true centre.
		Rect windowRect = new Rect(Screen.width/2 - 250, Screen.height/2 - 250, 600, 600);
		GUILayout.BeginArea(windowRect, "", "JobBox_Special");
		GUILayout.Label(Localization.Translate(bossJobTitle), "Header");
		GUILayout.Label(Localization.Translate(bossJob.introductionText), GUILayout.ExpandWidth(true));
		// In French the structure name argument is omitted, so that translation must not use
		// {1}.
		if(Localization.Language == Languages.French) {
			GUILayout.Label(string.Format(Localization.Translate(bossJobDescription), bossJob.daysLeft), GUILayout.ExpandWidth(true));
		}
		else {
			GUILayout.Label(string.Format(Localization.Translate(bossJobDescription), bossJob.daysLeft, Localization.Translate(bossJob.structure.name)), GUILayout.ExpandWidth(true));
		}
		GraveyardGUI.HorizontalRule();
		GUI.contentColor = Color.white;
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(bossJob.icon);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUI.contentColor = Color.black;
		GraveyardGUI.HorizontalRule();
		GUI.contentColor = Color.white;
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(Localization.Translate(bossJobRefuse))) {
			CloseDialog();
		}
		if(GUILayout.Button(Localization.Translate(bossJobAccept))) {
			bossJob.Accept();
			car.Continue();
			CloseDialog();
			JobScheduler.bossRoadInUse = false;
			Leave();
			PlayerCameraControl.BossGraveCameraPan(bossJob.structure.viewingLocation, secondsToHoverViewOnBossGrave, prizesGraphic, prizesGraphicOffset);
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
}
