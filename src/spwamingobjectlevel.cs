/*
 * Spawns zombiepref at a random objectspwam point while GameController.zombiescount is positive.
 * Update starts spwaming every frame, but the spwam flag lets only one coroutine spawn and then
 * blocks spawning for 8 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class spwamingobjectlevel : MonoBehaviour
{

	float x;
	float y;
	float z;
	public GameObject zombiepref;
	bool spwam;
	public Transform[] objectspwam;
	
	
	// Use this for initialization
	public void Start ()
	{
		spwam=true;
	}
	
	// Update is called once per frame
	public  void  Update (){
		StartCoroutine(spwaming());
	}
	public  IEnumerator  spwaming (){
		if(GameController.zombiescount > 0 && spwam==true) {						
			int randomv;
			// Integer Random.Range excludes the upper bound, so every index stays valid; an empty
			// objectspwam array throws on the indexing below.
			randomv=  Random.Range(0,objectspwam.Length);
			GameController.zombiescount--;
			Instantiate(zombiepref,objectspwam[randomv].position,transform.rotation);
			spwam=false;
			yield return new WaitForSeconds(8.0f);
			spwam=true;

		}
	}
}
