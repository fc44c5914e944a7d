// The host's part, which Unity plays in the real game: builds each scene from the scripts in src/,
// wires their fields as the scene would, runs the frame loop and turns typed lines into input.
// Art, sounds and animations are blank placeholders.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public static class Game
{
	/// <summary>
	/// Printed when no command matches its guard or when a number given to aim or wait does not
	/// parse.
	/// </summary>
	const string Usage = "usage: press NAME | click | aim X Y Z | wait SECONDS | target found|lost | set NAME on|off | show NAME";

	public static void Main()
	{
		// Makes float formatting, such as the F2 numbers in the show output, use a dot whatever
		// the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Register();
		Engine.Load(0);
		for (string line; (line = Console.ReadLine()) != null; )
		{
			// Only FormatException is caught here, so any other exception thrown by a command ends
			// Main.
			try { Do(line); }
			catch (FormatException) { Console.WriteLine(Usage); }
			// After every line, lists each active object whose Text is not empty as "[name] text",
			// all on one line; empty labels and objects under a prefab or an inactive parent are
			// left out.
			Console.WriteLine("screen:" + string.Join("", Engine.Objects().Where(g => g.activeInHierarchy && g.GetComponent<Text>() && g.GetComponent<Text>().text != "")
				.Select(g => $"  [{g.name}] {g.GetComponent<Text>().text}")));
		}
	}

	public static void Register()
	{
		Engine.Register(0, "Menu", BuildMenu);
		Engine.Register(1, "Zombies", BuildZombieGame);
		Engine.Register(2, "Sniper", BuildSniperGame);
	}

	public static void Do(string line)
	{
		// Runs of spaces count as one, so words[0] is the command and words[1] its first argument.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : "";
		// The first object of that name in tree order, inactive and prefab ones included; copies
		// made by Instantiate carry "(Clone)" in their names, so they only match under that name.
		GameObject named = Engine.Objects().FirstOrDefault(g => g.name == arg);
		switch (words.FirstOrDefault())
		{
			// An inactive object, or one without a Button, falls through to default; after the
			// listeners, one frame runs so that any Destroy or LoadLevel they ask for takes
			// effect.
			case "press" when named && named.activeInHierarchy && named.GetComponent<Button>():
				named.GetComponent<Button>().onClick.Invoke();
				Engine.Frame();
				break;
			// Engine.Click marks the button for the next frame only, so GetMouseButtonDown(0) is
			// true during exactly the frame run here.
			case "click":
				Engine.Click();
				Engine.Frame();
				break;
			// No frame runs, so scripts first see the new aim on the next press, click or wait.
			case "aim" when words.Length == 4:
				Camera.main.transform.LookAt(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture)));
				break;
			// Runs seconds / 0.02 frames, rounded: wait 1 runs 50 frames, wait 0.005 runs none.
			case "wait" when words.Length == 2:
				Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			// Uses the first TrackableBehaviour on an active object, which only the zombie scene
			// builds; each registered handler hears the previous status and the new one.
			case "target" when arg == "found" || arg == "lost":
				UnityEngine.Object.FindObjectOfType<TrackableBehaviour>().OnTrackerUpdate(arg == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
				break;
			// Any third word other than "on" turns the object off, and SetActive sends OnEnable or
			// OnDisable at once, before any frame.
			case "set" when named && words.Length == 3:
				named.SetActive(words[2] == "on");
				break;
			// activeSelf is the object's own flag, not its parents'; fields inherited from Object,
			// such as name, are left out of the component lines.
			case "show" when named:
				Console.WriteLine($"{named.name}: active {named.activeSelf}, position {named.transform.position}, angles {named.transform.localEulerAngles}");
				foreach (Component c in named.GetComponents<Component>().Where(c => !(c is Transform)))
					Console.WriteLine($"  {c.GetType().Name}: " + string.Join(", ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType != typeof(UnityEngine.Object)).Select(f => f.Name + " " + Format(f.GetValue(c)))));
				break;
			default:
				Console.WriteLine(Usage);
				break;
		}
	}

	/// <summary>
	/// Case order matters: Material before UnityEngine.Object so its values print, Component before
	/// Object so a reference shows its object's name, string before IEnumerable so text is not
	/// split into characters; an empty Material named "Skybox" prints "Skybox []".
	/// </summary>
	static string Format(object value) => value switch
	{
		null => "null",
		Material m => m.name + " " + Format(m.values),
		Component c => c.gameObject.name,
		UnityEngine.Object o => o.name,
		string s => s,
		IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
		_ => value.ToString(),
	};

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position, so x, y and z are local to it.
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A template that Instantiate copies; it does not run in the scene.
	static GameObject Prefab(string name)
	{
		// Children added later count as inactive too, since activeInHierarchy climbs to this root.
		GameObject go = Make(name);
		Engine.Prefab(go);
		return go;
	}

	static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

	static Button Button(string name, GameObject parent, Action onClick)
	{
		Button button = Make(name, parent).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	static GameObject MainCamera(string name, float x, float y, float z)
	{
		GameObject camera = Make(name, null, x, y, z);
		// The tag lets Camera.main find this camera, which the aim command turns.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	static void BuildMenu()
	{
		MainCamera("MainCamera", 0, 1, -10);
		UI_Menu menu = Make("Menu").AddComponent<UI_Menu>();
		menu.gameObject.AddComponent<AudioSource>();
		menu.m_Outro = Make("Outro");
		menu.m_Outro.AddComponent<Animation>();
		Menu_LoadLevel loader = Make("Loader").AddComponent<Menu_LoadLevel>();
		Audio_PlayClip music = Make("Music").AddComponent<Audio_PlayClip>();
		music.gameObject.AddComponent<AudioSource>();
		GameObject canvas = Make("Canvas");
		Button("Start", canvas, menu.StartApp);
		Button("HowTo", canvas, menu.HowTo);
		Button("WhoAreWe", canvas, menu.WhoAreWe);
		Button("Back", canvas, menu.BackToMainMenu);
		Button("Zombies", canvas, () => loader.LoadLevel(1));
		Button("Sniper", canvas, () => loader.LoadLevel(2));
		Button("Sound", canvas, music.PlayAudioClip);

		Make("Fog", null, 0, 0, 20).AddComponent<Fog>().gameObject.AddComponent<Renderer>();
		Make("Logo", null, 0, 3, 5).AddComponent<LookAtLerp>();
		Motion_Sinus sinus = Make("Sinus", null, 0, 0, 5).AddComponent<Motion_Sinus>();
		sinus.m_Frequency = new Vector3(1, 1, 1);
		sinus.m_Range = new Vector3(0, 0, 1);
		// One Material goes to both RenderSettings and the Skybox renderer, so a change through
		// either shows in both.
		RenderSettings.skybox = new Material { name = "Skybox" };
		Make("Skybox").AddComponent<Skybox_Rotate>().gameObject.AddComponent<Renderer>().material = RenderSettings.skybox;
	}

	static void BuildZombieGame()
	{
		MainCamera("ARCamera", 0, 12, -8);
		GameObject target = Make("ImageTarget");
		target.AddComponent<TrackableBehaviour>().TrackableName = "Target";
		Game1TrackableEventHandler handler = target.AddComponent<Game1TrackableEventHandler>();
		target.AddComponent<AudioSource>();
		target.AddComponent<Renderer>();
		Make("Light", target, 0, 10, 0).AddComponent<Light>();
		GameObject car = Make("Car", target);
		CarScript carScript = car.AddComponent<CarScript>();
		// Against a zombie copy's default radius of 0.5, the two touch, and OnTriggerEnter fires,
		// once their centres are closer than 2.
		car.AddComponent<SphereCollider>().radius = 1.5f;
		car.AddComponent<Renderer>();
		carScript.m_Smoke = Make("Smoke", car);
		carScript.m_SmokeHeavy = Make("SmokeHeavy", car);
		carScript.m_Fire = Make("Fire", car);
		GameObject group = Make("ZombieGroup", target);

		// Backbone and Body are children of this template, so each copy's Zombie_Clearing points
		// at the copy's own parts.
		GameObject ragdoll = Prefab("Ragdoll");
		Zombie_Clearing clearing = ragdoll.AddComponent<Zombie_Clearing>();
		clearing.m_BackBone = Make("Backbone", ragdoll).AddComponent<Rigidbody>();
		clearing.m_ZombieMeshRenderer = Make("Body", ragdoll).AddComponent<SkinnedMeshRenderer>();
		GameObject zombie = Prefab("Zombie");
		Zombies zombies = zombie.AddComponent<Zombies>();
		zombie.AddComponent<Animator>();
		zombie.AddComponent<SphereCollider>();
		zombies.m_Walking = true;
		zombies.m_PlaybackSpeed = 1;
		// The ragdoll template lies outside the zombie's hierarchy, so every zombie copy keeps
		// this same reference, while m_ZombieMeshRenderer is remapped to each copy's Body.
		zombies.m_ZombieRagdollPrefab = ragdoll;
		zombies.m_ZombieMeshRenderer = Make("Body", zombie).AddComponent<SkinnedMeshRenderer>();
		// Instantiate clones this array for each copy, but the two materials inside stay shared.
		zombies.m_ZombieMaterials = new[] { new Material { name = "Skin1" }, new Material { name = "Skin2" } };

		Zombie_Spawner spawner = Make("Spawner", target, 3, 0, 4).AddComponent<Zombie_Spawner>();
		spawner.m_ZombiePrefab = zombie;
		spawner.m_ZombieGroup = group;
		spawner.m_Target = car;

		handler.m_GameCanvas = Make("Canvas");
		PlayerScript player = Make("Player").AddComponent<PlayerScript>();
		player.gameObject.AddComponent<AudioSource>();
		player.m_CarScript = carScript;
		player.m_ZombieGroup = group;
		player.GameAliveUI = Make("GameAliveUI", handler.m_GameCanvas);
		player.healthtextgameobject = Label("Health", player.GameAliveUI).gameObject;
		player.scoretextgameobject = Label("Score", player.GameAliveUI).gameObject;
		player.m_Crosshair = Make("Crosshair", player.GameAliveUI);
		Button("Shoot", player.GameAliveUI, player.Shoot);
		player.GameOverUI = Make("GameOverUI", handler.m_GameCanvas);
		player.m_endScoreText = Label("EndScore", player.GameOverUI).gameObject;
		Button("Restart", player.GameOverUI, player.Restart);
		Button("Menu", player.GameOverUI, player.ToMainMenu);
		// Hidden at build, so EndScore, Restart and Menu neither show on screen nor answer press
		// until something activates this object.
		player.GameOverUI.SetActive(false);
	}

	static void BuildSniperGame()
	{
		MainCamera("MainCamera", 0, 1, -10);
		GameObject hud = Make("HUD");
		Sniper_Player player = Make("Player", null, 0, 1, -10).AddComponent<Sniper_Player>();
		player.m_PlayerHealth = Label("Health", hud);
		player.m_PlayerScore = Label("Score", hud);
		player.m_PlayerHighScore = Label("Highscore", hud);
		player.m_PlayerHit = Make("Hit", hud).AddComponent<GUITexture>();
		player.m_PlayerHit.color = new Color(1, 0, 0, 0);
		player.m_SoundEmitter = player.gameObject.AddComponent<AudioSource>();
		player.m_ShootSound = new AudioClip { name = "Shot" };
		player.m_HelicopterSound = Make("Helicopter").AddComponent<AudioSource>();
		player.music = Make("Music").AddComponent<AudioSource>();
		player.m_BulletTrail = Prefab("BulletTrail");
		player.m_BulletTrail.AddComponent<LineRenderer>();
		Sniper_BulletTrail trail = player.m_BulletTrail.AddComponent<Sniper_BulletTrail>();
		// The AudioSource sits on the template, so each copy's m_Audio becomes that copy's own
		// source, while the Whizz clip is shared.
		trail.m_Audio = player.m_BulletTrail.AddComponent<AudioSource>();
		trail.m_PlayOnCreate = new AudioClip { name = "Whizz" };
		player.m_Deadguy = Prefab("Deadguy");
		player.m_Deadguy.AddComponent<Renderer>();

		GameObject manager = Make("Manager");
		Sniper_GameManager game = manager.AddComponent<Sniper_GameManager>();
		game.m_GameOverScore = Label("GameOver", hud);
		game.m_GameOverOpnieuw = Button("Opnieuw", hud, game.OnRestart);
		Sniper_Spawner spawner = Make("Spawner", manager, 0, 0, 10).AddComponent<Sniper_Spawner>();
		// Raycast and Triggers skip the template because it is never active; its copies are hit
		// within 1 unit of their centre.
		spawner.m_Enemy = Prefab("Enemy");
		spawner.m_Enemy.tag = "Enemy";
		spawner.m_Enemy.AddComponent<SphereCollider>().radius = 1;
		spawner.m_Enemy.AddComponent<Sniper_Enemy>();
		// With the spawner at (0, 0, 10) under an unmoved manager, the three points lie at (-4, 0,
		// 10), (0, 0, 10) and (4, 2, 10) in world space.
		Make("Point1", spawner.gameObject, -4, 0, 0);
		Make("Point2", spawner.gameObject, 0, 0, 0);
		Make("Point3", spawner.gameObject, 4, 2, 0);
	}
}
