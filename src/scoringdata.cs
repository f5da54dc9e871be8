/*
 * Keeps a static kill score and shows it each frame as score/GameController.death; scoredata
 * increments it only for objects on the Enemies layer.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class scoringdata : MonoBehaviour {
	
	public static int score;
	public Text txtscore;
	public string str;

	public  void  Start (){
		score=0;
	}
	public  void  Update (){
		txtscore.text=score+"/"+GameController.death;
	}
	public static void  scoredata ( GameObject destroyobject  ){
		if(destroyobject.layer==LayerMask.NameToLayer("Enemies")){
			score++;
		}	
	}
}
