/*
 * Runs one level of play. Start resets the static counters, then levelmanager reads the saved
 * "level" from PlayerPrefs to place the camera, set zombie and bullet totals and switch on one
 * activeobject entry, and clickbtn wires the pause and end-screen buttons. Each frame, Update
 * shows the fail canvas and destroys every zombie-tagged object when the player is gone or bullets
 * reach zero short of the target. It shows the completed canvas once zombieprefcount equals death.
 * The statics are shared with other scripts: spwamingobjectlevel decrements zombiescount and
 * scoringdata displays death.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class GameController : MonoBehaviour {
	
	public Text txtgameover;
	private GameObject player;
	/// <summary>
	/// Compared with death in Update to decide completion; it is reset to 0 in Start and not
	/// changed anywhere else in this class.
	/// </summary>
	public static int zombieprefcount;
	
	/// <summary>
	/// Zombies still to spawn for the level; levelmanager sets it and spwamingobjectlevel counts it
	/// down.
	/// </summary>
	public static int zombiescount;
	/// <summary>
	/// Rounds left for the level; Update treats 0 as running out of ammunition unless the target is
	/// already met.
	/// </summary>
	public static int bulletcount;
	/// <summary>
	/// Holds one object per level at index level minus one; levelmanager indexes up to 9, so the
	/// array needs ten entries.
	/// </summary>
	public GameObject[] activeobject;
	/// <summary>
	/// Holds the level's total zombie count set by levelmanager. It is the value zombieprefcount
	/// must reach and the denominator that scoringdata shows.
	/// </summary>
	public static int death;
	public GameObject bloodimg;
	/// <summary>
	/// Each of these three objects must carry a Canvas component, because the code shows them by
	/// enabling that component rather than by activating the object.
	/// </summary>
	public GameObject levelcompleted;
	public GameObject levelfail;
	public GameObject levelpuase;
	public Button btn_pause;
	public Button btn_pus_retry;
	public Button btn_pus_home;
	public Button btn_pus_play;
	public Button btn_com_home;
	public Button btn_next;
	public Button btn_go_home;
	public Button btn_go_retry;
	public Text txtfailed;
	public AudioSource audioSource;
	public AudioClip sound;
	
	public SignalSender damageSignals;
	public static int SpareCountA;
	public static int SpareCountB;

	public  void  Awake (){

	}
	/// <summary>
	/// Statics keep their values across scene loads, so they are reset here before levelmanager
	/// assigns the new level's totals.
	/// </summary>
	public  void  Start (){
		damageSignals.SendSignals( this );
		// Looked up only once. Unity's null check on a destroyed object makes !player true later,
		// which Update reads as the player being gone.
		player=GameObject.FindWithTag("Player");
		zombieprefcount=0;
		death = 0;
		levelmanager();
		clickbtn();
	}
	
	public  void  Update (){
		// Started on every frame, so bloodimg is hidden again about 1.2 seconds after anything
		// shows it.
		StartCoroutine(bloodeffectfalse());
		if(!player){
			levelfail.GetComponent<Canvas>().enabled=true;
			txtfailed.text="No Bloods";
			// This runs on every frame while the level has failed, so zombies spawned later are
			// destroyed as well.
			GameObject[] zombies = GameObject.FindGameObjectsWithTag("zombie");
			for ( int k= 0, count = zombies.Length; k< count; k++){
				Destroy(zombies[k]);
			}
		
		}
		else if(bulletcount == 0 && zombieprefcount != death){
			// Zero bullets counts as failure only while the kill target is unmet; with the target
			// already met, control falls through to completion instead.
			levelfail.GetComponent<Canvas>().enabled=true;
			txtfailed.text=" No Bullets";
			GameObject[] zombies = GameObject.FindGameObjectsWithTag("zombie");
			for ( int k= 0, count = zombies.Length; k< count; k++){
				Destroy(zombies[k]);
			}
		}
		else if(zombieprefcount == death) {
			// If the saved level matched no case, zombieprefcount and death both stay 0, and this
			// branch shows the completed canvas on the first frame.
			completed();
		}
	}
	
	public  void  completed (){
		levelcompleted.GetComponent<Canvas>().enabled=true;
	}
	
	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, and values outside 1–10 match no case, which
	/// leaves the counters and objects untouched. For level 4, the camera moves to (-8.68, 1.75,
	/// -88.13), 7 zombies and 19 bullets are set, death becomes 7, and only activeobject[3] is
	/// switched on.
	/// </summary>
	public  void  levelmanager (){
		int lv=PlayerPrefs.GetInt("level");
		switch(lv)
		{
		case 1:		
			Camera.main.transform.position=new Vector3 (-7.085f,1.73f,14.1f);
			zombiescount=5;
			// Copied before spawning starts, so death keeps the total while zombiescount is
			// counted down.
			death =zombiescount;
			bulletcount=20;			
			activeobject[0].SetActive(true);
			activeobject[2].SetActive(false);
			activeobject[3].SetActive(false);
			activeobject[4].SetActive(false);
			activeobject[5].SetActive(false);
			activeobject[6].SetActive(false);
			activeobject[7].SetActive(false);
			activeobject[8].SetActive(false);
			activeobject[9].SetActive(false);
			break;
		case 2:		
			Camera.main.transform.position=new Vector3 (0.25f,1.73f,9.39f);	
			zombiescount=5;
			death =zombiescount;
			bulletcount=15;
			activeobject[1].SetActive(true);
			activeobject[2].SetActive(false);
			activeobject[3].SetActive(false);
			activeobject[4].SetActive(false);
			activeobject[5].SetActive(false);
			activeobject[6].SetActive(false);
			activeobject[7].SetActive(false);
			activeobject[8].SetActive(false);
			activeobject[9].SetActive(false);
			break;
		case 3:
			Camera.main.transform.position=new Vector3 (-15.39f,0.75f,-113.98f);
			zombiescount=6;
			death =zombiescount;
			bulletcount=15;	
			activeobject[2].SetActive(true);				
			activeobject[0].SetActive(false);
			activeobject[1].SetActive(false);
			activeobject[3].SetActive(false);
			activeobject[4].SetActive(false);
			activeobject[5].SetActive(false);
			activeobject[6].SetActive(false);
			activeobject[7].SetActive(false);
			activeobject[8].SetActive(false);
			activeobject[9].SetActive(false);
			break;
		case 4:
			Camera.main.transform.position=new Vector3 (-8.68f,1.75f,-88.13f);
			zombiescount=7;
			death =zombiescount;
			bulletcount=19;
			activeobject[3].SetActive(true);
			activeobject[0].SetActive(false);
			activeobject[1].SetActive(false);
			activeobject[2].SetActive(false);
			activeobject[4].SetActive(false);
			activeobject[5].SetActive(false);
			activeobject[6].SetActive(false);
			activeobject[7].SetActive(false);
			activeobject[8].SetActive(false);
			activeobject[9].SetActive(false);		
			break;	
		case 5:
			Camera.main.transform.position=new Vector3(34.28f,1.65f,-113.41f);
			zombiescount=7;
			death =zombiescount;
			bulletcount=15;
			activeobject[4].SetActive(true);
			activeobject[0].SetActive(false);
			activeobject[1].SetActive(false);
			activeobject[2].SetActive(false);
			activeobject[3].SetActive(false);
			activeobject[5].SetActive(false);
			activeobject[6].SetActive(false);
			activeobject[7].SetActive(false);
			activeobject[8].SetActive(false);
			activeobject[9].SetActive(false);		
			break;
		case 6:
			Camera.main.transform.position=new Vector3(-13.79f,1.65f,-80.87f);
			zombiescount=8;
			death =zombiescount;
			bulletcount=19;
			activeobject[5].SetActive(true);
			activeobject[0].SetActive(false);
			activeobject[1].SetActive(false);
			activeobject[2].SetActive(false);
			activeobject[3].SetActive(false);
			activeobject[4].SetActive(false);
			activeobject[6].SetActive(false);
			activeobject[7].SetActive(false);
			activeobject[8].SetActive(false);
			activeobject[9].SetActive(false);		
			break;	
		case 7:
			Camera.main.transform.position=new Vector3(38.36f,-3.97f,-94.38f);
			zombiescount=8;
			death =zombiescount;
			bulletcount=14;
			activeobject[6].SetActive(true);
			activeobject[0].SetActive(false);
			activeobject[1].SetActive(false);
			activeobject[2].SetActive(false);
			activeobject[3].SetActive(false);
			activeobject[4].SetActive(false);
			activeobject[5].SetActive(false);
			activeobject[7].SetActive(false);
			activeobject[8].SetActive(false);
			activeobject[9].SetActive(false);		
			break;
		case 8:
			Camera.main.transform.position=new Vector3(-0.71f,1.73f,-19.95f);
			zombiescount=10;
			death =zombiescount;
			bulletcount=25;
			activeobject[7].SetActive(true);
			activeobject[0].SetActive(false);
			activeobject[1].SetActive(false);
			activeobject[2].SetActive(false);
			activeobject[3].SetActive(false);
			activeobject[4].SetActive(false);
			activeobject[5].SetActive(false);
			activeobject[6].SetActive(false);
			activeobject[8].SetActive(false);
			activeobject[9].SetActive(false);		
			break;
		
		case 9:
			Camera.main.transform.position=new Vector3(-15.33f,1.73f,-58.04f);
			zombiescount=12;
			death =zombiescount;
			bulletcount=30;
			activeobject[8].SetActive(true);
			activeobject[0].SetActive(false);
			activeobject[1].SetActive(false);
			activeobject[2].SetActive(false);
			activeobject[3].SetActive(false);
			activeobject[4].SetActive(false);
			activeobject[5].SetActive(false);
			activeobject[6].SetActive(false);
			activeobject[7].SetActive(false);
			activeobject[9].SetActive(false);		
			break;
		case 10:
			Camera.main.transform.position=new Vector3(-32.97f,1.73f,0.35f);
			zombiescount=15;
			death =zombiescount;
			bulletcount=40;
			activeobject[9].SetActive(true);
			activeobject[0].SetActive(false);
			activeobject[1].SetActive(false);
			activeobject[2].SetActive(false);
			activeobject[3].SetActive(false);
			activeobject[4].SetActive(false);
			activeobject[5].SetActive(false);
			activeobject[6].SetActive(false);
			activeobject[7].SetActive(false);
			activeobject[8].SetActive(false);
			break;
		}
	}
	
	
	public  void  restart (){
		Application.LoadLevel ("levelmanager");
	}
	
	public  void  clickbtn (){
		// Pausing sets Time.timeScale to 0, which also stalls WaitForSeconds coroutines such as
		// the spawner's delay and bloodeffectfalse. They stay stalled until play, retry or home
		// sets the time scale back to 1.
		btn_pause.onClick.AddListener(()=> { 
			Time.timeScale=0;
			levelpuase.GetComponent<Canvas>().enabled=true;
		});
		
		btn_pus_retry.onClick.AddListener(()=> { 
			retry();
		});
		
		btn_pus_home.onClick.AddListener(()=> { 
			home();
		});
		
		btn_pus_play.onClick.AddListener(()=> { 
			play();
		});
		
		btn_com_home.onClick.AddListener(()=> { 
			home();
		});
		
		btn_go_home.onClick.AddListener(()=> { 
			home();
		});
		
		btn_go_retry.onClick.AddListener(()=> { 
			retry();
		});
		
		// next waits before it loads the scene, so it must run as a coroutine on this component.
		btn_next.onClick.AddListener(()=> { 
			StartCoroutine(next());
		});
	}
	
	public  void  home (){
		// Time.timeScale persists across scene loads, so it is restored before leaving a paused
		// game.
		Time.timeScale=1;
		Application.LoadLevel("homemanager");
	}
	
	/// <summary>
	/// Reloads the scene with time running, as home does, so a retry from the pause screen is not
	/// left at timeScale 0.
	/// </summary>
	public  void  retry (){
		Time.timeScale=1;
		Application.LoadLevel ("gamemanager");
	}
	
	/// <summary>
	/// With levelup 3 and level 3, all three keys become 4, while replaying level 2 with levelup 4
	/// only sets level to 3. Nothing caps the result, so finishing level 10 saves 11, which matches
	/// no case in levelmanager.
	/// </summary>
	public  IEnumerator  next (){
		var level=PlayerPrefs.GetInt("level");
		// Raises "levelup" only when the current level is the highest one reached; replaying an
		// earlier level just saves the next one as "level".
		if(PlayerPrefs.GetInt("levelup")<=level){
			level++;
			PlayerPrefs.SetInt ("level",level);
			PlayerPrefs.SetInt ("levelup",level);
			PlayerPrefs.SetInt("levelcomp",level);
			yield return new WaitForSeconds(.2f);
			Application.LoadLevel("gamemanager");
			
		}
		else{
			level++;
			PlayerPrefs.SetInt ("level",level);
			yield return new WaitForSeconds(.2f);
			Application.LoadLevel ("gamemanager");
		}
	}
	
	/// <summary>
	/// Undoes the pause button by restoring normal time and hiding the pause canvas.
	/// </summary>
	public  void  play (){
		Time.timeScale=1;
		levelpuase.GetComponent<Canvas>().enabled=false;
	}
	
	public  IEnumerator  bloodeffectfalse (){
		yield return new WaitForSeconds (1.2f);
		bloodimg.SetActive(false);
	}
}
