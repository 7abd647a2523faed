/*
 * Turns the object to face the main camera after each update, but only while a camera can see it.
 */
using UnityEngine;

[AddComponentMenu("Effects/FaceCamera")]
public class FaceCamera : MonoBehaviour 
{
  protected void LateUpdate() 
  {
    if (Camera.main) 
    {
      transform.LookAt(Camera.main.transform);
    }
  }

  protected void OnBecameVisible()
  {
    enabled = true;
  }

  protected void OnBecameInvisible()
  {
    enabled = false;
  }
}
