using UnityEngine;

// The jobs part of the main scene: the business (JobManager, JobScheduler), the car queue and the car prefabs, a
// road for each kind of visitor, the driveway buttons, the delivery van's shop and the game's end. A visitor's
// car parks on the top row at its road's x and its NPC gets out on the square to the car's right.
public static partial class MainScene {
	public static JobManager jobManager;
	public static JobScheduler jobScheduler;

	static partial void Jobs() {
		CarQueue queue = Scenes.Add<CarQueue>("Car Queue");
		queue.waitTimeBetweenCars = 3;
		setup.carQueue = queue;
		setup.poorCars = new CarController[] { CarPrefab("Old car") };
		setup.averageCars = new CarController[] { CarPrefab("Family car") };
		setup.richCars = new CarController[] { CarPrefab("Sedan") };
		setup.sRichCars = new CarController[] { CarPrefab("Limousine") };

		jobManager = Scenes.Add<JobManager>("Job Manager");
		jobManager.jobTypeDef = new JobTypeDef[] { Prices(50, 100), Prices(100, 200), Prices(200, 400), Prices(400, 800) };
		jobManager.noGraveReport = Subject("No grave", "There was no grave for our loved one.");
		jobManager.tooCheapReport = Subject("Too cheap", "The grave is not worth what we asked for.");
		jobManager.notReachableReport = Subject("Unreachable", "We could not reach the grave.");
		jobManager.spaceReport = Subject("Space", "The grave has room around it.");
		jobManager.pathReport = Subject("Path", "A path leads to the grave.");
		jobManager.unconnectedPathReport = Subject("Unconnected path", "The path by the grave leads nowhere.");
		jobManager.normalReport = Subject("Everything else", "Everything else around the grave.");
		jobManager.zombiesReport = Subject("Zombies", "We saw a zombie at the funeral!");
		jobManager.perfectGraveReport = Subject("Perfect grave", "A perfect grave! Here is a tip.");
		jobManager.redX = Scenes.Blank("Red X");
		jobManager.checkMark = Scenes.Blank("Check mark");
		jobManager.funeral = Host.Prefab("Funeral").AddComponent<Funeral>();
		jobManager.funeral.funeralgoer = Host.Prefab("Funeralgoer").AddComponent<Funeralgoer>();
		jobManager.funeral.funeralgoer.gameObject.AddComponent<Collider>().isTrigger = true;

		jobScheduler = jobManager.gameObject.AddComponent<JobScheduler>();
		jobScheduler.names = new string[] { "Grandma Smith", "Uncle Bert", "Old Mr. Jones", "Aunt Edna" };
		jobScheduler.likeableItems = itemTypes.FindAll(t => t.fullName == "Tree" || t.fullName == "Flowers").ToArray();
		SquareItemType angel = ItemType("Angel statue", StockCategory.Structure, false);
		angel.magic = true;
		angel.value = 40;
		// A family judges the SquareItems round its grave: each thing to place gets a model that Grid.PlaceItem puts there.
		foreach (SquareItemType type in itemTypes) {
			if (!type.prefab && type.category != StockCategory.None) {
				type.prefab = Host.Prefab(type.fullName + " model");
			}
		}
		jobScheduler.roads = new CarPath[5];
		jobScheduler.npcs = new SquareItemType[5];
		jobScheduler.spots = new IntVector2[5];
		int[] parking = { 4, 6, 11, 13 };
		for (int i = 0; i < parking.Length; i++) {
			jobScheduler.roads[i] = Road((DrivewayIcon)i + " road", parking[i]);
			jobScheduler.spots[i] = new IntVector2(parking[i] + 1, 19);
		}
		jobScheduler.npcs[0] = Visitor<JobNPC>("Job visitor", DrivewayIcon.Job, "Good day. We have come about a funeral.");
		jobScheduler.npcs[1] = Visitor<DeliveryNPC>("Delivery man", DrivewayIcon.Delivery, "Delivery!");
		jobScheduler.npcs[2] = Visitor<FuneralNPC>("Mourner", DrivewayIcon.Funeral, "");
		jobScheduler.npcs[3] = Visitor<EndGameNPC>("Mayor", DrivewayIcon.EndGame, "Your graveyard is the finest in the land.");
		jobScheduler.deliveryVan = CarPrefab("Delivery van");
		jobScheduler.endGameCar = CarPrefab("Mayor's car");

		Alerts alerts = Scenes.Add<Alerts>("Alerts");
		alerts.enabledIcons = new bool[5];
		alerts.icons = new Texture2D[5];
		alerts.npcLocations = new Vector2[5];
		alerts.cashSymbol = Scenes.Blank("Cash symbol");
		alerts.angrySymbol = Scenes.Blank("Angry symbol");
		alerts.visitNPCButtonStyle = new GUIStyle { name = "VisitNPC" };

		Scenes.Add<BuyMenu>("Buy Menu");
		EndgameManager endgame = Scenes.Add<EndgameManager>("Endgame Manager");
		endgame.endGameMenu = Host.Prefab("End Game Menu").AddComponent<EndGameMenu>();
		endgame.endGameMenu.graveyardGUI = skin;
		endgame.endGameMenu.delay = 1;
	}

