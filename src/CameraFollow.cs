using UnityEngine;

/// <summary>
/// Keeps the camera over the hero, moving its x and y with the hero's and keeping its own z.
/// </summary>
public class CameraFollow : MonoBehaviour {
	//the hero, looked up once
	private Transform hero;

	void Start () {
		hero = GameObject.FindWithTag ("Player").transform;
	}

	void Update () {
		transform.position = new Vector3 (hero.position.x, hero.position.y, transform.position.z);
	}
}
