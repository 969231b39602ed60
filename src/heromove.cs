using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the hero from on-screen arrows, spends limited weapon stocks and, when destroyed, saves
/// progress and shows the result screen.
/// </summary>
public class heromove : MonoBehaviour {
	//set when the application is quitting
	private bool isQuitting ;

	//direction
	private int direction;
	//bonus round 
	public static bool bonus_round;
	//purchase
	[HideInInspector]
	public int bomb_count;//count to limit Bomb usage
	[HideInInspector]
	public int landmine_count;//count to limit landmine usage
	[HideInInspector]
	public int bullet_count;//count to limit bullet usage

	[HideInInspector]
	public int bomb_count_bak;//backup count value for Bomb
	[HideInInspector]
	public int landmine_count_bak;//backup count value for landmine
	[HideInInspector]
	public int bullet_count_bak;//backup count value for bullet

	[HideInInspector]
	public float speed;//Movement Speed

	[HideInInspector]
	public static float bomb_length;//Power radius
	public int level;// Level
	public static int level_enemy;//to find enemy Complete
	[HideInInspector]
	public static int gun_facing;//gun bullet facing
	//Game Component
	public GameObject bomb;//bomb prefab
	public GameObject landmine;//landMine prefab
	public GameObject bullet;//bullet prefab
	public GameObject particle_eff;//powerup Particle
	public bool lvl_completed;//to calscu=ulate Success of Failed

	//Effects
	public GameObject success;//Success Canvas
	public GameObject un_success;//Canvas for un Success

	public Sprite[] fade_Bullet;
	public Sprite[] fade_LandMine;
	public Sprite[] fade_Bomb;


	private Image[] bomb_btns;
	private AudioSource[] sounds;
	// Use this for initialization

	void Start () {
		sounds = GetComponents<AudioSource>();

		//Initialise if bonus round
		if (Application.loadedLevel == 3) {
			bonus_round = true;
		} else {
			bonus_round = false;
		}
		//set as false to calculate stats thro damage
		lvl_completed = false;

		//init control variables
		direction = 0;
		//get UI button behavious
		bomb_btns = new Image[3];
		bomb_btns [0] = GameObject.Find ("Button_bomb").GetComponent<Image> ();
		bomb_btns [1] = GameObject.Find ("Button_LandMine").GetComponent<Image> ();
		bomb_btns [2] = GameObject.Find ("Button_bullet").GetComponent<Image> ();

		//if vanila
		if (!bonus_round) {
			level_enemy = 1;
			//get contorl varibales
			int store_value = PlayerPrefs.GetInt ("value", 10101);
			// The save packs three two-digit counts into one int: 10101 gives one bomb, one bullet
			// and one landmine; each count must stay below 100 or it spills into the next.
			landmine_count = store_value % 100;
			bullet_count = (store_value / 100) % 100;
			bomb_count = (store_value / 10000);
			level = PlayerPrefs.GetInt ("level");

			//set backup count
			bomb_count_bak = bomb_count;
			bullet_count_bak = bullet_count;
			landmine_count_bak = landmine_count;
		} else {
			//set bonuns powerups
			bomb_count = 150; landmine_count = 100; bullet_count = 150;
			level = PlayerPrefs.GetInt ("level");

		}

		//Move and bugg upgrade variables
		speed = PlayerPrefs.GetFloat("speed",1.2f); 
		bomb_length = PlayerPrefs.GetFloat ("bomb_len", 0.5f); 
	}
	
