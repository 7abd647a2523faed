using UnityEngine;

// Hands the main scene's inspector fields to the game's statics when the scene starts.
[AddComponentMenu("Interface/SceneSetup")]
public class SceneSetup : MonoBehaviour {
	public CarController[] poorCars, averageCars, richCars, sRichCars;
	public CarQueue carQueue;
	public GUISkin skin;
	public string normalItemsString, normalMarkupString;
	// The scene's Fence and LevelChangingStructure objects.
	public LevelUpdater[] levelUpdaters = new LevelUpdater[0];
	public Texture everythingElse;
	public Texture perfectLarge;
	public AudioClip perfectFanfare;
	public Object firework;
	public AudioClip fireworkSound;

	void Awake() {
		Car.InitializeStatics(poorCars, averageCars, richCars, sRichCars, carQueue);
		GraveyardGUI.InitializeStatics(skin, normalItemsString, normalMarkupString);
		LevelUpdater.InitializeStatics(levelUpdaters);
		GraveyardGUI.everythingElse = everythingElse;
		FuneralNPC.perfectLarge = perfectLarge;
		FuneralNPC.perfectFanfare = perfectFanfare;
		Fireworks.firework = firework;
		Fireworks.sound = fireworkSound;
	}
}
