using UnityEngine;

/// <summary>
/// Blade holder for one bomb; it and its child blades live for heromove.bomb_length seconds.
/// </summary>
public class PostBomb_Effect : MonoBehaviour {

    //  Sequencing for Ninja Blades  //
	public GameObject ninja_blade;

	/// <summary>
	/// Starts at 1 and is never reset, so one Throw_blades call hands the four blades options 1 to 4.
	/// </summary>
	int bomb_option = 1;

	// Use this for initialization
	void Start ()
	{
        Destroy(gameObject, heromove.bomb_length); 
	}

    void Throw_blades(int num)
	{

		// These 4 blades are displaced by position and spread...
		// left, right, up, down - These also use rotation attached to blade
		GameObject left = Instantiate(ninja_blade, transform.position, Quaternion.identity) as GameObject; 
        // Parenting to this object means the blades are destroyed with it when the fuse timer
        // ends.
        left.SendMessage("Blade_Inisiation", bomb_option++); 
        left.transform.parent = gameObject.transform;  

        GameObject right = Instantiate(ninja_blade, transform.position, Quaternion.identity) as GameObject; 
        right.SendMessage("Blade_Inisiation", bomb_option++);  
        right.transform.parent = gameObject.transform;

        GameObject up = Instantiate(ninja_blade, transform.position, Quaternion.identity) as GameObject; 
        up.SendMessage("Blade_Inisiation", bomb_option++); 
        up.transform.parent = gameObject.transform;

        GameObject down = Instantiate(ninja_blade, transform.position, Quaternion.identity) as GameObject; 
        down.SendMessage("Blade_Inisiation", bomb_option++); 
        down.transform.parent = gameObject.transform;

	}
}
