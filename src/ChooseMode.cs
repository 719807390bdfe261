using UnityEngine;

public class ChooseMode : MonoBehaviour {
	public int Mode;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void ModeClick()
	{
		// Readers must use the same "Mode" key; value persists between sessions.
		PlayerPrefs.SetInt ("Mode", Mode);
	}


}
