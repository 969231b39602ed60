/*
 * Drives menu and result screens, choosing its work in Start by loaded scene index and object
 * name. Scene 0 clears leftover clones, shows ammo counts decoded from the saved "value" and
 * cycles tips. Scene 1 shows a countdown and a taunt picked from heromove.level_enemy, or blinks a
 * success text, and scenes 1 and 3 call the camera's ad method. Click loads scenes by value, and
 * the repeating callbacks toggle colors and fonts each tick.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
		string[] msg;
		Text txt, txt_unsucces;
		int ind;
		private Text Bullet_txt,L_mine_txt;
		public Font font1,font2;
		// Use this for initialization
		void Start ()
		{
		if (Application.loadedLevel == 0) {
			if (GameObject.Find ("Un_succes_Canvas(Clone)") != null) {
				Destroy (GameObject.Find ("Un_succes_Canvas(Clone)"));		
			}
			if (GameObject.Find ("Success_canvas(Clone)") != null) {
				Destroy (GameObject.Find ("Success_canvas(Clone)"));
			}
			if (GameObject.Find ("villan_3_1(Clone)") != null) {
				Destroy (GameObject.Find ("villan_3_1(Clone)"));
			}

		// Packs two-digit fields: the default 10101 gives one bullet and one landmine, and 20507
		// gives 5 and 7.
		int val=PlayerPrefs.GetInt("value",10101);
		int bul=(val/100)%100;
		int landmine=val%100;
		Bullet_txt=GameObject.Find("Bullet_count").GetComponent<Text>();
		L_mine_txt=GameObject.Find("L_Mine_count").GetComponent<Text>();
		Bullet_txt.text=new_Font_numConversion(bul);
		L_mine_txt.text=new_Font_numConversion(landmine);
		InvokeRepeating("Font_change",1f,1f);
			txt = GameObject.Find ("Canvas/Image/Text").GetComponent<Text> ();
			// Random starting tip; Messages wraps ind back to 0 after 10.
			ind = Random.Range (0, 11);
			msg = new string[11];
			msg [0] = "Touch center screen for pause";
			msg [1] = "Completed ammo item will fade-out";
		msg [2] = "Swipe out all enemies in town and pass through portal";
			msg [3] = "Bonus round for every 2 levels";
		msg[4]="Explore the hidden powers in each level";
			msg [5] = "Powers are hidden in boxes";
			msg [6] = "Increse hero abilities through powers";
			msg [7] = "Be aware of new enemies. Each one is a master of themselves";
			msg [8] = "Use Landmine, Bomb and Gun shots for defending";
		msg[9]="Limited ammo with unlimited angry Bombers";
		msg[10]="Watch for timer on top right corner";
		
			InvokeRepeating ("Messages", 1f, 2.5f);
		}
		if (Application.loadedLevel == 1 && this.gameObject.name == "Panel") {
				GameObject.Find ("Main Camera").GetComponent<GoogleMobileAdsDemoScript> ().Methods_outside ();
			txt = GameObject.Find ("RawImage/Text").GetComponent<Text> ();
			txt_unsucces = GameObject.Find ("Time").GetComponent<Text> ();
			// Seconds left of 250 since scene load; only an exact "0" string selects message 7
			// below, and a negative count does not.
			txt_unsucces.text = (250 - (int)Time.timeSinceLevelLoad).ToString ();
			
			InvokeRepeating ("Un_Success_menu", 0f, 1f);
				
			// Each enemy level has two taunts, and Random.Range(6, 6) returns 6. Values outside
			// 0–3, such as 4 set by NinjaBlades, leave ind at 0.
			if (heromove.level_enemy == 0)
					ind = Random.Range (0, 2);
				if (heromove.level_enemy == 1)
					ind = Random.Range (2, 4);
				if (heromove.level_enemy == 2)
					ind = Random.Range (4, 6);
				if (heromove.level_enemy == 3)
					ind = Random.Range (6, 6);
				
			if (txt_unsucces.text == "0")
					ind = 7;
				
				msg = new string[8];
				msg [0] = "It is not a kids play ..!! kid";
				msg [1] = "That's what you got .. kid";
				msg [2] = "Better don't come in my way";
				msg [3] = "How'z my touch . . :)";
				msg [4] = "I like sole's ....";
				msg [5] = "I remember you beat my friend and this is result";
				msg [6] = "I can pass through sole";
			msg[7]="Watch for timer on top right corner";
			txt.text = msg [ind];
		}
		if(this.gameObject.name=="Text"&& Application.loadedLevel==1){
			GameObject.Find("Main Camera").GetComponent<GoogleMobileAdsDemoScript>().Methods_outside();
				txt = GameObject.Find ("Panel/Text").GetComponent<Text> ();
				InvokeRepeating ("Success_menu", 1f, 1f);
							
		}
		if (Application.loadedLevel == 3) {
				GameObject.Find ("Main Camera").GetComponent<GoogleMobileAdsDemoScript> ().Methods_outside ();
			}
}
		public void Click (int value)
		{
				// Levels divisible by 3 load scene 3 and others load scene 1; a missing level is
				// first saved as 1.
				if (value == 1) {
					if(!PlayerPrefs.HasKey("level"))
						PlayerPrefs.SetInt("level",1);
					if(PlayerPrefs.GetInt("level")%3==0){
						Debug.Log(PlayerPrefs.GetInt("level")%3);
						Application.LoadLevel (3);
					}
					else
						Application.LoadLevel (1);
				}
				if (value == 2) {
						Application.LoadLevel (2);
				}
				if (value == 3) {						
						Application.Quit ();
				}

				if (value == 0) {
						Application.LoadLevel (0);
				}
		}

		void Messages ()
		{
				if (ind == 11)
						ind = 0;
				
				txt.text = msg [ind++];
		}

		void Un_Success_menu ()
		{
				// Alternates each second between white normal size 18 and red bold size 20.
				if (txt_unsucces.color == Color.white) {
						txt_unsucces.color = Color.red;
						txt_unsucces.fontStyle = FontStyle.Bold;
					txt_unsucces.fontSize=20;
				} else {
						txt_unsucces.color = Color.white;
						txt_unsucces.fontStyle = FontStyle.Normal;
					txt_unsucces.fontSize=18;
				}
		}
		void Success_menu(){
			// Flips between green and white every second, starting one second in.
			if(txt.color==Color.green)
				txt.color=Color.white;
			else
				txt.color=Color.green;

		}
		/// <summary>
		/// Maps 0–11 to letters A–L; any other count, including above 11, shows A.
		/// </summary>
		string new_Font_numConversion(int a){
			switch(a){
			case 0:
				return "A";
			case 1:
				return "B";
			case 2:
				return "C";
			case 3:
				return "D";
			case 4:
				return "E";
			case 5:
				return "F";
			case 6:
				return "G";
			case 7:
				return "H";
			case 8:
				return "I";
			case 9:
				return "J";
			case 10:
				return "K";
			case 11:
				return "L";				
			}
			return "A";
		}

		void Font_change(){
		// Both texts follow Bullet_txt's current font, so they switch together each second.
		if(Bullet_txt.font==font2)	{
			Bullet_txt.font=font1;
			L_mine_txt.font=font1;
		}
		else{
			Bullet_txt.font=font2;
			L_mine_txt.font=font2;
		}
		}
}
