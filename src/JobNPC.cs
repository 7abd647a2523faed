/*
 * Presents a job offer from a car NPC and lets the player take or refuse it. Start copies the job
 * from the car, and OnGUI draws nothing until both exist and showDialog is set. The dialog lists
 * the NPC's text, the job name, the price range for its job type and the job's likes and dislikes,
 * then offers Decline and Accept buttons whose availability Tutorials decides. Either button
 * continues the car, closes the dialog and makes the NPC leave; Accept also calls job.Accept,
 * while Decline may finish the current early job.
 */
using UnityEngine;

[AddComponentMenu( "Scripts/Job NPC" )]
public class JobNPC : CarNPC
{
    public Job job;
    private bool showedTutorial; // we can only show it once per NPC
    public static int tutorialIndex;

    public string jobDescriptionFirstLine = "We'd like to bury {0}, we're looking for something in the range of";
    public string declineButton = "Decline";
    public string acceptButton = "Accept";

    public void Start()
    {
        if ( car )
        {
            job = car.job;
        }
    }

    public override void OpenDialog()
    {
        // The tutorial is told about the conversation before the base class opens the dialog.
        Tutorials.Action( Tutorials.instance.speakToNPCIndex );
        base.OpenDialog();
    }

    public void OnGUI()
    {
        if ( job == null ||
             !car )
        {
            return;
        }
        
        // Not a regular dialog, since it needs to trigger lots of things
        if ( ! showDialog )
        {
            return;
        }
        GUI.skin = GraveyardGUI.skin;

        // A lower GUI depth is drawn on top, so this dialog covers GUI drawn at higher depths.
        GUI.depth = -100;
        
        ScreenspaceIndicatorManager.ClearAllIndicators();

        // Any job type above zero gets the tooRich tip; the same test guards the declinedRich tip
        // below.
        if ( job.type > 0 )
        {
            Tutorials.ShowTip( "tooRich" );
        }

        // The area is 420 wide and centred, spanning the full height less 10 at each edge; the
        // flexible spaces above and below the box centre it vertically.
        Rect windowRect = new Rect( Screen.width / 2 - 210, 10, 420, Screen.height - 20 );

        GUILayout.BeginArea( windowRect );
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical( GUI.skin.box );

        // Text
        GUILayout.Label( Localization.Translate( text ), GUILayout.ExpandWidth( true ) );

        // Requirements text
        GUILayout.Label( string.Format( Localization.Translate( jobDescriptionFirstLine ), job.name ));
            
        // Price
        GUILayout.Label( 
            Localization.Cash( JobManager.instance.jobTypeDef[ job.type ].lowerPrice ) + Localization.Translate("-") + Localization.Cash( JobManager.instance.jobTypeDef[ job.type ].upperPrice ),
            "Header",
            GUILayout.ExpandWidth( true )
        );
        GraveyardGUI.HorizontalRule();

        // Markup
        if ( job.likes.Length == 0 &&
             job.dislikes.Length == 0 )
        {
            Tutorials.ShowTip( "basicMarkupJob" );
        }
        GraveyardGUI.EverythingElse( true );
        GraveyardGUI.IconLikesList( job.likes, true, true, job );
        GraveyardGUI.IconLikesList( job.dislikes, false, true, job );

        GraveyardGUI.HorizontalRule();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        // When declining isn't allowed or a tip is showing, the else branch draws a grayed label
        // styled as a button, so the layout keeps the same controls.
        if ( Tutorials.AllowedToDeclineJob() &&
             !Tutorials.instance.showingTip )
        {
            if ( GUILayout.Button( Localization.Translate( declineButton )))
            {
                // Only the first refusal of a job with type above zero shows the declinedRich tip;
                // the flag stops it repeating.
                if ( job.type > 0 &&
                     ! Tutorials.hasDeclinedRich )
                {
                    Tutorials.hasDeclinedRich = true;
                    Tutorials.ShowTip( "declinedRich" );
                    JobManager.NotifyDoneEarlyJob();
                }

                if ( Tutorials.instance )
                {
                    Tutorials.Action( Tutorials.instance.declineJobIndex );
                }

                if ( JobManager.CurrentEarlyJob() != null )
                {
                    JobManager.NotifyDoneEarlyJob();
                }
                car.Continue();
                CloseDialog();
                
                Leave();
            }
        }
        else
        {
            GUILayout.Label( Localization.Translate( declineButton ), "Button" );
            Tutorials.GrayOutLastRect();
        }
        

        if ( Tutorials.AllowedToAcceptJob( job ))
        {
            if ( GUILayout.Button( Localization.Translate( acceptButton )))
            {
                if ( Tutorials.instance )
                {
                    Tutorials.Action( Tutorials.instance.acceptJobIndex );
                }
    
                job.Accept();
                
                car.Continue();
                CloseDialog();
    
                Leave();
            }
        }
        else
        {
            GUILayout.Label( Localization.Translate( acceptButton ), "Button" );
            Tutorials.GrayOutLastRect();
        }
    
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
    
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.EndArea();
    }
}
