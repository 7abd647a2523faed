using UnityEngine;

/// <summary>
/// Lerps a given colour between two values - useful for mood lighting effects.
/// </summary>
[AddComponentMenu("Effects/SineRendererColor")]
[RequireComponent(typeof(Renderer))]
public class SineRendererColor : MonoBehaviour
{
    [DontLocalize]
    public string colorName;
    public Color colorA;
    public Color colorB;
    public float frequency = 1f;

    protected void Update()
    {
        if (!renderer)
            return;

        // Sin is remapped from -1..1 to 0..1, so the colour swings fully between A and B once
        // every 2π/frequency seconds.
        renderer.material.SetColor(colorName, Color.Lerp(colorA, colorB, ((Mathf.Sin(Time.time * frequency) / 2f) + 0.5f)));
    }

    // Reset to colour A. For fading-outs
    public void Reset()
    {
        if (!renderer)
            return;

        // Accessing renderer.material gives this renderer its own material instance, so other
        // objects sharing it are not recoloured.
        renderer.material.SetColor(colorName, colorA);
    }
}
