using UnityEngine;

public class Enemy_bulechain : MonoBehaviour {

	//blue enemy object
	public GameObject obj;
	private bool isQuitting;

	void OnDestroy(){
		//find the player in the scene with tag
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		//if application is not quitting and player is not null then create prop object
		//prop object replace spieul player with wings
		if (!isQuitting && player != null) {
			Instantiate (obj, transform.position, Quaternion.identity);
		}
	}

	void OnApplicationQuit(){
		isQuitting = true;
	}
}
