/*
 * Starts an async load of the Splash scene on Start. allowSceneActivation keeps its default, so
 * the scene switches in as soon as it is ready. checkTime turns the saved Level into a TargetTime
 * preference through a fixed table.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingSpash : MonoBehaviour {
	AsyncOperation ASY;
	float COUNTER;
	void Start () {
		// LoadSceneAsync returns at once, and the current scene keeps running until Splash has
		// loaded.
		ASY = SceneManager.LoadSceneAsync ("Splash");
	}
	void checkTime(){
		// Each branch reads Level again. Only levels 1 to 30 have an entry, and any other value
		// writes nothing, so TargetTime keeps whatever was last stored.
		if (PlayerPrefs.GetInt ("Level") == 1) {
			PlayerPrefs.SetInt ("TargetTime", 125);
		} else if (PlayerPrefs.GetInt ("Level") == 2) {
			PlayerPrefs.SetInt ("TargetTime", 270);
		} else if (PlayerPrefs.GetInt ("Level") == 3) {
			PlayerPrefs.SetInt ("TargetTime", 280);
		} else if (PlayerPrefs.GetInt ("Level") == 4) {
			PlayerPrefs.SetInt ("TargetTime", 245);
		}
		else if (PlayerPrefs.GetInt ("Level") == 5) {
			PlayerPrefs.SetInt ("TargetTime", 265);
		}  
		 else if (PlayerPrefs.GetInt ("Level") == 6) {
			PlayerPrefs.SetInt ("TargetTime", 250);
		}  
		else if (PlayerPrefs.GetInt ("Level") == 7) {
			PlayerPrefs.SetInt ("TargetTime", 175);
		}  
		else if (PlayerPrefs.GetInt ("Level") == 8) {
			PlayerPrefs.SetInt ("TargetTime", 275);
		}    
		else if (PlayerPrefs.GetInt ("Level") == 9) {
			PlayerPrefs.SetInt ("TargetTime", 320);
		}
		else if (PlayerPrefs.GetInt ("Level") == 10) {
			// Level 10 has the largest value in the table, and level 1 the smallest at 125.
			PlayerPrefs.SetInt ("TargetTime", 400);
		}  
		else if (PlayerPrefs.GetInt ("Level") == 11) {
			PlayerPrefs.SetInt ("TargetTime", 350);
		}  
		 else if (PlayerPrefs.GetInt ("Level") == 12) {
			PlayerPrefs.SetInt ("TargetTime", 330);
		}  
		else if (PlayerPrefs.GetInt ("Level") == 13) {
			PlayerPrefs.SetInt ("TargetTime", 280);
		}  
		else if (PlayerPrefs.GetInt ("Level") == 14) {
			PlayerPrefs.SetInt ("TargetTime", 350);
		}    
		else if (PlayerPrefs.GetInt ("Level") == 15) {
			PlayerPrefs.SetInt ("TargetTime", 275);
		}
		else if (PlayerPrefs.GetInt ("Level") == 16) {
			PlayerPrefs.SetInt ("TargetTime", 330);
		} 
		else if (PlayerPrefs.GetInt ("Level") == 17) {
			PlayerPrefs.SetInt ("TargetTime", 265);
		} 
		else if (PlayerPrefs.GetInt ("Level") == 18) {
			PlayerPrefs.SetInt ("TargetTime", 285);
		}
         else if (PlayerPrefs.GetInt ("Level") == 19) {
			PlayerPrefs.SetInt ("TargetTime", 300);
		}
		else if (PlayerPrefs.GetInt ("Level") == 20) {
			PlayerPrefs.SetInt ("TargetTime", 350);
		}
		else if (PlayerPrefs.GetInt ("Level") == 21) {
			PlayerPrefs.SetInt ("TargetTime", 380);
		} 
		else if (PlayerPrefs.GetInt ("Level") == 22) {
			PlayerPrefs.SetInt ("TargetTime", 295);
		} 
		else if (PlayerPrefs.GetInt ("Level") == 23) {
			PlayerPrefs.SetInt ("TargetTime", 375);
		}
         else if (PlayerPrefs.GetInt ("Level") == 24) {
			PlayerPrefs.SetInt ("TargetTime", 255);
		}
		else if (PlayerPrefs.GetInt ("Level") == 25) {
			PlayerPrefs.SetInt ("TargetTime", 265);
		}
		else if (PlayerPrefs.GetInt ("Level") == 26) {
			PlayerPrefs.SetInt ("TargetTime", 275);
		} 
		else if (PlayerPrefs.GetInt ("Level") == 27) {
			PlayerPrefs.SetInt ("TargetTime", 265);
		} 
		else if (PlayerPrefs.GetInt ("Level") == 28) {
			PlayerPrefs.SetInt ("TargetTime", 225);
		}
         else if (PlayerPrefs.GetInt ("Level") == 29) {
			PlayerPrefs.SetInt ("TargetTime", 265);
		}
		else if (PlayerPrefs.GetInt ("Level") == 30) {
			// Last case. A Level of 0 or 31, for example, matches no branch.
			PlayerPrefs.SetInt ("TargetTime", 300);
		}
		 
	}

}
