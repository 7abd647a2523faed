/*
 * Delivery car NPC: once its dialog opens, it closes it and opens the buy menu instead, and it
 * shows a van tip on arrival.
 */
using UnityEngine;

[AddComponentMenu("Scripts/DeliveryNPC")]
public class DeliveryNPC:CarNPC
{
	public override void Leave()
	{
		Destroy(gameObject);
		CloseDialog();
		Alerts.Disable(drivewayIcon);
	}

	public void OnGUI()
	{
		if(!showDialog) {
			return;
		}

		CloseDialog();
		BuyMenu.instance.Open();
	}

	public override void OnArrival()
	{
		if(car) {
			Alerts.Enable(drivewayIcon, car.icon, car.spawnLocation);
		}
		Tutorials.ShowTip("van");
	}
}
