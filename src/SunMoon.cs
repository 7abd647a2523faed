using UnityEngine;

/// <summary>
/// Sets up a global lighting situation according to the time of day. Uses serialized arrays to create a mood palette, interpolated using Lerp.
/// </summary>
[AddComponentMenu("Effects/SunMoon")]
[RequireComponent(typeof(AudioSource))]
public class SunMoon : MonoBehaviour
{
    // The two directional lights... in the sky!
    public Light sun;
    public Light moon;
    // Sunrise moment in seconds. Can be touched/animated by TimeManager if need be. (Unlikely.)
    public float sunrise = 21600;
    // The colours of lights
    public Color[] sunColors = new Color[2];
    public Color[] moonColors = new Color[2];

    public Renderer[] fogPlanes;
    public Material fogMaterial;
    // The colours of fog
    public Color[] fogColors = new Color[2];
    public Vector2 fogSpeed;

    // Ambient light settings
    public Color[] ambientColors = new Color[2];

    // Audio track for daytime looping
    public AudioClip daySound;
    // Audio track for nighttime looping
    public AudioClip nightSound;
    public float maxVolume;

    // Normalized time between 0 .. 1.0, 1.0 being full day and 0.0 being sunrise
    private float normalizedTime;

    // Should be only one at a time.
    public static SunMoon instance;

    /// <summary>
    /// Read-only accessors for other classes to emulate colors as necessary.
    /// </summary>
    public Color LightColor {
        get
        {
            // timeOfDay is in seconds; dividing by 86400 gives fraction of a day since sunrise,
            // e.g. 43200 s with sunrise 21600 gives 0.25.
            normalizedTime = (TimeManager.instance.timeOfDay - sunrise)/24f/60/60;
            // Before sunrise the time is wrapped to a positive one, as in UpdateForTime.
            if (normalizedTime < 0)
                normalizedTime++;

            // First half of the cycle uses the sun palette, second half the moon palette, each
            // stretched to 0..1.
            if (normalizedTime < 0.5f)
                return LerpColorSeries(sunColors, (normalizedTime * 2));
            else
                return LerpColorSeries(moonColors, ((normalizedTime - 0.5f) * 2));
        }
    }

    void Awake()
    {
        if (instance)
            Debug.LogError("Two SunMoon instances. :(");
        else
            instance = this;
    }

    // Initialize
    void Start()
    {
        // Ensure that every user has their own material to work with..
        fogMaterial = new Material(fogMaterial);

        // Set up each and every fog plane
        foreach (Renderer plane in fogPlanes)
        {
            // A null entry stops setup for all later planes, not just that one.
            if (!plane)
                break;
            
            // Every plane shares the one copied material, so a single colour or offset change
            // moves all fog.
            plane.material = fogMaterial;
            plane.gameObject.active = true;
        }
    }

    // Run
    void Update()
    {
        // Get time
        normalizedTime = (TimeManager.instance.timeOfDay - sunrise)/24f/60/60;

        UpdateForTime(normalizedTime);
    }

    // Update sun/moon to reflect the given normalized time
    public void UpdateForTime(float normalizedTime)
    {
        // Ensure that the time is positive
        if (normalizedTime < 0)
            normalizedTime++;

        // Quit if we're incomplete..
        if (!sun || !moon || fogPlanes == null || !fogMaterial || fogColors == null )
            return;

        // Rotate the sun and moon
        sun.transform.localRotation = Quaternion.AngleAxis(normalizedTime * 360, Vector3.right);
        // The moon is kept opposite the sun by a 180 degree offset.
        moon.transform.localRotation = Quaternion.AngleAxis((normalizedTime * 360) + 180, Vector3.right);

        // toggle them on/off
        bool daytime = normalizedTime < 0.5f;

        // During night the sun's t is past 1 and LerpColorSeries falls back to the first colour;
        // it is disabled then anyway.
        sun.color = LerpColorSeries(sunColors, (normalizedTime * 2));
        sun.enabled = daytime;
        moon.color = LerpColorSeries(moonColors, ((normalizedTime - 0.5f) * 2));
        moon.enabled = !daytime;

        // ambient lighting
        RenderSettings.ambientLight = LerpColorSeries(ambientColors, normalizedTime);

        // fog colour
        Color f = LerpColorSeries(fogColors, normalizedTime);
        fogMaterial.color = f;
        RenderSettings.fogColor = f;

        // move the fog plane
        fogMaterial.mainTextureOffset = normalizedTime * fogSpeed;

        // Audio! Hooray! Just don't cut off now..!
        if (!audio)
            return;

        // Clip swapping does not restart playback; the new clip plays only once the source next
        // stops. maxVolume is not used here.
        if (AudioSettings.musicEnabled)
        {
            if (daytime)
                audio.clip = daySound;
            else
                audio.clip = nightSound;

            audio.volume = (daytime) ? 1.0f : 0.5f;
            if (!audio.isPlaying)
                audio.Play();
        }
        else
            audio.volume = 0;
    }

    /// <summary>
    /// Take a color series and slide through it based on an interpolator. Cycle back from the last clip to the first, if there are more than one colors.
    /// </summary>
    Color LerpColorSeries(Color[] colors, float t)
    {
        if (colors == null)
            return Color.magenta;
        
        // Any t at or below zero, and a one-colour series, return the first colour; an empty array
        // throws here.
        if (colors.Length == 1 || t <= 0.0f)
            return colors[0];

        t *= colors.Length;

        // t of 1 or more wraps to the first colour.
        if (t >= colors.Length)
            return colors[0];

        int firstColor = Mathf.FloorToInt(t);
        t -= firstColor;
        // The last segment blends back to the first colour, e.g. three colours at t 0.9 give 2.7,
        // lerping colors[2] toward colors[0] by 0.7.
        if (firstColor < colors.Length - 1)
            return Color.Lerp(colors[firstColor], colors[firstColor + 1], t);
        else
            return Color.Lerp(colors[firstColor], colors[0], t);
    }
}
