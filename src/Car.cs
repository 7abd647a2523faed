/*
 * Holds static pools of car prefabs by wealth tier and the shared CarQueue, set through
 * InitializeStatics, and spawns cars from them. SpawnCar clones a prefab at the first node of a
 * path, records which NPC to place and where, and queues the car so that CarQueue releases it
 * later.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Car")]
public class Car:MonoBehaviour
{
	public static CarController[] poorCars;
	public static CarController[] averageCars;
	public static CarController[] richCars;
	public static CarController[] sRichCars;

	public static CarQueue carQueue;

	/// <summary>
	/// jobType 0 to 3 picks the poor, average, rich or sRich pool; any other value falls back to
	/// average.
	/// </summary>
	public static CarController RandomCar(int jobType)
	{
		switch(jobType)
		{
		case 0:
			return poorCars[Randomx.Index(poorCars.Length)];
		case 1:
			return averageCars[Randomx.Index(averageCars.Length)];
		case 2:
			return richCars[Randomx.Index(richCars.Length)];
		case 3:
			return sRichCars[Randomx.Index(sRichCars.Length)];
		default:
			return averageCars[Randomx.Index(averageCars.Length)];
		}
	}

	public static void InitializeStatics(CarController[] poorCars, CarController[] averageCars, CarController[] richCars, CarController[] sRichCars, CarQueue carQueue)
	{
		Car.poorCars = poorCars;
		Car.averageCars = averageCars;
		Car.richCars = richCars;
		Car.sRichCars = sRichCars;
		Car.carQueue = carQueue;
	}

	public static CarController SpawnCar(CarController car, CarPath carPath, SquareItemType npc, IntVector2 npcLocation)
	{
		CarController moveCar = Instantiate(car, carPath.path[0].transform.position - Vector3.forward * 0.01f, carPath.path[0].transform.rotation) as CarController;
		moveCar.carPath = carPath;
		moveCar.spawningNPC = npc;
		moveCar.spawnLocation = npcLocation;

		carQueue.AddCar(moveCar);

		return moveCar;
	}
}
