using UnityEngine;

//script for destroying the objects with time
public class Destroy_Time : MonoBehaviour {

	
	public float t=3; //time
	public GameObject sound_obj;
	public bool destry; //additional bool to confirm that the object is destroyable
	private bool isQuitting;
	
	void Start () 
	{
		// Timed removal happens only when destry is set; otherwise the object lives until
		// something else destroys it.
		if(destry){
			Destroy(this.gameObject,t);
		}
		//if it destroys the camera tag that means game is over, invoking different function with some particular time
		if(this.tag=="MainCamera")
		{
			// On the camera, following stops at 89 seconds, the player goes at 90, and the
			// game-over sound plays then.
			Destroy(this.GetComponent<CameraFollow>(),89);
			Destroy(GameObject.FindGameObjectWithTag("Player"),90);
			Invoke("sound_effect",90);
		}
	}
	void sound_effect()
	{
		//playing the sound for game over
		Instantiate(sound_obj,transform.position,Quaternion.identity);
	}
	void OnApplicationQuit(){
		isQuitting = true;
	}
	void OnDestroy()
	{
		//finiding the player in the current environment
		GameObject player = GameObject.Find ("Player");
		//if application is not quitting and non destryable camera tag is destroyed then playing the scund
		if (!isQuitting && !destry && this.tag != "MainCamera" && player != null) {
			Instantiate (sound_obj, transform.position, Quaternion.identity);
		}
		//if destryed camera tag is in the 3rd scene then clearn the environment and invoke game over methods from the comoments of camera tag
		if (!isQuitting && Application.loadedLevel == 3 && this.tag == "MainCamera") {
			// Camera cleanup hands off to the game-over methods only in scene 3.
			this.GetComponent<GoogleMobileAdsDemoScript> ().Methods_outside ();
		}
	}
}
