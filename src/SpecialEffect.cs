using UnityEngine;
using System.Collections;

/// <summary>
/// Special effects are used for cinematic-style animations that are more complex than a mere particle can achieve.
/// </summary>
public abstract class SpecialEffect : MonoBehaviour
{
    /// <summary>
    /// Do the effect.
    /// </summary>
    public void DoEffect()
    {
        // The coroutine runs on this component, so disabling or destroying it stops the effect
        // midway.
        StartCoroutine(DoEffectRoutine());
    }

    public abstract IEnumerator DoEffectRoutine();
}
