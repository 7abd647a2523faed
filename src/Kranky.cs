/*
 * Drives a wandering character through a loop of states run as coroutines. Update picks the next
 * state only when getNewState is set and starts RunState, which sets the flag again once that
 * state's coroutine ends, so one state runs at a time. Walking follows a path to a random passable
 * grid square and gives up when progress stalls; idling waits a random time; digging plays an
 * animation while dirt bursts fire and a shard prefab is spawned. LateUpdate separately turns the
 * neck bone toward the player.
 */
using System.Collections;
using UnityEngine;

// Wanders between random squares, idles, and sometimes digs, dropping King Lithode's Amulet Shard.

[AddComponentMenu( "Scripts/Kranky" )]
public class Kranky : MonoBehaviour
{
    private const int MOVE = 0;
    private const int IDLE = 1;
    private const int DIG = 2;

    public MoveController controller;
    public CharacterAnimation characterAnimation;

    // Pathfinding
    public float waypointDistance = 0.1f;
    protected float pathFinished;
    protected float lastCheckedStuck;
    protected Vector3 lastCheckedPosition;
    public float stuckDistance = 0.1f;
    public float checkStuckTime = 1; // Kranky gives up on his path if he moves less than stuckDistance in this time
    protected NPCPath path;
    protected bool gotStuck;

    private int state = IDLE;
    private bool getNewState = true;
    public float digChance;
    public float minIdleTime = 1;
    public float maxIdleTime = 2;
    public AnimationClip digAnimation;
    public Transform lithodeShard;
    public float[] emitDirtTimes;
    public ParticleEmitter dirtParticles;
    
    // Looking at the player
    protected Quaternion rotationOffset;
    protected Quaternion oldRotation;
    public float maxLookAngle;
    public float maxLookDistance;
    public float headTurnRate;
    public Transform neckBone;
    
    private float stateTimeLeft;

    void Start()
    {
        // Kranky ignores the player in terms of collisions
        Physics.IgnoreCollision( (CharacterController) GetComponent( typeof( CharacterController )), 
                                 Player.moveController.controller );
        
        // Without a neck bone the head setup is skipped, and LateUpdate never touches the head
        // either.
        if ( !neckBone )
        {
            return;
        }
        
        // rotationOffset is the turn from the body's forward to the neck's forward, reapplied
        // after LookAt so the bone's own axis lines up with the look direction.
        rotationOffset = Quaternion.FromToRotation( transform.forward, neckBone.forward );
        oldRotation  = neckBone.localRotation ;
    }

    void Update()
    {
        if ( getNewState )
        {
            //choose a state
            if ( state == MOVE && !gotStuck )
            {
                // After a finished walk, a roll above digChance idles; otherwise it digs only
                // after day 4, and on earlier days state stays MOVE so another walk starts. With
                // digChance 0.2, about 80% of walks end in idling.
                if ( Random.value > digChance )
                {
                    state = IDLE;
                }
                else
                {
                    if ( TimeManager.instance.day > 4 )
                    {
                        state = DIG;
                        Tutorials.ShowTip( "krankyDug" );
                    }
                }
            }
            else
            {
                // Idle, dig and stuck walks are always followed by a walk, so a stuck character
                // immediately tries a new random target.
                gotStuck = false;
                state = MOVE;
            }

            // Cleared before the coroutine starts so Update doesn't launch a second state while
            // this one runs.
            getNewState = false;
            StartCoroutine( RunState( state ));
        }

        // Halt movement whenever not walking
        if ( state != MOVE )
        {
            controller.Move( Vector3.zero );
        }
    }
    
    /// <summary>
    /// Runs after animation is applied for the frame, so the neck rotation set here overrides the
    /// animated pose; it is skipped while digging so the dig animation plays unchanged.
    /// </summary>
    void LateUpdate()
    {
        // Turn the head to face the player
        if ( state != DIG )
        {
            if ( !Player.transform ||
                 !neckBone )
            {
                return;
            }
            
            Vector3 targetDelta = Player.transform.position - transform.position;
            if ( targetDelta.magnitude < maxLookDistance &&
                 Vector3.Angle( targetDelta.normalized, transform.forward ) < maxLookAngle )
            {
                Vector3 targetPos = Player.transform.position;
                neckBone.LookAt( targetPos + new Vector3( 0, 2, 0 ));
                neckBone.localRotation *= rotationOffset;
        
                Quaternion targetQuaternion = neckBone.localRotation ;
                float angle = Quaternion.Angle( oldRotation, targetQuaternion );
                // The head turns at most headTurnRate degrees per second: with headTurnRate 90 and
                // a 0.02 s frame, timeAngle is 1.8, so a target 18 degrees away gets a Lerp factor
                // of 0.1, and one within 1.8 degrees is snapped to.
                float timeAngle = Time.deltaTime * headTurnRate;
                if (angle < timeAngle)
                {
                    neckBone.localRotation  = targetQuaternion ;
                }
                else
                {
                    neckBone.localRotation  = Quaternion.Lerp (oldRotation, targetQuaternion, timeAngle / angle);
                }
            }
            else
            {
                // Out of range, the head eases from last frame's rotation toward this frame's
                // animated pose at the same rate; within one step it keeps the animated pose.
                float angle = Quaternion.Angle( oldRotation, neckBone.localRotation );
                float timeAngle = Time.deltaTime * headTurnRate;
                if ( angle >= timeAngle )
                {
                    neckBone.localRotation = Quaternion.Lerp( oldRotation, neckBone.localRotation, timeAngle / angle );
                }
            }
        }
        if ( neckBone )
        {
            // Stored every frame, including while digging, so the next frame's turn starts from
            // the pose actually shown.
            oldRotation = neckBone.localRotation ;
        }
    }
    
