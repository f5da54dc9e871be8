using UnityEngine;

[System.Serializable]
public class shootzombie : MonoBehaviour {
	
	public  void  Update (){
		// Each tap spends one bullet, hit or miss; with none left there is no shot.
		if(Input.GetMouseButtonDown(0) && GameController.bulletcount > 0){
			GameController.bulletcount--;
			RaycastHit hit;
			if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.tag=="zombie"){
				scoringdata.scoredata(hit.collider.gameObject);
				GameController.zombieprefcount++;
				Destroy(hit.collider.gameObject);
			}
		}
	}
}
