using UnityEngine;
using System.Collections;

/// <summary>
/// A fence tile at the headstone (the thing you dig, plant and bury in) that have special stuff attached to it,
/// and that occasionally crops up.
/// This code manages one fence spawn : put it on a prefab with colliders.
/// </summary>
[AddComponentMenu("Scripts/SpecialHeadstoneFence")]
public class SpecialHeadstoneFence : MonoBehaviour
{
    public float heightOffset;
    public float raiseSpeed;

    // We're a container that contains a fence model that raises up on AttachToGrave(bool) event sent from SpecialHeadstoneController
    public GameObject fence;

    // Initialise
    void Start()
    {
        // The fence stays hidden until AttachToGrave(true) raises it.
        if (fence)
            fence.renderer.enabled = false;
    }

    /// <summary>
    /// The argument is boxed because it arrives through a message; anything other than a bool
    /// throws on the cast.
    /// </summary>
    public void AttachToGrave(object attachedBool)
    {
        bool attach = (bool) attachedBool;

        if (attach)
            StartCoroutine(RaiseFence());
        else
            HideFence();
    }

    IEnumerator RaiseFence()
    {
        if (!fence)
            yield break;
        
        // heightOffset should be negative: the fence starts below ground and rises until y reaches
        // zero. A zero or positive offset shows it at once.
        fence.transform.localPosition = new Vector3(0, heightOffset, 0);
        fence.renderer.enabled = true;

        // raiseSpeed must be positive or this loop never ends.
        while (fence.transform.localPosition.y < 0)
        {
            fence.transform.localPosition += new Vector3(0, Time.deltaTime * raiseSpeed, 0);
            yield return 1;
        }

        // Clamp to zero
        fence.transform.localPosition = Vector3.zero;
    }

    // Immediately remove the fence, as when the grave is being dug, or the fence has been collected
    private void HideFence()
    {
        if (!fence)
            return;

        // Resetting to the start height means a later raise begins from below ground again.
        fence.transform.localPosition = new Vector3(0, heightOffset, 0);
        fence.renderer.enabled = false;
    }
}
