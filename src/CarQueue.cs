/*
 * Releases queued cars one at a time, at most one every waitTimeBetweenCars seconds, by clearing
 * their obstructed flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarQueue:MonoBehaviour
{
	/// <summary>
	/// Static, so AddCar works through any instance; it stays null until Awake, and cars added
	/// before then are dropped.
	/// </summary>
	static Queue<CarController> queue;
	public float waitTimeBetweenCars;
	float waitTimeLeft;

	void Awake()
	{
		queue = new Queue<CarController>();
		waitTimeLeft = waitTimeBetweenCars;
	}

	void Update()
	{
		if(queue == null) {
			return;
		}

		waitTimeLeft -= Time.deltaTime;
		if(waitTimeLeft <= 0) {
			waitTimeLeft = waitTimeBetweenCars;
			if(queue.Count > 0) {
				CarController dequeuedCar = queue.Dequeue();
				dequeuedCar.SetObstructed(false);
			}
		}
	}

	public void AddCar(CarController car)
	{
		if(queue != null) {
			queue.Enqueue(car);
		}
	}
}
