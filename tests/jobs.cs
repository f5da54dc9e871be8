using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, and AdsCotroller keeps its first manager for the whole run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of the program, through the example host as its start joins them.</summary>
public class jobs {

	static readonly string started;

	// The program starts once, as its start does; each test then loads the scene it needs.
	static jobs () { started = Capture(Program.Boot); }

	public jobs () {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
	}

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
		Assert.Contains("lockimage4 locked; lockimage5 locked; lockimage6 locked; lockimage7 locked; lockimage8 locked; lockimage9 locked; lockimage10 locked;", shown);
	}

	[Fact]
	public void level_buttons_start_open_levels_only_and_back_goes_home () {
		PlayerPrefs.SetInt("levelcomp", 6);
		Run("load levelmanager");
		Assert.DoesNotContain("ad:", Run("click level7"));
		Assert.Equal("levelmanager", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("level"));

		var shown = Run("click level6");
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
		Assert.Equal(time, Time.time);
		Assert.DoesNotContain("screen levelpuase", Run("click btn_pus_play"));
		Assert.Equal(1, Time.timeScale);

		Run("click btn_pause", "click btn_pus_home");
		Assert.Equal(("homemanager", 1f), (Application.loadedLevelName, Time.timeScale));
	}
}
