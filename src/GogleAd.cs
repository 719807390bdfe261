/*
 * On first launch, detected by FirstTime reading 0, seeds the save data with map routes 1-3
 * unlocked, level 1, starter vehicles, 25000 XP and a transmission setting. It then sets FirstTime
 * to a nonzero value so this runs only once.
 */
using UnityEngine;

public class GogleAd : MonoBehaviour {
	private static GogleAd instance = null;
	public static GogleAd Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		if (PlayerPrefs.GetInt ("FirstTime") == 0) {
			for (int i=1; i <= 3; i++) {
				PlayerPrefs.SetInt ("Map" + i + "RouteUnlock", 1);
				PlayerPrefs.SetInt("Current_Level",1);
			}
			PlayerPrefs.SetInt ("Bus_0Lock", 1);
			PlayerPrefs.SetInt ("Bus_1Lock", 0);
			PlayerPrefs.SetInt ("Bus_2Lock", 0);
			PlayerPrefs.SetInt ("Bus_3Lock", 0);
			PlayerPrefs.SetInt ("Taxi_0Lock", 1);
			PlayerPrefs.SetInt ("Taxi_1Lock", 1);
			PlayerPrefs.SetInt ("Total_XP", 25000);
			PlayerPrefs.SetInt ("FirstTime", 123456);
			PlayerPrefs.SetInt("Tranmission",1);
		}
	}
	void Update () {
		
	}
}
