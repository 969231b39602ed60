/*
 * A landmine that explodes on enemies, and on the player once armed outside a bonus round; in a
 * bonus round the player only clears it, and any removal adds one to the player's landmine_count.
 */
using UnityEngine;

public class LandMine_Blast : MonoBehaviour
{
		private bool blast_player; 
		private bool bonusround;
		void Start(){
			bonusround=heromove.bonus_round;
		}
		void OnTriggerEnter(Collider other){	
			if(other.tag=="enemy"||(other.tag=="Player"&&blast_player&&!bonusround)){
				audio.Play();
				Destroy(other.gameObject,0.2f);
				GetComponent <SpriteRenderer> ().enabled = false;
				GetComponent<BoxCollider> ().enabled = false;
				GetComponentInChildren <ParticleSystem> ().Play ();
				Destroy (gameObject,1.5f);
		}			
			
			if(bonusround&&blast_player&&other.tag=="Player")
			{
				GetComponent <SpriteRenderer> ().enabled = false;
				GetComponent<BoxCollider> ().enabled = false;
				Destroy (gameObject,1.5f);
			}
		}
		void OnTriggerExit(Collider other){
			// Arms the mine against the player once anything leaves its trigger.
			blast_player=true;
		}
		void OnDestroy(){
			GameObject player=GameObject.FindWithTag("Player");
			if(player!=null)
				player.GetComponent<heromove>().landmine_count++;
		}

}
