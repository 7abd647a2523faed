/*
 * Keeps one static instance; Flash sets a countdown that Update turns into a white overlay fading
 * from half opacity to clear.
 */
using UnityEngine;

[AddComponentMenu("Effects/ScreenFlash")]
public class ScreenFlash : MonoBehaviour
{
	public static ScreenFlash instance;

	public GUITexture flashingPlane;
	
	private float flashingTimeLeft;
	
	public float flashingTime = 0.5f;
	public float curFlashingTime = 0.5f;

	void Awake()
	{
		if ( ! instance )
		{
			instance = this;
		}
		else
		{
			Debug.LogError ( "Two ScreenFlashes exist: one on" + this.name, this );
		}
	}
	
	void Update()
	{
		if ( ! flashingPlane )
			return;
		
		if ( flashingTimeLeft > 0 )
		{
			flashingTimeLeft -= Time.deltaTime;
			// The lerp factor starts at 2 and is clamped to 1, so the overlay holds at alpha 0.5
			// for the first half of the flash and fades out over the second half.
			flashingPlane.color = Color.Lerp (new Color (1f,1f,1f,0.0f), new Color (1f,1f,1f,0.5f), flashingTimeLeft / ( curFlashingTime * 0.5f ) );
		}
	}
	
	[ContextMenu("Test Flash")]
	public void TestFlash()
	{
		Flash();
	}
	
	public static void Flash()
	{
		if ( ! instance )
		{
			return;
		}
	
		instance.curFlashingTime = instance.flashingTime;
		instance.flashingTimeLeft = instance.flashingTime;
	}
	
	public static void Flash( float time )
	{
		if ( ! instance )
		{
			return;
		}
	
		instance.curFlashingTime = time;
		instance.flashingTimeLeft = time;
	}
}
