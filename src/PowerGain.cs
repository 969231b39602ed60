/*
 * Applies a pickup's effect when the player enters its trigger, choosing the effect from the
 * object's own name. Start turns the name into a lowercase key, and OnTriggerEnter switches on it.
 * Most cases call heromove.power_variables or raise a heromove value, play this object's sound,
 * hide its sprite and destroy it after a delay. The portal case ends the level once no enemies
 * remain and keeps spawning particles through ParticleEffects.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerGain : MonoBehaviour {

    string power_name;

    public GameObject hero_portal_anim;
    public GameObject particle_effect;

    static private Dictionary<string, int> enemy_point;

    void Start()
    {
        // The name must contain '(' (as a clone suffix does); for example "B_Len_Power(Clone)"
        // becomes "b_len_power". A key that matches no case makes the pickup do nothing.
        power_name = gameObject.name.Remove(gameObject.name.IndexOf('(')).ToLower(); 

    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
            switch(power_name)
                {
                    case "b_power":
                        other.GetComponent<heromove>().power_variables(1); 
                        audio.Play(); 
                        // Hiding the sprite and destroying later makes the pickup vanish at once
                        // while the sound started above keeps playing until the object is removed.
                        GetComponent<SpriteRenderer>().enabled = false;  
                        Destroy(gameObject, 1.0F); 
                        break;
                        
                
                
                    case "b_len_power":
                        // bomb_length is static and PostBomb_Effect uses it as its lifetime, so
                        // each pickup makes every later bomb effect last 0.2 seconds longer, e.g.
                        // 1.0 becomes 1.2.
                        heromove.bomb_length = heromove.bomb_length + 0.2f;
                        other.GetComponent<heromove>().power_variables(0);
                        audio.Play(); 
                        GetComponent<SpriteRenderer>().enabled = false;  
                        Destroy(gameObject, 1.5F); 
                        break;
                
                    case "s_power":
                        other.GetComponent<heromove>().speed = other.GetComponent<heromove>().speed + 0.4f; 
                        other.GetComponent<heromove>().power_variables(0);
                        audio.Play(); 
                        GetComponent<SpriteRenderer>().enabled = false;  
                        Destroy(gameObject, 1.5F); 
                        break;
                
                    case "bult_power":
                        other.GetComponent<heromove>().power_variables(2);
                        audio.Play(); 
                        GetComponent<SpriteRenderer>().enabled = false;  
                        Destroy(gameObject, 1.5F);
			            break;

                    case "landmine_power":
			            other.GetComponent<heromove>().power_variables(3); 
                        audio.Play(); 
                        GetComponent<SpriteRenderer>().enabled = false;  
                        Destroy(gameObject, 1.5F);
                        break;
                
                        case "portal":                        
                                // While any object tagged enemy remains nothing happens, so
                                // touching the portal early leaves it in place for a later visit.
                                if(GameObject.FindGameObjectsWithTag("enemy").Length == 0)
                                {
                                    GameObject.Find("Hero").GetComponent<heromove>().lvl_completed = true;  
                                    other.GetComponent<heromove>().level++;
                                    Destroy(other.gameObject);
                                    Instantiate(hero_portal_anim, transform.position, Quaternion.identity);  
                                    audio.Play(); 
                                    // The portal itself is not destroyed, so particles spawn 0.1
                                    // seconds after entry and then every 1.2 seconds for as long
                                    // as it exists.
                                    InvokeRepeating("ParticleEffects", 0.1f, 1.2f);  

                                }
                        break;                     

                }
    }

    void ParticleEffects()
    {
        Instantiate(particle_effect, transform.position, Quaternion.identity);  
    }
}
