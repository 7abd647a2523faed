using UnityEngine;

/// <summary>
/// Visitor shown after a funeral; it reports on the job it took from its car and sends the car on
/// when the player accepts.
/// </summary>
[AddComponentMenu( "Scripts/FuneralNPC" )]
public class FuneralNPC : CarNPC
{
    public static Texture perfectLarge;
    public static AudioClip perfectFanfare;
    private bool playedSound;

    private bool createdReport = false;
    public string reportTitle = "Report: {0}";
    public string funeralAccept = "Ok";

    private Job job;

    public void Start()
    {
        if ( car )
        {
            job = car.job;
        }
    }

    // Leave the end of the cul-de-sac and severe ties to the driveway
    override public void Leave()
    {
        Destroy( gameObject );
        CloseDialog();
        Alerts.Disable( drivewayIcon );
    }

    public void OnGUI()
    {
        // Nothing is drawn until Start has copied a job from the car.
        if ( !car ||
             job == null )
        {
            return;
        }
        
        // Not a regular dialog, since it needs to trigger lots of things
        if ( ! showDialog )
        {
            return;
        }
        ScreenspaceIndicatorManager.ClearAllIndicators();
        
        GUI.skin = GraveyardGUI.skin;

        // Negative depth draws this report above other IMGUI windows.
        GUI.depth = -20;

        Rect windowRect = new Rect();
        // The measuring area is 610 wide and leaves 100 pixels top and bottom; flexible space
        // centres the box inside it vertically.
        Rect windowRectMeasure = new Rect( Screen.width / 2f - 300, 100, 610, Screen.height - 200 );
        GUILayout.BeginArea( windowRectMeasure, GUIStyle.none );
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical( GUI.skin.box );

        // Name
        GUILayout.Label( string.Format( Localization.Translate( reportTitle ), job.name ), "Header" );
    
        // Generate the report as necessary
        if ( !createdReport )
        {
            job.CreateReport();
            if ( job.grave != null )
            {
                // The score is taken only when the job has a grave.
                job.scoreAtFuneral = Value.ScoreGrave( job.grave, job );
            }
            createdReport = true;
        }

        // Report text
        job.DisplayReport();
    
        // Buttons
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
    
        if ( GUILayout.Button( Localization.Translate( funeralAccept )))
        {
            // Order matters: the scheduler and job manager are told the job is done before the car
            // moves on and this visitor destroys itself.
            Tutorials.Action( Tutorials.instance.talkToFuneralNPCIndex );
            CloseDialog();
            FuneralScheduler.NotifyDone( car.carPath );
            JobManager.FinishJob( job );
            car.Continue();
            if ( car.funeral != null)
            {
                Destroy( car.funeral.gameObject );
            }

            Leave();
            HelpScreen.Touch();
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();

        // Layout rects are only valid on repaint events, so the measured size is captured there.
        if ( Event.current.type == EventType.repaint )
        {
            windowRect = GUILayoutUtility.GetLastRect();
        }

        GUILayout.FlexibleSpace();
        GUILayout.EndArea();

        // If we got a perfect score, show the "Perfect!" icon (we can't use the layout stuff because it is not actually touching
        // the window and it causes the layout to get screwy for some reason).
        if ( job.tip > 0 &&
             Event.current.type == EventType.repaint )
        {
            // Drawn outside the layout so it does not disturb it; placed from the box height
            // measured this frame.
            Rect perfectRect = new Rect( Screen.width / 2f + 200, ( Screen.height - windowRect.height ) / 2 - 100, 200, 200 );
            GUI.Label( perfectRect, perfectLarge );

            // Also play the sound
            if ( ! playedSound )
            {
                if ( perfectFanfare )
                {
                    AudioSource.PlayClipAtPoint( perfectFanfare, transform.position );
                }
                playedSound = true;
            }
        }
    }
}
