/*
 * NPC placed by a car; on arrival it shows a driveway alert at the car's spawn spot, and Leave
 * frees the road and removes the NPC and its alert.
 */
using UnityEngine;

[AddComponentMenu("Scripts/DialogNPC")]
public class CarNPC:DialogNPC
{
	public CarController car;
	public DrivewayIcon drivewayIcon;

	public virtual void Leave()
	{
		JobScheduler.roadInUse = false;
		Destroy(gameObject);
		CloseDialog();
		Alerts.Disable(drivewayIcon);
	}

	public virtual void OnArrival()
	{
		if(car) {
			Alerts.Enable(drivewayIcon, car.icon, car.spawnLocation);
		}
	}
}
