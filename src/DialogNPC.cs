/*
 * Shows a simple text dialog with a close button, pausing time and pushing a MENU interface state
 * while it is open.
 */
using UnityEngine;

[AddComponentMenu("Scripts/DialogNPC")]
public class DialogNPC:MonoBehaviour
{
	public string text;
	public bool showDialog = false;
	public string closeButtonString = "Close";

	private void OnSpecial()
	{
		OpenDialog();
	}

	public virtual void OpenDialog()
	{
		// Opens only when the interface allows a menu and the dialog is not already open, so pause
		// and push happen once per opening.
		if(InterfaceStates.AllowedAction(InterfaceAction.MENUOPEN) && !showDialog) {
			TimeManager.Pause();
			showDialog = true;
			InterfaceStates.SetAndPush(InterfaceState.MENU);
		}
	}

	public virtual void CloseDialog()
	{
		// The check keeps a second close from unpausing or popping the state twice.
		if(showDialog) {
			TimeManager.UnPause();
			showDialog = false;
			InterfaceStates.Pop();
		}
	}

	public void OnGUI()
	{
		if(!showDialog) {
			return;
		}

		GUI.skin = GraveyardGUI.skin;
		// A 300 by 150 box centred on screen.
		Rect windowRect = new Rect(Screen.width/2 - 150, Screen.height/2 - 75, 300, 150);
		GUILayout.BeginArea(windowRect, GUI.skin.box);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(Localization.Translate(text), GUILayout.ExpandWidth(true));
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GraveyardGUI.HorizontalRule();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(Localization.Translate(closeButtonString))) {
			CloseDialog();
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
}
