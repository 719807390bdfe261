/*
 * Spawns one randomly chosen character prefab at this spawner's position and rotation and sets it
 * to idle.
 */
using UnityEngine;
using UnityEngine.AI;

public class GenerateCharacters : MonoBehaviour
{

    public GameObject[] Characters;

    // Use this for initialization
    void Start()
    {
        // The int overload of Random.Range excludes the maximum, so the index falls between 0 and
        // Length-1; an empty array makes Characters[0] throw.
        int RandomNO = Random.Range(0, Characters.Length);
        if (RandomNO == Characters.Length)
        {
            RandomNO = Characters.Length - 1;
        }
        GameObject go = Instantiate(Characters[RandomNO]);

        go.transform.position = transform.position;
        go.transform.localRotation = transform.rotation;

        go.GetComponent<CharacterWalking>().Current_Mode = CharacterWalking.Character_Mode.Idle;
        // Instantiate has already run CharacterWalking.OnEnable with the prefab's own mode, so
        // this call applies Idle afterwards.
        go.GetComponent<CharacterWalking>().CheckMode(go.GetComponent<CharacterWalking>().Current_Mode);

        GameObject MC = GameObject.FindGameObjectWithTag("MainCamera");

        if (MC)
        {
        }

        if (go.GetComponentInChildren<TriggerAICharacter>())
        {
            go.GetComponentInChildren<TriggerAICharacter>().gameObject.SetActive(false);
        }

    }


}
