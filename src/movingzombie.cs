/*
 * Chases the object tagged Player and turns toward it each frame. While farther than 4 units away,
 * it plays walk and steers its NavMeshAgent to the target. Within 4 units, it plays attack and
 * starts waitforhealth, which damages the target's Health after 2 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class movingzombie : MonoBehaviour {


	// Variables
	private  Transform  target ;
	public  int  moveSpeed  = 3;
	private  float  distance ;
	private  float  stopdist ;
	private  int  rotationSpeed  = 3;
	public NavMeshAgent agent;
	public  Animation  anim ;
	private  Transform  character ;
	
	// Noise
	private  Vector3  zapNoise  = Vector3.zero;
	public  float  damageAmount  = 0.0001f;
	public  GameObject  obje ;
	
	
	public  void  Awake (){
	}
	
	public  void  Start (){
		// Requires a Player-tagged object at start, because FindWithTag returns null otherwise and
		// reading transform then throws.
		target = GameObject.FindWithTag("Player").transform;
		stopdist=4;
	}
	
	public  void  Update (){
		if(target){
		distance = Vector3.Distance (transform.position, target.position);
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (target.position - transform.position), rotationSpeed * Time.deltaTime);
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (target.position - transform.position), rotationSpeed * Time.deltaTime);
			if(distance>stopdist){
				anim.Stop ("attack");
				anim.Play ("walk");
				agent.SetDestination(target.transform.position);
			}
			else{
				anim.Play ("attack");
				anim.Stop ("walk");
				// Runs on every frame while in range, so one damage call is queued per frame, each
				// landing 2 seconds later.
				StartCoroutine(waitforhealth() );
			}
		}
	}
	
	public  IEnumerator  waitforhealth (){
		var targetHealth = target.GetComponent<Health> ();
		zapNoise = new Vector3( Random.Range(-1.0f, 1.0f), 0, Random.Range(-1.0f, 1.0f)) * 0.5f;
		if (targetHealth) {
			// The target can be destroyed during this wait, and targetHealth is used after it
			// anyway.
			yield return new WaitForSeconds (2);
			StartCoroutine (targetHealth.bloodeffect ());
			// Noise magnitude lies between 0 and about 0.71, so damage ranges from
			// damageAmount/1.71 up to damageAmount; a magnitude of 0.25 gives 0.0001/1.25 =
			// 0.00008.
			targetHealth.Ondamagezombie (damageAmount / (1 + zapNoise.magnitude));
		}
	}
	
}
