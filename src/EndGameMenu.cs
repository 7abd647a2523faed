/*
 * Draws the end-of-game menu: the cursor is hidden, and nothing is drawn until `delay` seconds
 * pass. Then OnGUI shows either a bottom strip of three buttons or a centred leaderboard panel,
 * switched by the `leaderboards` flag. The leaderboard list is fetched in Awake sorted by "days"
 * and capped at `maxEntriesOnLeaderboard`. The sort buttons fetch it again. Each table column
 * loops over the same list, so rows line up by index across columns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndGameMenu : MonoBehaviour {
	public GUISkin			graveyardGUI;	
	public float			delay;
	
   	public float 			height = 100;

	public string   		leaderboardsTitle = "Local Leaderboards";
	public string 			wonString = "Won in {0} days";
	public string			sortByDaysString = "Sort By Days";
	public string			sortByCashString = "Sort By Cash";
	public string			backString = "Back";
	public string			viewString = "View Local Leaderboards";
	public string			returnString = "Return to Graveyard";
	public string			quitString = "Quit to Main Menu";
	
	bool					showOptions;
	bool					leaderboards;
	
	/// <summary>
	/// Stays null only if the fetch returns null; OnGUI then draws nothing at all, not even the
	/// buttons.
	/// </summary>
	List<LeaderboardEntry> 	list;
	int 					maxEntriesOnLeaderboard = 10;

	void Awake() {
		list = Leaderboards2.GetListSortedBy("days", maxEntriesOnLeaderboard);
	}
	
	// Use this for initialization
	void Start () {
		// The cursor stays hidden until the Delay coroutine sets `showOptions`, so the menu and
		// the cursor appear together.
		Screen.showCursor = false;
		StartCoroutine(Delay());
	}

	IEnumerator Delay() {
		yield return new WaitForSeconds(delay);
		showOptions = true;
		Screen.showCursor = true;
	}
	
	void OnGUI() {
		if(list == null) {
			return;
		}
		
		if(!showOptions) {
			return;
		}
		
		GUI.skin = graveyardGUI;
		
		if(leaderboards) {
			IntVector2 size = new IntVector2(900, 650);
			// Centres the panel: on a 1920x1080 screen, x = (1920-900)/2 = 510 and y =
			// (1080-650)/2 = 215.
			Rect rect = new Rect((Screen.width - size.x)/2, (Screen.height - size.y)/2, size.x, size.y);
			GUILayout.BeginArea(rect, 	graveyardGUI.box);
				
				#region Title
				GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					GUILayout.Label(Localization.Translate(leaderboardsTitle), "header");
					GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				#endregion
				
				GraveyardGUI.HorizontalRule();
				
				#region Entries
				GUILayout.Space(30);
				GUILayout.BeginHorizontal();
					GUILayout.Space(10);
					
					#region Rank
					GUILayout.BeginVertical(GUILayout.Width(30));
					// Ranks count from 1 to list.Count and follow the list's current sort order,
					// not a stored rank.
					for(int i = 1; i <= list.Count; i++) {
						GUILayout.Label("" + i, "leaderboardStyle");
					}
					GUILayout.FlexibleSpace();
					GUILayout.EndVertical();	
					#endregion
					
					#region Medals
					GUILayout.BeginVertical(GUILayout.Width(30));				
					foreach(LeaderboardEntry entry in list) {
						GUILayout.Label(Difficulty.MedalGraphic(entry.difficulty), GUILayout.MaxHeight(30));
					}
					GUILayout.EndVertical();					
					#endregion
										
					#region Players
					GUILayout.BeginVertical(GUILayout.Width(280));
					foreach(LeaderboardEntry entry in list) {
						// The cyan tint needs both the player name and the graveyard name to
						// match. GUI.color is reset to white right after the label, so only that
						// row is tinted.
						if(entry.playerName == Profile.CurrentProfile && entry.graveyardName == Profile.currentGraveyard) {
							GUI.color = Color.cyan;
						}
						GUILayout.Label(entry.playerName + ", " + entry.graveyardName, "leaderboardStyle");
						GUI.color = Color.white;
					}
					GUILayout.FlexibleSpace();
					GUILayout.EndVertical();
					#endregion
					
					#region Won in days
					GUILayout.BeginVertical(GUILayout.Width(170));
					foreach(LeaderboardEntry entry in list) {
						// The translated `wonString` must keep a {0} placeholder, which receives
						// the day count.
						GUILayout.Label(string.Format(Localization.Translate(wonString), entry.days.ToString()), "leaderboardStyle");
					}
					GUILayout.FlexibleSpace();
					GUILayout.EndVertical();
					#endregion
					
					#region Cash
					GUILayout.BeginVertical(GUILayout.Width(170));
					foreach(LeaderboardEntry entry in list) {
						// The flexible space before each label pushes the cash amount to the right
						// edge of its 170-pixel column.
						GUILayout.BeginHorizontal();
						GUILayout.FlexibleSpace();
						GUILayout.Label(Localization.Cash(entry.cash), "leaderboardStyle");
						GUILayout.EndHorizontal();
					}
					GUILayout.FlexibleSpace();
					GUILayout.EndVertical();
					#endregion
										
					GUILayout.Space(10);
				GUILayout.EndHorizontal();
				#endregion
				
				#region Sorts
				GUILayout.BeginHorizontal();
					// Each button replaces `list` with a fresh sorted fetch; the new order shows
					// from the next GUI pass.
					if(GUILayout.Button(Localization.Translate(sortByDaysString))) {
						list = Leaderboards2.GetListSortedBy("days", maxEntriesOnLeaderboard);
					}
					if(GUILayout.Button(Localization.Translate(sortByCashString))) {
						list = Leaderboards2.GetListSortedBy("cash", maxEntriesOnLeaderboard);
					}
				GUILayout.EndHorizontal();
				#endregion
				
				#region Back
				GUILayout.BeginHorizontal();
					GUILayout.FlexibleSpace();
					if(GUILayout.Button(Localization.Translate(backString))) {
						leaderboards = false;
					}
					GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				#endregion
			GUILayout.EndArea();
		} else {		
			// The strip spans the full screen width along the bottom: with the default height of
			// 100, it starts at Screen.height - 100.
			Rect rect = new Rect(0, (Screen.height - height), Screen.width, height);
			GUILayout.BeginArea(rect);
			GUILayout.BeginHorizontal();
			
			GUILayout.FlexibleSpace();
			
			if(GUILayout.Button(Localization.Translate(viewString))) {
				leaderboards = true;
			}		
						
			if(GUILayout.Button(Localization.Translate(returnString))) {
				// Loads the scene named "Main Scene"; the Quit button below loads "Loader"
				// instead.
				Application.LoadLevel("Main Scene");
			}
			
			if(GUILayout.Button(Localization.Translate(quitString))) {
				Application.LoadLevel("Loader");
			}
		
			GUILayout.FlexibleSpace();
			
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
	}
}
