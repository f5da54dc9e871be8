/*
 * Sends dieSignals, passing itself, whenever any collider enters this object's trigger.
 */
using UnityEngine;

[System.Serializable]
public class trigerdestroy : MonoBehaviour {
	public SignalSender dieSignals;
	
	public  void  Start (){

	}
	public  void  Update (){

	}
	
	public  void  OnTriggerEnter ( Collider other  ){
		dieSignals.SendSignals( this );
	}
}
