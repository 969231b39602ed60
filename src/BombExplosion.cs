using UnityEngine;

/// <summary>
/// Spawns the blast effect when the bomb is destroyed, whether by its own 5.8-second timer or by
/// anything else that destroys it earlier.
/// </summary>
public class BombExplosion : MonoBehaviour {
	//bomb explosion effect
	public GameObject bom_effect;
	private bool isQuitting;
	
	void Start () 
	{
		//bomb elimination timer at 5.8 seconds
		Destroy (gameObject, 5.8f);
		//Application quit method
		isQuitting = false;
	}

	/// <summary>
	/// OnDestroy also runs while the application shuts down, so the flag set in OnApplicationQuit
	/// stops an effect being spawned then.
	/// </summary>
	void OnDestroy(){
		if (isQuitting) {
			return;
		}
		//if player tag found in the scene then
		if (GameObject.FindWithTag ("Player") != null) {
			//increase the bomb count of player
			GameObject.FindWithTag ("Player").GetComponent<heromove> ().bomb_count++;
			// The bomb goes back to the player's count before the blast, and only while a player
			// exists.
			GameObject go = Instantiate (bom_effect, transform.position, Quaternion.identity)as GameObject;
			//bomb blast function call
			go.SendMessage ("Throw_blades", 1);
		} else if (GameObject.Find ("Un_succes_Canvas(Clone)") != null || GameObject.Find ("Success_canvas(Clone)") != null || GameObject.FindWithTag ("Cheat")) {
			//if game is won or lost and the cheatcode button is clicked
			//then create the bomb explosion
			GameObject go = Instantiate (bom_effect, transform.position, Quaternion.identity)as GameObject;
			//bomb blast function call
			go.SendMessage ("Throw_blades", 1);
		}
	}
	void OnApplicationQuit(){
		isQuitting = true;
	}
}
