// The scene files' part of the start: fills the home screen, loading and gameplay scenes with the
// objects and components the game's scenes hold, with blank placeholder art and sounds. The tests
// build on the same pieces.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	public static GamePlayHud hud;
	public static HealthScript player;
	public static MainMenu3D intro;
	public static LevelButtonController levelButton;

	public static GameObject Obj (string name, GameObject parent = null, string tag = "Untagged", bool active = true) {
		var go = new GameObject (name) { tag = tag };
		go.transform.parent = parent?.transform;
		go.SetActive (active);
		return go;
	}

	public static HealthScript Car (string tag, GameObject parent = null) {
		var car = Obj (tag, parent, tag);
		car.AddComponent<RCC_CarControllerV3> ();
		car.AddComponent<RCC_AICarController> ();
		car.AddComponent<EnemyDamage> ();
		car.AddComponent<RadarSystem> ();
		var health = car.AddComponent<HealthScript> ();
		health.startingHealth = 100;
		health.NotDestroyedObjects = Obj ("body", car);
		health.destroyedObjects = Obj ("wreck", car, active: false);
		health.HealthBar = Obj ("bar", car);
		health.SmokeParticle = Obj ("smoke", car, active: false);
		health.Wheel = Obj ("wheel", car);
		health.BackCameraObject = Obj ("back camera", car, active: false);
		return health;
	}

	// The sound manager, with 44 blank clips.
	public static AudioSource Sound () {
		var sound = Obj ("sound", tag: "Sound");
		sound.AddComponent<SoundManager> ().clips = Enumerable.Range (0, 44).Select (i => new AudioClip { name = "clip " + i }).ToArray ();
		return sound.AddComponent<AudioSource> ();
	}

	// The home screen canvas with its three panels.
	public static MainMenuScript Menu () {
		var menu = Obj ("menu", tag: "Menu").AddComponent<MainMenuScript> ();
		menu.mainMenuPanel = Obj ("main", menu.gameObject);
		menu.vehicleSelectionPanel = Obj ("vehicles", menu.gameObject, active: false);
		menu.unlockPanel = Obj ("unlock", menu.gameObject, active: false);
		return menu;
	}

	// The home screen's intro: the main camera following the car that crashes into the other.
	public static MainMenu3D Intro () {
		var camera = Obj ("camera", tag: "MainCamera");
		camera.AddComponent<Camera> ();
		var car = Obj ("car");
		car.AddComponent<RCC_CarControllerV3> ();
		car.AddComponent<RCC_AICarController> ();
		intro = car.AddComponent<MainMenu3D> ();
		intro.AnotherCar = Obj ("other car");
		intro.AnotherCar.transform.position = new Vector3 (5, 0, 0);
		camera.AddComponent<SmoothFollowMainMenu> ().targets = new [] { car.transform, intro.AnotherCar.transform };
		return intro;
	}

	public static void Home () {
		Sound ();
		var menu = Menu ();
		Obj ("menu animation", menu.gameObject).AddComponent<Animator> ().enabled = false;
		var button = Obj ("level 1", menu.mainMenuPanel);
		button.AddComponent<Button> ();
		levelButton = button.AddComponent<LevelButtonController> ();
		levelButton.IsSmallLevel = true;
		levelButton.LevelText = Obj ("number", button).AddComponent<Text> ();
		var locked = Obj ("lock 2", menu.mainMenuPanel).AddComponent<LockedButtonController> ();
		locked.level = 2;
		locked.IsSmallLevel = true;
		locked.menu = menu;
		Intro ();
	}

	public static void Loading () {
		Obj ("loading").AddComponent<Loading> ().LoadingFiller = Obj ("filler").AddComponent<Image> ();
	}

	// The HUD canvas with the timer, the level loader over the given level prefabs, the main
	// camera, the sound manager and the player's car.
	public static void Gameplay (params GameObject[] levels) {
		hud = Obj ("HUD", tag: "Menu").AddComponent<GamePlayHud> ();
		hud.HealthBar = Obj ("health", hud.gameObject).AddComponent<Image> ();
		hud.FailedPanel = Obj ("failed", hud.gameObject, active: false);
		hud.LevelCompletePanel = Obj ("complete", hud.gameObject, active: false);
		hud.Timer = Obj ("timer").AddComponent<CountUp> ();
		var loader = Obj ("loader").AddComponent<LevelLoader> ();
		loader.levelsArray = levels.Select (level => Engine.Prefab (level).transform).ToArray ();
		loader.PlayerPOs = levels.Select ((level, i) => new Vector3 (0, i + 1, 0)).ToArray ();
		loader.menu = hud;
		Obj ("main camera", tag: "MainCamera").AddComponent<Camera> ();
		Sound ();
		player = Car ("Player");
	}

	// Level 1: two enemies, then the garage car and a late car, with a drum and a wooden box.
	public static GameObject Level () {
		var level = Obj ("level 1", tag: "Level");
		var task = level.AddComponent<LevelBaseTask> ();
		task.EnemyWaves = 2;
		task.WaveTask = new [] { 2, 2 };
		task.BackCamera = Obj ("back camera", level, active: false);
		task.GarageCamera = Obj ("garage camera", level, active: false);
		task.GarageDoorAnimation = Obj ("garage door", level).AddComponent<Animator> ();
		task.GarageDoorAnimation.enabled = false;
		var garage = Obj ("garage car", level, active: false);
		var enemy = Car ("Enemy", garage);
		enemy.enabled = enemy.GetComponent<EnemyDamage> ().enabled = false;
		Obj ("garage ramp", garage);
		task.CarAnimation = new [] { garage };
		task.carsWave2 = new [] { Car ("Enemy", level).gameObject };
		task.carsWave2 [0].SetActive (false);
		task.carsWave3 = new GameObject [0];
		Car ("Enemy", level);
		Car ("Enemy", level);
		var drum = Obj ("drum", level, "Drum").AddComponent<ProbesDamage> ();
		drum.Explosion = Obj ("explosion", drum.gameObject, active: false);
		var box = Obj ("box", level, "WoodBox");
		Obj ("pieces", box, active: false);
		Obj ("whole", box);
		box.AddComponent<ProbesDamage> ();
		drum.damage = box.GetComponent<ProbesDamage> ().damage = 25;
		return level;
	}
}
