/*
 * Shows the end-of-game dialog for a car NPC: while showDialog is set, OnGUI draws a translated
 * title, the NPC's text and two buttons, where Keep Playing only closes the dialog and End Game
 * asks EndgameManager to end the game before closing.
 */
using UnityEngine;

[AddComponentMenu( "Scripts/EndGameNPC" )]
public class EndGameNPC : CarNPC
{
    public string endGameButton = "End Game";
    public string keepPlayingButton = "Keep Playing";
    public string endGameTitle = "Congratulations!";

    // Leave the end of the cul-de-sac and severe ties to the driveway
    override public void Leave()
    {
        // Destroy takes effect at the end of the frame, so the calls below still run on this
        // component.
        Destroy( gameObject );
        CloseDialog();
        Alerts.Disable( drivewayIcon );
    }

    public void OnGUI()
    {
        if ( !showDialog )
        {
            return;
        }

        // Prepare the dialog
        GUI.skin = GraveyardGUI.skin;
        // The window is 300 wide with its left edge 150 left of centre, so it is centred
        // horizontally; the 350 height starts 150 above centre, so it reaches 200 below it. On
        // 1024x768 it sits at (362, 234).
        Rect window =
            new Rect( Screen.width / 2 - 150, Screen.height / 2 - 150, 300, 350 );
        GUILayout.BeginArea( window, GUI.skin.box );

        // Title
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label( Localization.Translate( endGameTitle ), "Header", GUILayout.ExpandWidth( true ) );
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        // Words
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label( Localization.Translate( text ), GUILayout.ExpandWidth( true ) );
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        GraveyardGUI.HorizontalRule();

        // Buttons
        GUILayout.BeginVertical();
        if ( GUILayout.Button( Localization.Translate( keepPlayingButton )))
        {
            CloseDialog();
        }
        if ( GUILayout.Button( Localization.Translate( endGameButton )))
        {
            if ( EndgameManager.instance )
            {
                EndgameManager.instance.EndTheGame();
            }
            CloseDialog();
        }
        GUILayout.EndVertical();

        GUILayout.EndArea();
    }
}
