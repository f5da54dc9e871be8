/*
 * Drives a level-select screen. On Start it wires each level button to save the chosen level
 * number under "level" in PlayerPrefs and load the "gamemanager" scene, then hides lock overlays
 * up to the saved "levelcomp" count. Every button past the first acts only when its lock overlay's
 * first child is inactive, so the unlock pass decides which clicks go through.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class levelclickmanager:MonoBehaviour {

	/// <summary>
	/// Paired with lockimages by index: entry i stands for level i+1, and leveclick reads indexes 0
	/// through 9 of both, so each array needs at least ten entries.
	/// </summary>
	public Button[] btnlevel;

	public GameObject[] lockimages ;

	public Button btn_back;

	public AudioClip clickbutton;

	/// <summary>
	/// Sent once after each accepted level choice.
	/// </summary>
	public SignalSender damageSignals ;



	
	public virtual void Awake (){


	}//awake end


	public virtual void  Start (){

		// Handlers read lock state at click time rather than when added, so running this before
		// levellock still sees the cleared locks.
		leveclick ();
		levellock ();

	}//start end





	
	public virtual void  Update (){}








	public virtual void  levellock (){


		// A missing key yields 1, so a fresh save clears only the first lock; a stored 3 clears
		// locks 0, 1 and 2, opening levels 1 to 3.
		var levelman = PlayerPrefs.GetInt ("levelcomp", 1);



		Debug.Log ("playerpref" + PlayerPrefs.GetInt ("levelcomp"));

		int i;
		i = 0;


		// A saved count past the last level (11 after level 10 is won) clears every lock.
		while (i < levelman && i < lockimages.Length) {



			Debug.Log ("levelman" + levelman);

			// Only the first child is hidden while the lock image itself stays; the click handlers
			// test exactly this child.
			lockimages [i].transform.GetChild (0).gameObject.SetActive (false);
			
			i++;

		}



	}//levellock end



	
	public virtual void  leveclick (){

		



				// Level 1 has no lock check, so it can always be played whatever its lock image
				// shows.
				btnlevel [0].onClick.AddListener (() => {



			
				// Written to PlayerPrefs so the chosen level persists across the scene change.
				PlayerPrefs.SetInt ("level", 1);
			
				Application.LoadLevel ("gamemanager");


			// LoadLevel does not end this lambda, so the signal is still sent within the same
			// click.
			damageSignals.SendSignals(this);

			}); //btn1 end





		
				btnlevel [1].onClick.AddListener (() => {


			Debug.Log ("gameobjectname" + lockimages[1].name);
			
				// While the lock child is shown the click does nothing; with levelcomp at 1,
				// lockimages[1] keeps its child active and the level 2 button is ignored.
				if ((lockimages [1].transform.GetChild (0).gameObject.active) == false) {
				
								
				
					PlayerPrefs.SetInt ("level", 2);
					
					Application.LoadLevel ("gamemanager");
					

				damageSignals.SendSignals(this);
				
					
				}//if end
			
			});//btn2 end
			


		
					
				btnlevel [2].onClick.AddListener (() => {
			
				if ((lockimages [2].transform.GetChild (0).gameObject.active) == false) {
								
					

					PlayerPrefs.SetInt ("level", 3);
					
					Application.LoadLevel ("gamemanager");

				damageSignals.SendSignals(this);
					
					
				}//if end		
			});//btn3 end
			



			
				btnlevel [3].onClick.AddListener (() => {
			
				if ((lockimages [3].transform.GetChild (0).gameObject.active) == false) {
								
					

					PlayerPrefs.SetInt ("level", 4);
					
					Application.LoadLevel ("gamemanager");

				damageSignals.SendSignals(this);
					
					
				}//if end
			});//btn4 end
			



			
				btnlevel [4].onClick.AddListener (() => {
			
				if ((lockimages [4].transform.GetChild (0).gameObject.active) == false) {
								
				
					PlayerPrefs.SetInt ("level", 5);
					
					Application.LoadLevel ("gamemanager");

				damageSignals.SendSignals(this);
					
					
				}//if end
			});//btn5 end
			



			
				btnlevel [5].onClick.AddListener (() => {

				
				Debug.Log ("gameobjectname" + lockimages[5].name);
			
				if ((lockimages [5].transform.GetChild (0).gameObject.active) == false) {
								
					

					PlayerPrefs.SetInt ("level", 6);
					
					Application.LoadLevel ("gamemanager");

				damageSignals.SendSignals(this);
					
					
				}//if end
			});//btn6 end
			


			
					btnlevel [6].onClick.AddListener (() => {
			
				if ((lockimages [6].transform.GetChild (0).gameObject.active) == false) {
								
					

					PlayerPrefs.SetInt ("level", 7);
					
					Application.LoadLevel ("gamemanager");

				damageSignals.SendSignals(this);
					
					
				}//if end
			});//btn7 end
			

			
				btnlevel [7].onClick.AddListener (() => {
			
				if ((lockimages [7].transform.GetChild (0).gameObject.active) == false) {
								
					

					PlayerPrefs.SetInt ("level", 8);
					
					Application.LoadLevel ("gamemanager");

				damageSignals.SendSignals(this);
					
					
				}//if end
			});//btn8 end
			



			
				btnlevel [8].onClick.AddListener (() => {
			
				if ((lockimages [8].transform.GetChild (0).gameObject.active) == false) {
								
					

					PlayerPrefs.SetInt ("level", 9);
					
					Application.LoadLevel ("gamemanager");

				damageSignals.SendSignals(this);
					
					
				}//if end
			});//btn9 end
			
			
			
			
				btnlevel [9].onClick.AddListener (() => {
			
				if ((lockimages [9].transform.GetChild (0).gameObject.active) == false) {
								
					

					PlayerPrefs.SetInt ("level", 10);
					
					Application.LoadLevel ("gamemanager");

				damageSignals.SendSignals(this);

					
				}//if end
			});//btn10 end




				
				btn_back.onClick.AddListener (() => {
				new WaitForSeconds (0.2f);
					Application.LoadLevel ("homemanager");

			});//btn_back end



	}//leveclick end




		
	public virtual void  click_sound (){

		
		if((PlayerPrefs.GetInt("SOUND_MUTE"))==1){

		}//if end
	

			}//click sound end



}
