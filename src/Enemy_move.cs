using UnityEngine;

/// <summary>
/// Moves by constant force on one axis with the others frozen: a 1-second push, a 3 to 6.1-second
/// pause, then a new direction or a stuck check.
/// </summary>
public class Enemy_move : MonoBehaviour
{
	//position of enemy
	Vector3 pos;
	//enemy index
	private int enmy_ind;
	//bonus round boolean
	private bool bonusround;
	//previous direction
	private bool prev_dir;
	//green_obstacle
	private bool green_obs;
	//either one among 4 directions (random)
	private int direction;
	void Start ()
	{
		//random direction
		Change_direction();
		//get the bool from the player
		bonusround = heromove.bonus_round;
		//current position
		pos = transform.position;
		//random green obstacle for the creatures with orange appearances
		if (Random.Range (0, 2) > 0) {
			green_obs = true;
		}
		//get the enemy name
		string enmy=name.Remove(name.IndexOf("(Clone)"));
		//get the enemy index
		if(enmy=="villan_1")
		{
			enmy_ind=0;
		}else if(enmy=="villan_2")
		{
			enmy_ind=1;
		}		
		else if(enmy=="villan_3_1")
		{
			enmy_ind=2;
		}	
		else if(enmy=="v4_1")
		{
			enmy_ind=3;
		}
		//calling the function for the blue enemy no tag fixition
		if (enmy_ind == 2) {
			// The villan_3_1 type gets the "enemy" tag only after 0.6 seconds.
			Invoke("Tag_Fixing",0.6f);
		}
	}
	void Tag_Fixing(){
		//fix of tag
		gameObject.tag = "enemy";
	}
	void Stuck_check() 
	{
		//comparing the position of enemy with current position
		if (Mathf.Abs (pos.x - transform.position.x) <= 0.08f) {
			if (Mathf.Abs (pos.y - transform.position.y) <= 0.08f) {
				//if no movemennt is found then change the direction but set previous direction enabled
				prev_dir = true;
				//change the direction
				Change_direction ();
				return;
			}
		}
		//current position
		prev_dir = false;
		pos = transform.position;
		//calling again 
		Invoke ("Stuck_check", 1.4f);
	}
	
	void OnCollisionEnter (Collision coll)
	{
		//obstacle or bomblast hit
		if (coll.gameObject.tag == "enemy" || coll.gameObject.tag == "Cheat") {
			//fixing constraints
			rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
			//if is invoking the stuck check then cancel invoking
			if (IsInvoking ("Stuck_check")) {
				CancelInvoke ("Stuck_check");
			}
			//cancel the pending direction chain so that only one runs
			Cancel_chain ();
			//invoke the change direction method after some random time
			Invoke ("Change_direction", Random.Range (0.4f, 2.0f));
		}
		//if enemy and player is colloided
		if (coll.gameObject.tag == "Player" && !bonusround) {
			//sound
			audio.Play ();
			//level enemy counter
			heromove.level_enemy = enmy_ind;
			//destroy player
			Destroy (coll.gameObject);
		}
		//enemy index 3 which can pass through obstacles
		if (enmy_ind == 3) {
			//if hit an obstacle or brick
			if (coll.gameObject.tag == "obstacle" || coll.gameObject.tag == "box") {
				//trigger enable
				coll.collider.isTrigger = true;
				//fixing contraints
				rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
				//forcong the enemey in his previous direction
				if (direction == 1) {
					rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
					constantForce.force = Vector3.right * 0.6f;
				} else if (direction == 2) {
					rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
					constantForce.force = Vector3.up * 0.6f;
				} else if (direction == 3) {
					rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
					constantForce.force = Vector3.down * 0.6f;
				} else {
					rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
					constantForce.force = Vector3.left * 0.6f;
				}
				//forcing time upto 1 second then invoking force reset method, in place of any pending chain
				CancelInvoke ("Stuck_check");
				Cancel_chain ();
				Invoke ("Reset_force", 1f);
			}
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		//if enemy is trapped inside obstacle or box
		//then trigger enebaling erlier disabled
		if (enmy_ind == 3) {
			if (other.gameObject.tag == "obstacle" || other.gameObject.tag == "box") {
				other.collider.isTrigger = false;
			}
		}
	}
	void OnTriggerEnter (Collider other)
	{
		//enemy change direct if enabled void point in green obstacle
		if (other.tag == "dir_change" && green_obs) {
			// Only about half of enemies (green_obs) react; they stay stopped until the next
			// Change_direction.
			Invoke ("pointcheck", 0.3f);
		}
	}
	void pointcheck ()
	{
		//stop and change the direction
		rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
	}
	
	void Change_direction ()
	{
		//fixing all poistions
		rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
		if (!prev_dir) {
			//random direction
			direction = Random.Range (1, 5);
		} else {
			//confirm after trying again
			int before = direction;
			// direction is already 1 to 4 here, so each retry ends with a 3 in 4 chance of a new
			// direction.
			while (before == direction) {
				direction = Random.Range (1, 5);
			}
		}
		//according to the result, the enebal force in the corresponding direction
		switch (direction) {
		case 1:
			//right
			rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			constantForce.force = Vector3.right * 1f;
			break;
		case 2:
			//up
			rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			constantForce.force = Vector3.up * 1f;
			break;
		
		case 3:
			//down
			rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			constantForce.force = Vector3.down * 1f;
			break;
		
		case 4:
			//left
			rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
			constantForce.force = Vector3.left * 1f;
			break;
	
		default:
			print ("Default case entered");
			break;
		}
		Invoke ("Reset_force", 1f);
	}
	
	void Cancel_chain ()
	{
		//the pending steps of the direction chain: turn, stop, then turn or check again
		CancelInvoke ("Change_direction");
		CancelInvoke ("Reset_force");
		CancelInvoke ("Call_again");
	}
	
	void Reset_force ()
	{
		//force is reset after some time if enemy is not stucked in an object
		constantForce.force = Vector3.zero;
		//revoke the same function so that can change the direction over and over again
		Invoke ("Call_again", Random.Range (3.0f, 6.1f));
	}
	
	void Call_again ()
	{
		//according to random stuation variable
		//for giving instant move making changes in direction
		//or continuing in the current direction
		int situation = Random.Range (0, 100);
		// Values 81 to 99, so a direction change happens about 19% of the time.
		if (situation > 80)
			Change_direction ();
		else
			Stuck_check ();
	}
	
	void OnDestroy ()
	{
		//when enemy is destroyed after hit from bomb blast then number of enemies becomes 0
		//in the scene playsound!
		if(Application.loadedLevel!=3 && GameObject.FindGameObjectWithTag("enemy")==null &&  GameObject.Find("Main Camera")!=null)
		{
			// Plays the camera sound once the last tagged enemy is gone, except in scene 3.
			GameObject.Find("Main Camera").audio.Play();
		}
	}
}
