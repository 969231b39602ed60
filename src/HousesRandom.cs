/*
 * Builds a random town when the scene starts. Fixed points plus every "road" object are rotated
 * into slots and filled with cycling obstacles. "house" and "entertain" placeholders become
 * prefabs, each "box" gets a power-up, and "empty" markers get 16 enemies of rising tier.
 * enemy_creation reduces level modulo 10 before OnDestroy reads it, but powerups_creation runs
 * earlier and sees the full value.
 */
using UnityEngine;
using System.Collections.Generic;

public class HousesRandom : MonoBehaviour
{
	public GameObject[] houses, obstacles,enemies,powers;
	int level=1;
	// Use this for initialization
	void Start ()
	{
		level=PlayerPrefs.GetInt("level");
		// Removes only this component, not the GameObject, so OnDestroy runs four seconds after
		// Start.
		Destroy (this, 4);
		int ind = 0;
		GameObject[] path = GameObject.FindGameObjectsWithTag ("road");
		List<Vector3> positions = new List<Vector3> ();
		positions.Add (new Vector3 (-3.41f, -1.58f, 0));
		positions.Add (new Vector3 (-0.815f, -2.5f, 0));
		positions.Add (new Vector3 (1.815f, -1.58f, 0));
		positions.Add (new Vector3 (4.43f, -1.58f, 0));
		positions.Add (new Vector3 (7.01f, -1.58f, 0));
		positions.Add (new Vector3 (9.58f, -1.58f, 0));
		positions.Add (new Vector3 (1.8f, -0.308f, 0));
		positions.Add (new Vector3 (1.78f, -2.936f, 0));
		positions.Add (new Vector3 (7, 3.56f, 0));

		foreach (GameObject p in path) {
			positions.Add (p.transform.position);			
		}
		// Rotates the first 23 positions from a random start, e.g. start 20 gives
		// positions[20..22] then positions[0..19]; needs at least 14 road objects.
		List<Vector3> slots = new List<Vector3> (23);
		ind = Random.Range (0, 23);
		int r2 = ind;
		while (ind < 23) {			
			slots.Add (positions [ind++]);
		}
		if (slots.Count < 23) {
			ind = 0;
			while (ind < r2) {
				slots.Add (positions [ind++]);
			}
		}
		positions.Clear ();
	
		ind = Random.Range (0, 8);
		// The obstacle index cycles 0–7 from a random start, e.g. start 6 gives 6, 7, 0, 1; slot
		// 16 and slots 19 to 22 get none.
		for (int i = 0; i < 16; i++) {
			Instantiate (obstacles [ind], slots [i], Quaternion.identity);
			ind++;
			if (ind > 7)
				ind = 0;
		}
		Instantiate (obstacles [7], slots [17], Quaternion.identity);
		Instantiate (obstacles [7], slots [18], Quaternion.identity);
		RandomizeHouses ("house", 0, 5);
		RandomizeHouses ("entertain", 5, 10);
		powerups_creation ();

		enemy_creation();


	}
	void RandomizeHouses (string name, int min,int max)
	{
		int ind = min;
		// Sized max so it can be indexed by absolute prefab index; each index is taken at most
		// twice.
		int[] counter = new int[max];
		bool j;
		int val=0;
		GameObject[] house = GameObject.FindGameObjectsWithTag (name);
		ind = Random.Range (min, max);
		foreach (GameObject x in house) {
			j=true;
			// Moves ind up to a random value in [ind, max). A full index steps past it, and
			// passing max restarts from a random index.
			while(j){
				val=Random.Range(ind,max);
				for(int i=ind;i<val;i++){
					ind++;
				}
				if(ind>=max){
					ind=Random.Range(min,max);					
				}
				if(counter[ind]==2){		
					ind++;
				}else{
				counter[ind]++;
				j=false;
				}
			}
			Instantiate(houses[ind],x.transform.position,Quaternion.identity);
			Destroy(x);
		}
	}


void enemy_creation(){
	GameObject[] child=GameObject.FindGameObjectsWithTag("empty");
		List<Vector3> empty=new List<Vector3>(24);
		foreach(GameObject x in child){
			empty.Add(x.transform.position);
			Destroy(x);
		}
		int p=0;
		int i;

		int e1=Random.Range(4,8);
		int e2=Random.Range(e1+1,11);
		int e3=Random.Range(e2+1,16);
		// Changes the field, so OnDestroy maps the reduced value, e.g. level 12 becomes 2.
		level=level%10;
		// p is the enemy tier and rises at fixed spawns, e.g. level 5 gives tier 0 for spawns 1–7,
		// 1 for 8–10, 2 for 11–13 and 3 for 14–16; other levels rise at three random spawns.
		for(i=1;i<=16;i++){
			switch(level){
			case 1:
				break;
			case 2:
				if(i==13)
					p+=1;
				break;
			case 4:
				if(i==10)
					p+=1;
				else
				if(i==14)
					p+=1;
				break;
			case 5:
				if(i==8)
					p+=1;
				else
				if(i==11)
					p+=1;
				else
				if(i==14)
					p+=1;
				break;
			default:
				if(i==e1)
					p+=1;
				else
				if(i==e2)
					p+=1;
				else
				if(i==e3)
					p+=1;
				break;
			}
			// The int Range excludes its max, so the first and last remaining markers are skipped
			// while three or more remain; removing the pick stops two enemies sharing a spot.
			int ind=Random.Range(1,empty.Count-1);
			Instantiate(enemies[p],empty[ind],Quaternion.identity);
			empty.RemoveAt(ind);		
		}
}


void powerups_creation(){
		int p;
		GameObject[] boxes=GameObject.FindGameObjectsWithTag("box");
		// Boxes take consecutive prefabs, e.g. three boxes at level 2 get powers 2, 3 and 4.
		if(level%3==1)
			p=0;
		else
			p=2;
		foreach(GameObject x in boxes){
			Instantiate(powers[p++],x.transform.position,Quaternion.identity);
		}

}
		void OnDestroy(){
			Debug.Log(level);
			if(level==1)
				heromove.level_enemy=level-1;
			else
			if(level==2)
				heromove.level_enemy=level-1;
			else
			if(level==4||level==5)
				heromove.level_enemy=level-2;
			else
				heromove.level_enemy=Random.Range(0,4);
		}

}
