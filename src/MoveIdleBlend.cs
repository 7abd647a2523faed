/*
 * Each frame cross-fades over 0.1 s to the walk clip when the controller's CurrentSpeed exceeds
 * idleThreshold and to the idle clip otherwise, doing nothing until the controller and both clips
 * are assigned.
 */
using UnityEngine;

[AddComponentMenu( "Character Control/Move Idle Blend" )]
public class MoveIdleBlend : MonoBehaviour
{
    public AnimationClip idle;
    public AnimationClip walk;
    public Animation characterAnimation;
    public MoveController controller;
    public float idleThreshold = 0.3f;

    protected void Update()
    {
        if ( !controller ||
             !walk ||
             !idle )
        {
            return;
        }
        if ( controller.CurrentSpeed > idleThreshold )
        {
            characterAnimation.CrossFade( walk.name, 0.1f );
        }
        else
        {
            characterAnimation.CrossFade( idle.name, 0.1f );
        }
    }
}
