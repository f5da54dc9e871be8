using UnityEngine;
using System.Collections;

[System.Serializable]
public class Health : MonoBehaviour {
	
	public  float  health  = 100;
	public  GameObject  bloodimg ;
	
	public  void  Ondamagezombie ( float amount  ){
		health -= amount;
		// GameController shows "No Bloods" once the player object is gone.
		if(health <= 0){
			Destroy(gameObject);
		}
	}
	
	public  IEnumerator  bloodeffect (){
		// Shown on the frame after the hit; GameController's bloodeffectfalse hides it again.
		yield return null;
		bloodimg.SetActive(true);
	}
}
