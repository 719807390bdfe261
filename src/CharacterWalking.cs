/*
 * Drives a pedestrian's animation and spline walk from a Character_Mode, applied when the object
 * is enabled or when CheckMode is called. Walking out of the bus advances a path counter shared
 * through Map_Level, finds the matching OutPath object and teleports there before moving; walking
 * in uses path1.
 */
using SWS;
using UnityEngine;
using UnityEngine.AI;
public class CharacterWalking : MonoBehaviour
{


    public enum Character_Mode { Idle, Walk_From_Bus, Walk_into_Bus }

    public Character_Mode Current_Mode;

    splineMove SM;

    Animator animator;
                      
    private void OnEnable()
    {        
                
       animator = GetComponent<Animator>();
        SM = GetComponent<splineMove>();
        CheckMode(Current_Mode);

        tag = transform.tag;
    }

  

    public void CheckMode(Character_Mode CM)
    {
        if (CM == Character_Mode.Idle)
        {
            animator.SetBool("Walk", false);
        }
        else if (CM == Character_Mode.Walk_From_Bus)
        {

           
            // With SelectVehical 0 the counter cycles 1, 2, 3, e.g. 3 becomes 4 and wraps to 1.
            // Otherwise any increment reaches 2 or more and wraps, so path 1 is used.
            if (PlayerPrefs.GetInt("SelectVehical") == 0)
            {
                Map_Level.path_No++;
                if (Map_Level.path_No >= 4)
                {
                    Map_Level.path_No = 1;
                }

            }
            else
            {
                Map_Level.path_No++;
                if (Map_Level.path_No >= 2)
                {
                    Map_Level.path_No = 1;
                }
            }


            SM.Walk_in = false;
            // GameObject.Find needs an active object with this name; if none is found,
            // GetComponent throws.
            SM.pathContainer = GameObject.Find("OutPath" + Map_Level.path_No).GetComponent<PathManager>();
            transform.position = SM.pathContainer.transform.position;

            SM.StartMove();
            animator.SetTrigger("Walk");
        }
        else if (CM == Character_Mode.Walk_into_Bus)
        {

            SM.Walk_in = true;
            SM.pathContainer = GameObject.Find("path1").GetComponent<PathManager>();
            SM.StartMove();
            animator.SetTrigger("Walk");
        }
    }
    
}
