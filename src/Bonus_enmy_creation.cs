using UnityEngine;
using System.Collections.Generic;

public class Bonus_enmy_creation : MonoBehaviour
{
	//enemy objects
	public GameObject[] enemy;
	private List<Vector3> pos;
	private int i;
	private int enemy_ind;

	void Start()
	{
		//get the enemy count which is stored for bonus stage with Bonus key
		int count=PlayerPrefs.GetInt("Bonus",1);
		//storing the enemy position onto the list so that every time enemy will get creared on different position
		pos=new List<Vector3>();
		pos.Add(new Vector3(-3.41f,-2f,0f));
		pos.Add(new Vector3(-0.815f,-2.5f,0f));
		pos.Add(new Vector3(1.815f,-2f,0f));
		pos.Add(new Vector3(4.43f,-2f,0f));
		pos.Add(new Vector3(7.01f,-2f,0f));
		pos.Add(new Vector3(9.58f,-2f,0f));
		pos.Add(new Vector3(0f,-0.3f,0f));
		pos.Add(new Vector3(1.8f,1.4f,0f));
		pos.Add(new Vector3(-1f,-1.4f,0f));
		pos.Add(new Vector3(-1.8f,1.4f,0f));
		pos.Add(new Vector3(1.78f,-3.8f,0f));
		pos.Add(new Vector3(1.78f,2.936f,0f));
		pos.Add(new Vector3(-1.78f,-3.8f,0f));
		pos.Add(new Vector3(-1.78f,2.936f,0f));
		pos.Add(new Vector3(7f,3.56f,0f));
		//setting the enemy indices for creating the respective enemy
		if(count%4==1)
		{
			enemy_ind=0;
		}else if(count%4==2)
		{
			enemy_ind=1;
		}else if(count%4==3)
		{
			enemy_ind=2;
		}else if(count%4==0)
		{
			enemy_ind=3;
		}		
		//incrementing the count to load another enemy on second bohus stage
		PlayerPrefs.SetInt("Bonus",++count);
		//calling the creation function every 8 seconds
		InvokeRepeating("creation",1f,8f);
	}
	void creation()
	{
		//if already there are more than 6 enemies in the scene then move on
		if (GameObject.FindGameObjectsWithTag("enemy").Length<=6) 
		{
			//random positions
			i=Random.Range(0,12);
			//loop for creating 15 enemies at once
			for(int j=0;j<15;j++)
			{
				//instantiation
				Instantiate(enemy[enemy_ind],pos[i++],Quaternion.identity);
				i=(i>14)?0:i;
			}
		}
	}	
}
