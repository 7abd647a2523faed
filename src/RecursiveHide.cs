/*
 * Hides or shows every renderer on this object and its children, inactive ones included, from the
 * inspector context menu.
 */
using UnityEngine;
using System;

public class RecursiveHide:MonoBehaviour
{
	[ContextMenu("Hide")]
	public void Hide()
	{
		Renderer[] renderers = GetRenderers();
		foreach(Renderer renderer in renderers)
		{
			renderer.enabled = false;
		}
	}
	[ContextMenu("Show")]
	public void Show()
	{
		Renderer[] renderers = GetRenderers();
		foreach(Renderer renderer in renderers)
		{
			renderer.enabled = true;
		}
	}
	Renderer[] GetRenderers()
	{
		Component[] components =  GetComponentsInChildren(typeof(Renderer), true);
		return Array.ConvertAll(components, c=>(Renderer)c);
	}
}
