/*
 * Destroys its game object once more than lifeTime seconds have passed since Start ran.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
  public float lifeTime = 5f;
  float startTime;

  void Start()
  {
    startTime = Time.time;
  }

  void Update()
  {
    float timeAlive = Time.time - startTime;
    if (timeAlive > lifeTime)
    {
      Destroy(gameObject);
    }
  }
}
