/*
 * Spins its object about the Y axis at 5 degrees per second.
 */
using UnityEngine;

public class Rotation_CarChoose : MonoBehaviour
{

    void Start()
	{
		
	}
	

	void Update ()
	{
		transform.Rotate (0, Time.deltaTime * 5, 0);
	}
}