    // Evaluate a single state
    private IEnumerator RunState( int state )
    {
        switch ( state )
        {
            case MOVE:
                yield return StartCoroutine( RunMovement() );
                break;
            case IDLE:
                yield return StartCoroutine( RunIdle() );
                break;
            case DIG:
                yield return StartCoroutine( RunDig() );
                break;
            default:
                break;
        }
        getNewState = true;
        yield break;
    }

    private IEnumerator RunMovement()
    {
        Square target;
        do
        {
            // Draws one random square per frame until a passable one yields a path that didn't
            // fail; the loop also ends if GetRandomSquare returns nothing.
            target = Grid.GetRandomSquare();
            if ( target &&
                    target.Passable )
            {
                path = GetNewPath( target );
            }
            yield return 1;
        } while ( ( target && 
                    ( !target.Passable || path.Failed ) ) );
        // Pathfind to a random spot    
        yield return new WaitForFixedUpdate();

        // Cache the current time
        lastCheckedStuck = Time.time;

        // Walk until interruption (e.g. encountering another object) or the goal is achieved
        while ( true )
        {
            while ( TimeManager.Paused )
            {
                yield return 0;
            }

            // Stuck check
            if ( Time.time > lastCheckedStuck + checkStuckTime )
            {
                lastCheckedStuck = Time.time;
                if ( Vector3.Distance( lastCheckedPosition, transform.position ) < stuckDistance )
                {
                    Debug.Log( "Stuck!" );
                    gotStuck = true;
                    yield break;
                }
                else
                {
                    lastCheckedPosition = transform.position;
                }
            }

            // Advance the goal while close enough
            while ( !path.Finished &&
                    Vector3.Distance( transform.position, 
                                      new Vector3( path.Current().x,
                                                   transform.position.y,
                                                   path.Current().z )) < waypointDistance )
            {
                path.Advance();
            }

            // Move towards the next way point
            if ( !path.Finished )
            {
                Vector3 movementTarget = path.Current();
                movementTarget.y = transform.position.y;
                Vector3 delta = movementTarget - transform.position;
                controller.Move( delta.normalized );
            }
            
            // If the path is finished, terminate the while loop and continue to the next state
            if ( path.Finished )
            {
                yield break;
            }
            
            yield return new WaitForFixedUpdate();
        }
    }

    private IEnumerator RunIdle()
    {
        // Waits a uniformly random time between minIdleTime and maxIdleTime, e.g. 1.5 s when
        // Random.value is 0.5 with the defaults 1 and 2.
        yield return new WaitForSeconds( Mathf.Lerp( minIdleTime, maxIdleTime, Random.value ));
        yield break;
    }
    
    private IEnumerator RunDig()
    {
        // The dirt coroutine isn't waited on, so it runs alongside the animation, and the state
        // ends when the animation does.
        StartCoroutine( DirtParticles() );
        yield return StartCoroutine( characterAnimation.Play( digAnimation ));
        yield break;
    }

    private IEnumerator DirtParticles()
    {
        if ( dirtParticles &&
             lithodeShard )
        {        
            float[] times = emitDirtTimes;
            int numTimes = times.Length;
            // Each entry is a wait after the previous burst, not an absolute time: {0.5, 0.5}
            // gives bursts of 5 particles at 0.5 s and 1 s.
            for ( int i = 0; i < numTimes; i++ )
            {
                float timeGo = times[i];
                yield return new WaitForSeconds( timeGo );
                dirtParticles.Emit(5);
            }
            
            // After the last burst the shard is spawned at the position of the grid square under
            // the character, with the character's facing.
            Square target = Grid.WorldToGridSquare( transform.position );
            Instantiate( lithodeShard, target.transform.position, transform.rotation );
        }
    }
   
    // Pathfind to the goal square, or return an empty path if there is none
    private NPCPath GetNewPath( Square goal )
    {
        if ( !goal )
        {
            return NPCPath.empty;
        }
        return new NPCPath( transform.position, goal.transform.position, 0 );
    }
}
