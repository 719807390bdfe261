using UnityEngine;

/// <summary>
/// Holds a speed value only; empty Start and Update add no behaviour.
/// </summary>
public class SpeedLimit : MonoBehaviour {
	/// <summary>
	/// Unity serializes this public field, so its Inspector value applies.
	/// </summary>
	public int Speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
