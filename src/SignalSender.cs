using UnityEngine;

[System.Serializable]
public class SignalSender {
	
	public string message = "OnSignal";
	public GameObject[] receivers;
	
	public  void  SendSignals ( MonoBehaviour sender  ){
		// Sends the message to every receiver the scene sets.
		for ( int k= 0; k< receivers.Length; k++){
			receivers[k].SendMessage(message);
		}
	}
}
