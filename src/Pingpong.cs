/*
 * Pulses the attached RawImage white, with its alpha rising from 0 to 1 and back every two
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Pingpong : MonoBehaviour {
	RawImage ColorImg;
	void Start () {
		ColorImg = GetComponent<RawImage> ();
	}
	float x;
	void Update () {
		x = Mathf.PingPong (Time.time, 1);
		ColorImg.color = new Color (1, 1, 1, x);
	}
}
