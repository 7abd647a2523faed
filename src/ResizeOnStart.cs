/*
 * Sizes the GUI texture to full screen width and 4:3 height, centred: width 800 gives 800 by 600
 * at (-400, -300).
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class ResizeOnStart : MonoBehaviour
{
	void Start()
	{
		if ( ! guiTexture )
			return;
		
		Rect rect = new Rect ();
		
		rect.width = Screen.width;
		rect.x = Screen.width / -2;
		rect.height = Screen.width * 3f / 4f;
		rect.y = rect.height / -2;
		
		guiTexture.pixelInset = rect;
	}
	
}
