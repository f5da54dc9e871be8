// The example host: it does the engine's part. It builds the scenes that the scripts name, as the
// engine's scene files would, and reads the player's commands, one a line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every scene change, click and tap goes through Run, so the objects and statics it touches are
/// the same ones the tests inspect afterwards.
/// </summary>
public static class Program {

	/// <summary>
	/// Reads until ReadLine returns null at the end of input; each line is one command followed by
	/// one printed screen.
	/// </summary>
	public static void Main () {
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	public static void Boot () {
		// This builder makes only the object carrying AdsCotroller; Signals later finds it by this
		// exact name.
		Engine.scenes["homemanager"] = () => new GameObject("AdsCotroller").AddComponent<AdsCotroller>();
		Engine.scenes["levelmanager"] = levelmanager;
		Engine.scenes["gamemanager"] = gamemanager;
		// Loading through Run means the frame at its end builds the scene, and the screen is
		// printed like any other command's.
		Run("load homemanager");
	}

	/// <summary>load SCENE, click NAME, tap X Y or wait SECONDS; then prints what the screen shows.</summary>
	public static void Run (string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0]) {
		case "load":
			// This only records the scene name; the Frame call after the switch destroys the old
			// objects and runs the builder.
			Application.LoadLevel(words[1]);
			break;
		case "click":
			// The first object with that name that is also on screen wins, so a button under a
			// disabled canvas can't be clicked.
			var button = Engine.objects.FirstOrDefault(g => g.name == words[1] && OnScreen(g))?.GetComponent<Button>();
			if (button) button.onClick.Invoke();
			else Console.WriteLine("no button " + words[1] + " on screen");
			break;
		case "tap":
			// The tap lasts for exactly one frame, because the flag is cleared again once that
			// frame has run.
			Input.tapped = true;
			Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
			break;
		case "wait":
			// The loop runs seconds × 60 − 1 frames and the Frame below adds one more; for "wait
			// 1" that is 59 + 1 = 60 frames, and at timeScale 1 each adds 1/60 s, so one second
			// passes.
			for (var i = 1; i < Number(words[1]) * 60; i++) Engine.Frame();
			break;
		default:
			// An unknown command runs no frame and prints no screen.
			Console.WriteLine("commands: load SCENE, click NAME, tap X Y, wait SECONDS");
			return;
		}
		// A scene just loaded gets its first frame before it shows.
		if (Engine.Frame()) Engine.Frame();
		Input.tapped = false;
		Show();
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same way on every machine.
	/// </summary>
	static float Number (string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>Active, with its own and its parents' canvases enabled.</summary>
	static bool OnScreen (GameObject g) {
		// Walks from the object up through its parents; one disabled Canvas on the way hides it,
		// even when every object is active.
		for (var t = g.transform; t; t = t.parent) if (t.GetComponent<Canvas>() && !t.GetComponent<Canvas>().enabled) return false;
		return g.activeInHierarchy;
	}

	static void Show () {
		var shown = "[" + Application.loadedLevelName + "]";
		foreach (var g in Engine.objects.Where(OnScreen)) {
			if (g.GetComponent<Canvas>()) shown += " screen " + g.name + ";";
			if (g.GetComponent<Text>()) shown += " " + g.name + " \"" + g.GetComponent<Text>().text + "\";";
			// The lockicon sits under lockimageN, so the parent's name is printed, giving e.g.
			// "lockimage2 locked;".
			if (g.name == "lockicon") shown += " " + g.transform.parent.name + " locked;";
			if (g.name.StartsWith("scenery") || g.name == "bloodimg") shown += " " + g.name + " shows;";
			if (g.tag == "zombie") {
				var p = Camera.main.WorldToScreenPoint(g.transform.position);
				// The zombie's screen position is rounded to whole pixels, and its Animation
				// component's current clip is shown.
				shown += string.Format(CultureInfo.InvariantCulture, " zombie {0} at {1:0} {2:0};", g.GetComponent<Animation>().playing, p.x, p.y);
			}
		}
		Console.WriteLine(shown);
		if (Application.loadedLevelName != "gamemanager") return;
		var player = GameObject.FindWithTag("Player");
		var c = Camera.main.transform.position;
		// Once the player object is destroyed, FindWithTag no longer returns it, so the health
		// field shows "none".
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  camera {0} {1} {2}; bullets {3}; kills {4}/{5}; player health {6}",
			c.x, c.y, c.z, GameController.bulletcount, GameController.zombieprefcount, GameController.death, player ? player.GetComponent<Health>().health.ToString(CultureInfo.InvariantCulture) : "none"));
	}

	static T Make<T> (string name, GameObject parent = null) where T : Component, new() {
		var g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		return g.AddComponent<T>();
	}

	/// <summary>Receives the signals: the ad manager that homemanager started and keeps.</summary>
	static SignalSender Signals () { return new SignalSender { receivers = new[] { GameObject.Find("AdsCotroller") } }; }

	/// <summary>
	/// Ten buttons level1…level10 and ten lock images, each holding a lockicon child that Show
	/// reports while the image is active.
	/// </summary>
	static void levelmanager () {
		var menu = Make<levelclickmanager>("levelclickmanager");
		menu.btnlevel = new Button[10];
		menu.lockimages = new GameObject[10];
		for (var i = 0; i < 10; i++) {
			menu.btnlevel[i] = Make<Button>("level" + (i + 1));
			menu.lockimages[i] = new GameObject("lockimage" + (i + 1));
			new GameObject("lockicon").transform.parent = menu.lockimages[i].transform;
		}
		menu.btn_back = Make<Button>("btn_back");
		menu.damageSignals = Signals();
	}

	static void gamemanager () {
		var game = Make<GameController>("GameController");
		game.levelcompleted = Make<Canvas>("levelcompleted").gameObject;
		game.levelfail = Make<Canvas>("levelfail").gameObject;
		game.levelpuase = Make<Canvas>("levelpuase").gameObject;
		// All three result screens start disabled, so their buttons and texts stay off screen
		// until GameController enables a canvas.
		foreach (var screen in new[] { game.levelcompleted, game.levelfail, game.levelpuase }) screen.GetComponent<Canvas>().enabled = false;
		game.btn_com_home = Make<Button>("btn_com_home", game.levelcompleted);
		game.btn_next = Make<Button>("btn_next", game.levelcompleted);
		game.btn_go_home = Make<Button>("btn_go_home", game.levelfail);
		game.btn_go_retry = Make<Button>("btn_go_retry", game.levelfail);
		game.txtfailed = Make<Text>("txtfailed", game.levelfail);
		game.btn_pus_retry = Make<Button>("btn_pus_retry", game.levelpuase);
		game.btn_pus_home = Make<Button>("btn_pus_home", game.levelpuase);
		game.btn_pus_play = Make<Button>("btn_pus_play", game.levelpuase);
		game.btn_pause = Make<Button>("btn_pause");
		game.txtgameover = Make<Text>("txtgameover");
		game.bloodimg = new GameObject("bloodimg");
		game.bloodimg.SetActive(false);
		game.activeobject = new GameObject[10];
		for (var i = 0; i < 10; i++) {
			game.activeobject[i] = new GameObject("scenery" + (i + 1));
			game.activeobject[i].SetActive(false);
		}
		game.damageSignals = Signals();
		Make<scoringdata>("scoringdata").txtscore = Make<Text>("txtscore");

		// The spawn points are children of the camera, so their positions follow wherever the
		// level places it.
		var camera = Make<Camera>("Main Camera").gameObject;
		camera.AddComponent<shootzombie>();
		var points = new[] { new Vector3(-6, 0, 18), new Vector3(0, 0, 25), new Vector3(6, 0, 15) }.Select(p => {
			var point = new GameObject("spawnpoint").transform;
			point.parent = camera.transform;
			point.localPosition = p;
			return point;
		}).ToArray();
		var health = Make<Health>("player", camera);
		health.gameObject.tag = "Player";
		health.bloodimg = game.bloodimg;
		// At 0.01 health, the first damage the player takes destroys it.
		health.health = 0.01f;
		var trigger = Make<trigerdestroy>("trigger", health.gameObject);
		trigger.dieSignals = Signals();
		var area = trigger.gameObject.AddComponent<Collider>();
		area.isTrigger = true;
		// The trigger sits at the player's position; a zombie (radius 1) stopping 4 units away is
		// closer than 3.5 + 1 = 4.5, so it enters.
		area.radius = 3.5f;

		var zombie = new GameObject("zombie") { tag = "zombie", layer = LayerMask.NameToLayer("Enemies") };
		// Taken out of the scene, the template zombie neither updates nor shows; the spawner
		// receives it as zombiepref.
		Engine.KeepOut(zombie);
		zombie.AddComponent<Collider>().radius = 1;
		var walker = zombie.AddComponent<movingzombie>();
		walker.agent = zombie.AddComponent<NavMeshAgent>();
		walker.agent.stoppingDistance = 4;
		walker.anim = zombie.AddComponent<Animation>();
		var spawner = Make<spwamingobjectlevel>("spwamingobjectlevel");
		spawner.objectspwam = points;
		spawner.zombiepref = zombie;
	}
}
