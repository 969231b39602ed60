/*
 * Counts down a level clock shown in a UI Text, flashes it in the last 30 seconds and removes the
 * Hero at zero; it also handles Escape and a pause toggle through Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

    int timeleft, time_cache;
    Text txt;

    bool paused;

    public GameObject cnfm_exit; 
   
	// Use this for initialization
	void Start () {
        txt = GetComponent<Text>();
        // The starting seconds come from the Text's initial contents, so that text must be a plain
        // integer.
        time_cache = int.Parse(txt.text); 
        paused = false; 
	}
	
	// Update is called once per frame
	void Update () {   

        // Elapsed time is truncated to whole seconds: with 120 to start and 95.7 seconds elapsed,
        // 25 is shown. A timeScale of 0 stops this clock advancing.
        timeleft = time_cache - (int) Time.timeSinceLevelLoad;
        txt.text = timeleft.ToString();

        
        if(timeleft <= 30)
        {
            //  30 Second's warning  //
            if(timeleft % 2 == 0)
                txt.color = Color.red; 
            else
                txt.color = Color.white; 

            if(timeleft == 0) // Destroying Hero           
            {
                Destroy(GameObject.Find("Hero")); 
                // Removing this component stops Update, so the Hero is destroyed once and the text
                // stays at 0.
                Destroy(this);
            }
        }

        if(Input.GetKeyDown(KeyCode.Escape))
            if(GameObject.Find("Confm_exit(Clone)") == null)
            {
                Instantiate(cnfm_exit);
                Time.timeScale = 0; 
            }

    }

    public void Pause_btn()
    {
        if(paused == true)                     // Unpausing game by button to enabled Google_ads  //
        { 
            Time.timeScale = 1;
            GameObject.Find("Pause/Text").GetComponent<Text>().text = string.Empty;
            paused = false;
            GameObject.Find("Main Camera").GetComponent<GoogleMobileAdsDemoScript>().Methods_hide();  

         }
         else                                  //  Pausing game by button to further disable Google_ads  //
        {
            GameObject.Find("Main Camera").GetComponent<GoogleMobileAdsDemoScript>().Methods_outside();  
            GameObject.Find("Pause/Text").GetComponent<Text>().text = "Paused"; 
            Time.timeScale = 0; 
            paused = true;  
        }


    }
}
