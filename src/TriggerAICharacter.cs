/*
 * Sits on a child of a walking character, caches that character's CharacterWalking, and sorts
 * trigger enter and exit contacts by the other object's tag into cars (AI_Car, Player) and
 * characters. GenerateCharacters deactivates this object on the characters it spawns.
 */
using UnityEngine;


public class TriggerAICharacter : MonoBehaviour {

    CharacterWalking AICharcter;
	// Use this for initialization
	void Start () {
		
        AICharcter = GetComponentInParent<CharacterWalking>();


    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "AI_Car" || other.gameObject.tag == "Player")
        {

        }
        else if(other.gameObject.tag  == "Character")
        {
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "AI_Car" || other.gameObject.tag == "Player")
        {
           
        }
        else if(other.gameObject.tag== "Character")
        {
        }
    }

}
