/*
 * Coroutines for one cutscene frame: a face texture fades in, steps through an array of faces
 * while held, then fades out, while a companion coroutine pops in GUI items one after another and
 * fades them out at the same end time. Both take the frame as an object cast to Frame and run for
 * displayTime plus two fadeTimes. Setting skipping, as Skip does, cuts each loop short to one
 * final fade.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/OpeningCutsceneCoroutines")]
public class OpeningCutsceneCoroutines : MonoBehaviour
{
	public GUITexture mrJonesFaceHolder;
	public Texture2D[] mrJonesFaces;

	public GUITexture[] items;
	public float[] itemPopInTime;

	public AudioSource audioSource;

	public bool skipping = false;

	void Skip()
	{
		skipping = true;
		audioSource.Stop();
	}
		
	IEnumerator MrJonesGettingSadder( object frameHolder )
	{
		// make mr jones appear
	
		if ( !mrJonesFaceHolder || frameHolder == null )
			yield break;

		Frame frame = (Frame) frameHolder;
	
		float startingTime = Time.time;
		// Example: displayTime 3 and fadeTime 1 give a 5 second run, fading in over the first
		// second and out over the last.
		float stoppingTime = Time.time + frame.displayTime + frame.fadeTime * 2;
	
		StartCoroutine ( PopInItems (frameHolder) );
		
		bool toldAboutSkipping = false;
		
		while ( Time.time < stoppingTime )
		{
			if ( skipping && ! toldAboutSkipping )
			{
				toldAboutSkipping = true;
				// get out of this loop now as frame has gone!
				stoppingTime = Time.time + frame.fadeTime;
			}
		
			// fadething!
			if ( Time.time < startingTime + frame.fadeTime )
			{
				mrJonesFaceHolder.color = Color.Lerp ( new Color ( 0.5f, 0.5f, 0.5f, 0 ), new Color ( 0.5f, 0.5f, 0.5f, 0.5f ), ( Time.time - startingTime ) / frame.fadeTime  );
			}
			else if ( Time.time > stoppingTime - frame.fadeTime )
			{
				mrJonesFaceHolder.color = Color.Lerp ( new Color ( 0.5f, 0.5f,0.5f,0.5f ), 
				                                              new Color ( 0.5f, 0.5f,0.5f, 0.0f ), 
				                                              ( Time.time - (stoppingTime - frame.fadeTime) ) / frame.fadeTime  );
			}
			else
			{
				mrJonesFaceHolder.color = new Color ( 0.5f, 0.5f,0.5f, 0.5f );
			}
			
			// The index is the elapsed fraction times the array length; it stays below the length
			// because the loop only runs while the time is before stoppingTime.
			mrJonesFaceHolder.texture = mrJonesFaces[ (int) ( Mathf.InverseLerp ( startingTime, stoppingTime, Time.time ) * mrJonesFaces.Length ) ];
		
			yield return 1;
		}
	
		mrJonesFaceHolder.color = new Color ( 0.5f, 0.5f, 0.5f, 0f );
	}
	
	IEnumerator PopInItems ( object frameHolder )
	{
		if ( items == null || frameHolder == null )
			yield break;

		Frame frame = (Frame) frameHolder;
	
		// Taken before the item waits, so the fade-out is timed from this coroutine's start, not
		// from when the last item appears.
		float stoppingTime = Time.time + frame.displayTime + frame.fadeTime * 2;
		
		// first populate these in
		
		for ( int i = 0; i < items.Length; i++ )
		{	
			GUITexture item = items[ i ];
		
			// Waits run back to back, so each entry is a delay after the previous item, and
			// itemPopInTime needs at least as many entries as items.
			yield return new WaitForSeconds ( itemPopInTime [ i ] );
			
			if ( skipping )
			{
				break;
			}
			
			StartCoroutine ( PopInGUITexture ( item, 0.3f ) );
		}
		
		bool toldAboutSkipping = false;
		
		while ( Time.time < stoppingTime )
		{	
			// fade back out!
			if ( skipping && ! toldAboutSkipping )
			{
				toldAboutSkipping = true;
				// get out of this loop now as frame has gone!
				stoppingTime = Time.time + frame.fadeTime;
			}
		
			if ( Time.time > stoppingTime - frame.fadeTime )
			{
				foreach ( GUITexture item in items )
				{
					item.color = Color.Lerp (new Color (0.5f,0.5f,0.5f,0.5f), new Color(0.5f, 0.5f, 0.5f, 0.0f), ( Time.time - (stoppingTime - frame.fadeTime) ) / frame.fadeTime  );
				}
			}
			
			yield return 1;
		}
		
		foreach ( GUITexture item in items )
		{
			item.enabled = false;
		}
	}
	
	IEnumerator PopInGUITexture ( GUITexture tex, float time )
	{
		if ( ! tex )
		{
			yield break;
		}
		
		float initialScaleX = tex.transform.localScale.x;
		
		float startingTime = Time.time;
		float stoppingTime = Time.time + time;
	
		tex.color = new Color (0.5f,0.5f,0.5f,0.5f);
		tex.transform.localScale = Vector3.zero;
		tex.enabled = true;
		
		while ( Time.time < stoppingTime )
		{
			// if you let go of it, just leave
			if ( skipping )
			{
				yield break;
			}
		
			// first go up a bit to 1.3, then back down to 1
			
			// feels less flat
			float newScale = Mathf.SmoothStep ( 0, 1.3f, ( Time.time - startingTime ) / time );
			
			if ( newScale > 1f )
			{	
				newScale = 1f - ( newScale - 1f);
			}
			
			// Values above 1 are reflected, so the raw curve 0 to 1.3 becomes 0 to 1 to 0.7;
			// dividing by 0.7 ends at 1 and peaks at about 1.43 times the initial scale.
			newScale = newScale / ( 2f - 1.3f );
			
			tex.transform.localScale = new Vector3 ( newScale * initialScaleX, newScale * initialScaleX, newScale * initialScaleX );
		
			yield return 1;
		}
	}
}
