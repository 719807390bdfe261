/*
 * Loading screen that starts an async scene load with activation held back and fills a progress
 * bar from a timed counter. When the counter reaches 100, the scene is allowed to switch in. Scene
 * 0 goes to Splash, and otherwise change_Map picks the scene by Map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Loading : MonoBehaviour {
	public Image LevelSCR;
	public Text LevelText;
	AsyncOperation ASY;
	void Start () {
		StartCoroutine ("Hide_Ad");
	StartCoroutine ("StartCounter");
		if (PlayerPrefs.GetInt ("Scene") == 0) {
			ASY = SceneManager.LoadSceneAsync ("Splash");
		} else {
			change_Map ();
		}
		// Both branches above assign ASY, and this must come after the load call.
		ASY.allowSceneActivation = false;
	}
	float COUNTER;
	IEnumerator StartCounter()
	{			
		while (true) {
			// The counter rises 2 every 0.08 s, so it reaches 100% after 50 steps, about 4 s,
			// whatever the real load progress.
			yield return new WaitForSeconds (0.08f);
			COUNTER += 2;
			LevelSCR.fillAmount = (COUNTER / 100);
			LevelText.text = COUNTER.ToString () + "%";
			if ((COUNTER) >= 100) {
				StopCoroutine ("StartCounter");
				ASY.allowSceneActivation = true;
			}
		}
	}
	public void change_Map()
	{
		// Map 1 loads "Playarea", and maps 2 and 3 both load "main"; any other map goes back to the
		// menu.
		if (PlayerPrefs.GetInt ("Map") == 1) {		
			ASY = SceneManager.LoadSceneAsync ("Playarea");
		}else if (PlayerPrefs.GetInt ("Map") == 2) {
			ASY = SceneManager.LoadSceneAsync ("main");
		}else if (PlayerPrefs.GetInt ("Map") == 3) {
			ASY = SceneManager.LoadSceneAsync ("main");
		}else {
			ASY = SceneManager.LoadSceneAsync ("Splash");
		}
	}
	IEnumerator Hide_Ad()
	{
		yield return new WaitForSeconds (0.00f);
		// Banner hiding is skipped when the scene has no object named "Add".
		GameObject AD = GameObject.Find("Add");
		if (AD) {
			GoogleMobileAdsDemoScript Ad = AD.GetComponent<GoogleMobileAdsDemoScript> ();
			Ad.HideBannerAds ();
		}
		StopCoroutine ("Hide_Ad");
	}
}
