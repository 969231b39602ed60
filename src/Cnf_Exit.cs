using UnityEngine;

public class Cnf_Exit : MonoBehaviour {

	/// <summary>
	/// 1 loads scene 0, 2 removes the exit menu, and any other value only closes the box.
	/// </summary>
	public void click(int val)
	{
		//destryoing the confirm exit box
		Destroy (GameObject.Find ("Confm_exit(Clone)"));
		//getting the time scale back to normal
		Time.timeScale = 1;
		//if exit done the load mainMenu, scene index to 0
		if(val == 1)
		{
			//main menu load
			Application.LoadLevel(0);
		}
		//if cacnel then clear the exit menu so that user can proceed
		if (val == 2) 
		{
			//exit menu found using the tag "exit_menu"
			GameObject[] exit_menu = GameObject.FindGameObjectsWithTag("exit_menu");
			foreach(GameObject go in exit_menu)
			{
				//then destroyed
				Destroy(go);
			}
		}
	}
}
