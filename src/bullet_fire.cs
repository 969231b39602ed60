/*
 * Moves a spawned bullet in one of four directions and destroys it after one second, or sooner on
 * collision. Start copies the static heromove.gun_facing once and sets rotation and Rigidbody
 * constraints for that direction. Update then moves it at 4 units per second, so a bullet travels
 * about 4 units before it expires.
 */
using System;
using UnityEngine;

public class bullet_fire : MonoBehaviour {

    int option;

    GameObject obj;
  

	// Use this for initialization
	void Start () {

        Destroy(gameObject, 1.0f);

        // Because the value is copied here, later changes to gun_facing do not turn bullets
        // already in flight. Value 3 gets no rotation or constraints, and values outside 1 to 4
        // leave the bullet standing still.
        option = heromove.gun_facing;

        if(option == 1)
       {

            transform.rotation = Quaternion.Euler(0, 0, 90); 
            // Freezing X and Z position keeps the body on its vertical path, and freezing rotation
            // stops collisions from spinning it.
            rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ 
                |  RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        }

        else if(option == 2)
        {
            transform.rotation = Quaternion.Euler(0, 0, 270);
            rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ 
                | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        }
        
        else if(option == 4)
        {
            transform.rotation = Quaternion.Euler(0, 0, 180);

            rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ 
                | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;

        }


	
	}
	


	// Update is called once per frame
	void Update () {

       

        switch(option)
        {
            case 1:
                transform.Translate(Vector3.up * Time.deltaTime * 4.0f, Space.World); 
                break;

            case 2:
                 transform.Translate(Vector3.down * Time.deltaTime * 4.0f, Space.World);
                break;

            case 3:
                 // Unlike the other cases, this one moves in the bullet's own space rather than in
                 // world space.
                 transform.Translate(Vector3.right * Time.deltaTime * 4.0f);
                break;

            case 4:
                 transform.Translate(Vector3.left * Time.deltaTime * 4.0f, Space.World);
                break;

            default:
                 break;
        }

	}



    void OnCollisionEnter(Collision coll)
    {
        String tag = coll.gameObject.tag;   
                    
                    // Destructible targets are removed together with the bullet. The tags below
                    // stop only the bullet, and any other tag lets it continue until its lifetime
                    // ends.
                    if(tag == "box" || tag == "enemy" || tag == "bomb" || tag == "obstacle") 
                        {Destroy(coll.gameObject);
                         Destroy(gameObject);}

                    else if(tag == "house" || tag == "entertain" || tag == "wall")                         
                        Destroy(gameObject); 

    }



}
