/*
 * Drives the game through Program.Run, with the same commands a player types, and checks the
 * printed screen lines, GameController's and scoringdata's static counters, PlayerPrefs and the
 * camera's position. The static constructor boots the program once and keeps what Boot printed.
 * Before each test, the instance constructor clears PlayerPrefs and restores timeScale, and the
 * test then loads the scene it needs. Capture redirects Console.Out around an action and returns
 * what it printed, so every screen assertion works on text. Tap and Win aim at zombies through the
 * camera's projection by turning a world position into a tap command.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, and AdsCotroller keeps its first manager for the whole run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the game does, through the example host as its start joins the scripts.</summary>
public class gameplay {

	/// <summary>
	/// Boot's output from the one start, which the ad test checks.
	/// </summary>
	static readonly string started;

	// The program starts once, as its start does; each test then loads the scene it needs.
	static gameplay () { started = Capture(Program.Boot); }

	/// <summary>
	/// A test that paused the game or saved progress must not leak that into the next test.
	/// </summary>
	public gameplay () {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
	}

	/// <summary>
	/// The console is restored even when the action throws, so a failing test leaves later output
	/// visible.
	/// </summary>
	static string Capture (Action action) {
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(console); }
		return output.ToString();
	}

	static string Run (params string[] commands) { return Capture(() => { foreach (var c in commands) Program.Run(c); }); }

	[Fact]
	public void ads_manager_stays_shows_and_replaces_its_ads () {
		Assert.Contains("ad: banner loaded\nad: banner hidden\nad: interstitial loaded\n", started);
		var manager = GameObject.Find("AdsCotroller");
		Run("load levelmanager", "load homemanager");
		Assert.Same(manager, GameObject.Find("AdsCotroller"));
		Assert.Single(Engine.objects, g => g.name == "AdsCotroller");

		Assert.Equal("ad: banner shows\nad: banner hidden\n", Capture(() => { AdsCotroller.ShowAdsBnner(); AdsCotroller.HideAds(); }));
		var shown = "ad: interstitial shows, and the viewer closes it\nad: interstitial destroyed\nad: interstitial loaded\n";
		// The Replace drops that one fixed line so that only ad lines are compared; the block
		// appears twice, once from ShowAds and once from the signal.
		Assert.Equal(shown + shown, Capture(() => { AdsCotroller.ShowAds(); manager.SendMessage("OnSignal"); }).Replace("deffgjgftygh\n", ""));
		Assert.Equal("ad: banner destroyed\nad: interstitial destroyed\n", Capture(AdsCotroller.DestroyAds));
		Assert.DoesNotContain("ad:", Capture(AdsCotroller.ShowAds));

		// A fresh manager, so that the other tests have ads again.
		typeof(AdsCotroller).GetField("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
		Run("load homemanager");
	}

	[Fact]
	public void locks_follow_saved_progress () {
		var shown = Run("load levelmanager");
		Assert.DoesNotContain("lockimage1 locked", shown);
		Assert.Contains("lockimage2 locked", shown);
		PlayerPrefs.SetInt("levelcomp", 3);
		shown = Run("load levelmanager");
		Assert.DoesNotContain("lockimage3 locked", shown);
		// With "levelcomp" at 3, levels 1 to 3 are open and levels 4 to 10 each show their lock.
		Assert.Contains("lockimage4 locked; lockimage5 locked; lockimage6 locked; lockimage7 locked; lockimage8 locked; lockimage9 locked; lockimage10 locked;", shown);
		// After level 10 is won and Next pressed, "levelcomp" is 11.
		PlayerPrefs.SetInt("levelcomp", 11);
		Assert.DoesNotContain("Exception", Run("load levelmanager"));
	}

	[Fact]
	public void level_buttons_start_open_levels_only_and_back_goes_home () {
		PlayerPrefs.SetInt("levelcomp", 6);
		Run("load levelmanager");
		// With "levelcomp" at 6, level 7 is locked: clicking it shows no ad, stays on the menu and
		// saves no level.
		Assert.DoesNotContain("ad:", Run("click level7"));
		Assert.Equal("levelmanager", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("level"));

		var shown = Run("click level6");
		Assert.Contains("gameobjectnamelockimage6", shown);
		Assert.Contains("ad: interstitial shows", shown);
		Assert.Equal(6, PlayerPrefs.GetInt("level"));
		Assert.Equal("gamemanager", Application.loadedLevelName);

		Run("load levelmanager", "click btn_back");
		Assert.Equal("homemanager", Application.loadedLevelName);
	}

	[Fact]
	public void level_set_up_places_the_camera_and_sets_the_quota () {
		PlayerPrefs.SetInt("level", 4);
		var shown = Run("load gamemanager");
		Assert.Contains("ad: interstitial shows", shown);
		Assert.Equal(new Vector3(-8.68f, 1.75f, -88.13f), Camera.main.transform.position);
		// Level 4 sets a quota of 7 kills and 19 bullets.
		Assert.Equal((7, 19), (GameController.death, GameController.bulletcount));
		Assert.Contains("scenery4 shows; txtscore \"0/7\"", shown);
		Assert.Single(Engine.objects, g => g.name.StartsWith("scenery") && g.activeSelf);
	}

	[Fact]
	public void pause_stops_time_until_play_and_home_sets_it_running () {
		PlayerPrefs.SetInt("level", 1);
		Run("load gamemanager");
		Assert.Contains("screen levelpuase", Run("click btn_pause"));
		var time = Time.time;
		Run("wait 1");
		// While paused, deltaTime is timeScale / 60 = 0, so 60 frames add no time.
		Assert.Equal(time, Time.time);
		Assert.DoesNotContain("screen levelpuase", Run("click btn_pus_play"));
		Assert.Equal(1, Time.timeScale);

		// The tap made while paused still spends a bullet (19); retry reloads the level with 20
		// and timeScale back at 1.
		Run("click btn_pause", "tap 10 10", "click btn_pus_retry");
		Assert.Equal((1f, 20), (Time.timeScale, GameController.bulletcount));
		time = Time.time;
		Assert.DoesNotContain("screen levelpuase", Run("wait 1"));
		// Sixty additions of 1/60 accumulate float error, hence the tolerance.
		Assert.Equal(time + 1, Time.time, 0.01f);

		Run("click btn_pause", "click btn_pus_home");
		Assert.Equal(("homemanager", 1f), (Application.loadedLevelName, Time.timeScale));
	}

	/// <summary>
	/// Projects the target onto the screen and taps there, so the camera's ray through that pixel
	/// meets the target's collider.
	/// </summary>
	static string Tap (GameObject target) {
		var point = Camera.main.WorldToScreenPoint(target.transform.position);
		return Run(FormattableString.Invariant($"tap {point.x} {point.y}"));
	}

	[Fact]
	public void zombies_spawn_one_every_8_seconds_up_to_the_quota () {
		PlayerPrefs.SetInt("level", 1);
		Run("load gamemanager");
		// Full health keeps the player alive while zombies gather over the 48 seconds below.
		GameObject.FindWithTag("Player").GetComponent<Health>().health = 100;
		Assert.Single(GameObject.FindGameObjectsWithTag("zombie"));
		Run("wait 7.9");
		Assert.Single(GameObject.FindGameObjectsWithTag("zombie"));
		Run("wait 0.2");
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("zombie").Length);
		Run("wait 40");
		// One zombie at load and one more every 8 s; after 48.1 s the count would reach 7, but
		// level 1's quota stops it at 5.
		Assert.Equal(5, GameObject.FindGameObjectsWithTag("zombie").Length);
	}

	[Fact]
	public void zombie_walks_up_attacks_shows_blood_and_kills_the_player () {
		PlayerPrefs.SetInt("level", 1);
		Run("load gamemanager", "wait 6.5");
		var zombie = GameObject.FindWithTag("zombie");
		var player = GameObject.FindWithTag("Player");
		Assert.Equal("attack", zombie.GetComponent<Animation>().playing);
		// The agent halts at its stopping distance of 4.
		Assert.InRange(Vector3.Distance(zombie.transform.position, player.transform.position), 3.9f, 4.1f);
		var health = player.GetComponent<Health>();
		while (health.health == 0.01f) Run("wait 0.1");
		// The blood image turns on the frame after the hit.
		Assert.Contains("bloodimg shows", Run("wait 0.1"));

		var shown = Run("wait 6");
		Assert.False(player);
		Assert.Contains("screen levelfail; txtfailed \"No Bloods\"", shown);
		Assert.DoesNotContain("zombie", shown);
		Assert.DoesNotContain("bloodimg", Run("wait 1.3"));
	}

	[Fact]
	public void a_tap_spends_a_bullet_and_kills_the_zombie_it_meets () {
		PlayerPrefs.SetInt("level", 1);
		Run("load gamemanager");
		Run("tap 10 10");
		// A tap at pixel 10,10 meets nothing, yet still costs a bullet.
		Assert.Equal((19, 0), (GameController.bulletcount, GameController.zombieprefcount));
		Tap(GameObject.FindWithTag("zombie"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("zombie"));
		Assert.Equal((18, 1, 1), (GameController.bulletcount, GameController.zombieprefcount, scoringdata.score));
		Assert.Contains("txtscore \"1/5\"", Run("wait 0.1"));
	}

	static void Win () {
		// Each pass taps every zombie present, then waits a second so that more spawn, until the
		// kills reach the quota.
		while (GameController.zombieprefcount < GameController.death) {
			foreach (var zombie in GameObject.FindGameObjectsWithTag("zombie")) Tap(zombie);
			Run("wait 1");
		}
	}

	[Fact]
	public void winning_shows_completed_and_next_loads_the_next_level () {
		PlayerPrefs.SetInt("level", 1);
		Run("load gamemanager");
		Win();
		Assert.Contains("screen levelcompleted", Run("wait 0.1"));
		Run("click btn_next", "wait 0.3");
		Assert.Equal((2, 2, 2), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("levelup"), PlayerPrefs.GetInt("levelcomp")));
		Assert.Equal(new Vector3(0.25f, 1.73f, 9.39f), Camera.main.transform.position);

		// A replayed earlier level goes on to the level after it and leaves the highest reached.
		PlayerPrefs.SetInt("levelup", 4);
		// Ten misses leave level 2 five bullets for its five zombies: the last one wins.
		Run(Enumerable.Repeat("tap 10 10", 10).ToArray());
		Win();
		Assert.Equal(0, GameController.bulletcount);
		Run("wait 0.1", "click btn_next", "wait 0.3");
		Assert.Equal((3, 4), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("levelup")));
		Assert.Equal(new Vector3(-15.39f, 0.75f, -113.98f), Camera.main.transform.position);
	}

	[Fact]
	public void bullets_at_zero_fail_the_level_and_remove_the_zombies () {
		PlayerPrefs.SetInt("level", 1);
		Run("load gamemanager");
		var shown = Run(Enumerable.Repeat("tap 10 10", 21).ToArray());
		Assert.Equal(0, GameController.bulletcount);
		// The output ends with a newline, so [^3] is the first line of the last tap's two-line
		// screen: the one after the bullets ran out.
		Assert.Contains("screen levelfail; txtfailed \" No Bullets\"", shown.Split('\n')[^3]);
		Assert.DoesNotContain("zombie", shown.Split('\n')[^3]);

		Run("click btn_go_retry");
		Assert.Equal(20, GameController.bulletcount);
		// After retry, another 21 misses fail the level again, so btn_go_home is on screen.
		Run(Enumerable.Repeat("tap 10 10", 21).Append("click btn_go_home").ToArray());
		Assert.Equal("homemanager", Application.loadedLevelName);
	}

	[Fact]
	public void a_collider_entering_the_trigger_sends_the_die_signals () {
		PlayerPrefs.SetInt("level", 1);
		Run("load gamemanager");
		var probe = new GameObject("probe").AddComponent<Collider>();
		// The probe is 3 units from the trigger, which is less than 3.5 + 0.5, so it enters on the
		// next frame.
		probe.transform.position = GameObject.Find("trigger").transform.position + new Vector3(0, 0, 3);
		// The die signals reach the ad manager, which shows an interstitial.
		Assert.Contains("ad: interstitial shows", Run("wait 0.1"));
	}
}