	void FixedUpdate () {
		//FixedUpdate() is tably used to play with ridgidbody Movement
		if (direction == 1) {//Move back
			Movement(1);
			GetComponent<Animator>().Play("Hero_back");
			
		}
		if (direction == 2) {//Move front

			Movement(2);
			GetComponent<Animator>().Play("Hero_font");
		}
		if (direction == 3) {//Move right

			Movement(3);
			GetComponent<Animator>().Play("Hero_side");
		}
		if (direction == 4) {//move left

			Movement(4);
			GetComponent<Animator>().Play("Hero_s_flip");
		}

		//restore button sprites while stock is available
		if (bomb_count > 0) {bomb_btns[0].sprite = fade_Bomb[0];}
		if (landmine_count > 0) {bomb_btns[1].sprite = fade_LandMine[0];}
		if (bullet_count > 0) {bomb_btns[2].sprite = fade_Bullet[0];}
	}
	public void ArrowClick(int i){
		//function when UI button Arrows are clicked
		direction = i;
		// Animation speed follows the saved movement upgrade.
		GetComponent<Animator>().speed = speed;
	}
	public void BombButton(int button_value){
		//fuction to manage and spawn GameObjects when button clicked
		if (button_value == 1) {//Bomb Button
			if (bomb_count > 0) {

				Instantiate(bomb,this.transform.position,Quaternion.identity);
				bomb_count--;
				if(bomb_count==0)bomb_btns[0].sprite = fade_Bomb[1];
			} else {
				if (bomb_count == 0) {
					// With the stock at zero, a bomb is still allowed while fewer bombs are live
					// in the scene than the backup, and the count is then rebuilt from the live
					// ones; e.g. backup 3 with 1 live bomb gives another drop and a count of 2.
					if (bomb_count + GameObject.FindGameObjectsWithTag ("bomb").Length < bomb_count_bak) {
						Instantiate (bomb, this.transform.position,Quaternion.identity);
						bomb_count = bomb_count_bak - GameObject.FindGameObjectsWithTag ("bomb").Length;
					} else {
						bomb_btns [0].sprite = fade_Bomb [1];
						sounds[1].Play();
					}
				}



			}


		} else if (button_value == 2) {
			if (landmine_count > 0) {
				
				Instantiate(landmine,this.transform.position,Quaternion.identity);
				landmine_count--;
				if(landmine_count==0)bomb_btns[1].sprite = fade_LandMine[1];

			} else {

				if (landmine_count == 0) {
					// Same refill rule as bombs, counted against live "land_mine" objects.
					if (landmine_count + GameObject.FindGameObjectsWithTag ("land_mine").Length < landmine_count_bak) {
						Instantiate (landmine, this.transform.position,Quaternion.identity);
						landmine_count = landmine_count_bak - GameObject.FindGameObjectsWithTag ("land_mine").Length;
					} else {
						bomb_btns [1].sprite = fade_LandMine [1];
						sounds[1].Play();
					}
				}

			}
		} else {
			if(bullet_count>0){
				bullet_count--;
				//spawn Bullet according to gun_facing value
				switch (gun_facing) {
				case 1:

					Instantiate(bullet,this.transform.position+ new Vector3(0f,0.2f,0f),Quaternion.identity);
					break;
				case 2:

					Instantiate(bullet,this.transform.position+ new Vector3(0f,-0.2f,0f),Quaternion.identity);
					break;
				case 3:
					Instantiate(bullet,this.transform.position+ new Vector3(0.2f,0f,0f),Quaternion.identity);
					break;
				case 4:

					Instantiate(bullet,this.transform.position+ new Vector3(-0.2f,0f,0f),Quaternion.identity);
					break;
				}
				sounds[0].Play();
				if(bullet_count==0)bomb_btns[2].sprite = fade_Bullet[1];
			}else{
				if (bullet_count == 0) {
					bomb_btns [2].sprite = fade_Bullet [1];
					sounds[1].Play();
				}
			}
		}
	}
	private void Movement(int directn){
		switch (directn) {
		case 1://forward
			// Movement scales by deltaTime, so speed is in units per second whatever the fixed
			// step is.
			transform.Translate(0,Time.deltaTime*speed,0);
			gun_facing = 1;
			break;
		case 2://downward
			transform.Translate(0,-Time.deltaTime*speed,0);
			gun_facing = 2;
			break;
		case 3://right
			transform.Translate(Time.deltaTime*speed,0,0);
			gun_facing = 3;
			break;
		case 4://left
			transform.Translate(-Time.deltaTime*speed,0,0);
			gun_facing = 4;
			break;
		}

	}
	public void power_variables(int val){
		//update values after collecting a power up
		if (val == 1) {//user colected bomb
			// Pickups raise the backup as well, so a refill can reach the new total and the saved
			// stock keeps it.
			bomb_count++;bomb_count_bak++;
		} else if (val == 2) {
			bullet_count++;bullet_count_bak++;
		} else if (val == 3) {
			landmine_count++;landmine_count_bak++;
		}
		Instantiate(particle_eff, this.transform.position,Quaternion.identity);
	}

	void OnApplicationQuit () {
		//quit app
		isQuitting = true;
	}
	void OnDestroy(){
		
		// Skipped while quitting so no save is written and no result screen is spawned during
		// shutdown.
		if (!isQuitting) {
			
			if (!bonus_round) {
				
				if (GameObject.Find ("Main Camera") != null) {
					GameObject.Find ("Main Camera").GetComponent<CameraFollow> ().enabled = false;
				}
				//stop camera follow effect
				if (!bonus_round) {
					if (lvl_completed) {
						//calculate heis stats if level completed
						int store_value = bomb_count_bak * 10000 + bullet_count_bak * 100 + landmine_count_bak;
						PlayerPrefs.SetInt ("value", store_value);
						PlayerPrefs.SetFloat ("speed", speed);
						PlayerPrefs.SetFloat ("bomb_len", bomb_length);
						PlayerPrefs.SetInt ("level", level);
						
					}
					if (lvl_completed) {
						//sucess comp
						Instantiate (success);
					} else {
						//unsuccess comp
						
						Instantiate (un_success);
						//explode the enemy not encountered
						switch (level_enemy) {
						case 0:
							GameObject.Find ("Panel/V2").SetActive (false);
							
							GameObject.Find ("Panel/V3").SetActive (false);
							GameObject.Find ("Panel/V4").SetActive (false);
							GameObject.Find ("Panel/Blade").SetActive (false);
							break;
						case 1:
							GameObject.Find ("Panel/V1").SetActive (false);
							
							GameObject.Find ("Panel/V3").SetActive (false);
							GameObject.Find ("Panel/V4").SetActive (false);
							GameObject.Find ("Panel/Blade").SetActive (false);
							break;
						case 2:
							GameObject.Find ("Panel/V1").SetActive (false);
							GameObject.Find ("Panel/V2").SetActive (false);
							
							GameObject.Find ("Panel/V4").SetActive (false);
							GameObject.Find ("Panel/Blade").SetActive (false);
							break;
						case 3:
							GameObject.Find ("Panel/V1").SetActive (false);
							GameObject.Find ("Panel/V2").SetActive (false);
							GameObject.Find ("Panel/V3").SetActive (false);
							
							GameObject.Find ("Panel/Blade").SetActive (false);
							break;
						case 4:
							GameObject.Find ("Panel/V1").SetActive (false);
							GameObject.Find ("Panel/V2").SetActive (false);
							GameObject.Find ("Panel/V3").SetActive (false);
							GameObject.Find ("Panel/V4").SetActive (false);
							break;
						}

					}
				}
			} else {
				
				//if bonus round, increment Level and comp
				level++;
				PlayerPrefs.SetInt ("level", level);	
				Instantiate (success);
			}
			//destory HUD
			Destroy (GameObject.Find ("Canvas"));
		}
	}
}
