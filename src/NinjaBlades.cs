/*
 * A spinning blade that travels in one of four world directions set by Blade_Inisiation and
 * resolves hits by tag. It removes obstacles, bombs and boxes along with itself, kills enemies
 * and, outside bonus rounds, the player, and turns a power pickup into an enemy.
 */
using UnityEngine;

public class NinjaBlades : MonoBehaviour
{
	private int option;
	private bool bonusround;
	public GameObject[] enemy;
	private Vector3 pos; 
	public float smooth=30.0f;
	// Use this for initialization
	void Start ()
	{
		bonusround=heromove.bonus_round;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Option stays 0, leaving the blade still, until Blade_Inisiation sets 1 to 4; world-space
		// translation keeps the heading fixed while it spins.
		switch(option){
			case 1:
				transform.Rotate (Vector3.forward,15);
				transform.Translate (Vector3.up * Time.deltaTime*3,Space.World);
				break;
			case 2:
				transform.Rotate (Vector3.forward,15);
				transform.Translate (Vector3.down * Time.deltaTime*3,Space.World);
				break;
			case 3:
				transform.Rotate (Vector3.forward,15);
				transform.Translate (Vector3.left * Time.deltaTime*3,Space.World);
				break;
			case 4:
				transform.Rotate (Vector3.forward,15);
				transform.Translate (Vector3.right * Time.deltaTime*3,Space.World);
				break;
			}

		}
		void Blade_Inisiation(int a){
		option=a;

		}
		void OnTriggerEnter(Collider other){
		string tag = other.transform.tag;
		if(tag=="obstacle"||(tag=="bomb")||tag=="box")
		{
			Destroy(other.gameObject);
			Destroy(this.gameObject);
		}
		// && binds before ||, so enemies die in any round and Cheat only outside bonus rounds.
		if((tag=="enemy")||(tag=="Cheat")&&!bonusround){
			Destroy(other.gameObject);			
			}
		if(tag=="Player"&&!bonusround){
			heromove.level_enemy=4;
			Destroy(other.gameObject);
		}
		if(tag=="power"){
			pos=other.transform.position;
			Destroy(other.gameObject);
			Invoke("Enemy_recreation",0.3f);
		}
		if(tag=="house"||(tag=="entertain")||(tag=="wall")){
			Destroy(this.gameObject);
		}
		}
	void Enemy_recreation(){
		Debug.Log(heromove.level_enemy);
		Instantiate(enemy[heromove.level_enemy],pos,Quaternion.identity);
	}
}