	static JobTypeDef Prices(int lower, int upper) {
		return new JobTypeDef { lowerPrice = lower, upperPrice = upper };
	}

	static ReportSubject Subject(string name, string description) {
		return new ReportSubject { fullName = name, description = description, icon = Scenes.Blank(name + " icon") };
	}

	// A car with a bumper trigger in front that stops it while the player stands there.
	static CarController CarPrefab(string name) {
		GameObject car = new GameObject(name);
		CarController controller = car.AddComponent<CarController>();
		controller.speed = 4;
		// Turns at once, so the bumper never sweeps over the player beside it as the car turns round to leave.
		controller.turningRate = 100000;
		controller.icon = Scenes.Blank(name + " icon");
		controller.arrivalSound = Clip(name + " horn");
		controller.volume = 1;
		car.AddComponent<Collider>().size = new Vector3(1, 1, 2);
		Collider bumper = Child("Bumper", car.transform, new Vector3(0, 0, 1.4f)).AddComponent<Collider>();
		bumper.isTrigger = true;
		bumper.size = new Vector3(0.8f, 1, 0.8f);
		controller.pauseCarMove = bumper.gameObject.AddComponent<PauseCarMove>();
		controller.pauseCarMove.parentCarController = controller;
		Host.MakePrefab(car);
		return controller;
	}

	// From the road's left end along the road above the grid, into the top row at x (where it waits), out and away.
	static CarPath Road(string name, int x) {
		CarPath road = Scenes.Add<CarPath>(name);
		Vector3[] points = { new Vector3(-3, 0, 21), new Vector3(x, 0, 21), new Vector3(x, 0, 19), new Vector3(x, 0, 21), new Vector3(23, 0, 21) };
		road.path = new CarNode[points.Length];
		for (int i = 0; i < points.Length; i++) {
			road.path[i] = Child("Node " + i, road.transform, points[i]).AddComponent<CarNode>();
		}
		road.path[2].wait = true;
		road.unpassableArea = new Rect(x, 19, 1, 1);
		return road;
	}

	// A visitor's item type: not among the grid's types, so a save never brings one back without its car.
	static SquareItemType Visitor<T>(string name, DrivewayIcon icon, string text) where T : CarNPC {
		T npc = Host.Prefab(name).AddComponent<T>();
		npc.drivewayIcon = icon;
		npc.text = text;
		SquareItemType type = Host.Prefab(name + " type").AddComponent<SquareItemType>();
		type.fullName = type.shortName = name;
		type.prefab = npc.gameObject;
		return type;
	}
}
