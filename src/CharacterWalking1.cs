/*
 * Walks an object back and forth along the transforms under pathGroup, turning to face the current
 * target each frame and moving forward at speed. GetSteer advances the target index when the
 * walker is within distance and reverses direction at either end. ResetMe and the AccidentCheck
 * coroutine return a walker that has stalled to its start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
public class CharacterWalking1 : MonoBehaviour
{


    public float distance;
    List<Transform> path;
    public Transform pathGroup;
    public float speed = 2;
    public int curentObj;
    public bool Walk = true;


    Vector3 MyLastPosition;
    Vector3 MyStartPosition;
    Quaternion MyStartRotation;
    float ResetTime = 10;
    bool Reset = true;
    bool death;

    public bool AheadPlayer;

    void Start()
    {
        GetPath();
        MyStartPosition = transform.position;
        MyStartRotation = transform.rotation;
        MyLastPosition = transform.position;
        AheadPlayer = false;
    }

    void GetPath()
    {
        // GetComponentsInChildren includes pathGroup itself, so path[0] is the group's own
        // transform, and the points follow hierarchy order.
        Transform[] myPath = pathGroup.GetComponentsInChildren<Transform>();
        path = new List<Transform>();
        foreach (Transform item in myPath)
        {
            if (item != transform)
            {
                path.Add(item);
            }
        }
    }

    public int rs;
    void GetSteer()
    {
        float dis = Vector3.Distance(transform.position, path[curentObj].position);
        if (dis < distance)
        {
            // Going back, reaching index 0 turns it into 1 and sets the direction forward again,
            // so the root is targeted only at the start, e.g. with 4 entries the targets run 0, 1,
            // 2, 3, 2, 1, 2, 3.
            if (rs == 1)
            {
                curentObj = curentObj - 1;
                if (curentObj == 0)
                {
                    curentObj = curentObj + 1;
                    rs = 0;
                }
            }
            else
            {
                curentObj = curentObj + 1;
            }
        
        }

        if (curentObj >= path.Count)
        {
            curentObj = curentObj - 1;
            rs = 1;

        }

    }

    void Update()
    {
        if (Walk)
        {
            GetSteer();
            // LookAt also pitches toward targets at another height, and Translate moves along that
            // local forward.
            transform.LookAt(path[curentObj]);
            transform.Translate(Vector3.forward * Time.deltaTime * speed);
        }     
    }

    public void ResetMe()
    {
       
        // Walkers flagged AheadPlayer keep their place.
        if (AheadPlayer == false)
        {
            gameObject.transform.position = MyStartPosition;
            curentObj = 0;
        }
    }

    IEnumerator AccidentCheck()
    {
        while (true)
        {
            yield return new WaitForSeconds(ResetTime);

            // Exact Vector3 equality after ResetTime seconds means the walker has not moved at all
            // since the last check.
            if (MyLastPosition == transform.position)
            {
                ResetMe();
            }
            MyLastPosition = transform.position;
        }
    }







}
