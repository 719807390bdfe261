/*
 * Holds fifteen read-only float arrays in three groups of five, named by two numbers. They range
 * from three to six entries each and are read elsewhere through the static fields.
 */
using UnityEngine;

public class Map_Timer : MonoBehaviour 
{
	/// <summary>
	/// readonly only stops the fields from being reassigned; the array elements can still be
	/// changed by any caller.
	/// </summary>
	public static readonly float[] TimerValue1_1 = new float[]{28f,70f,28f};
	public static readonly float[] TimerValue1_2 = new float[]{35f,55f,60f};
	public static readonly float[] TimerValue1_3 = new float[]{35f,130f,45f};
	public static readonly float[] TimerValue1_4 = new float[]{33f,38f,155f,25f};
	public static readonly float[] TimerValue1_5 = new float[]{35f,120f,55f,120f};

	public static readonly float[] TimerValue2_1 = new float[]{50f,75f,30f};
	public static readonly float[] TimerValue2_2 = new float[]{40f,40f,35f,60f};
	public static readonly float[] TimerValue2_3 = new float[]{45f,40f,60f,55f};	
	public static readonly float[] TimerValue2_4 = new float[]{40f,45f,65f,55f,60f};
	public static readonly float[] TimerValue2_5 = new float[]{40f,45f,60f,55f,12f};

	public static readonly float[] TimerValue3_1 = new float[]{50f,75f,30f,55f};
	public static readonly float[] TimerValue3_2 = new float[]{25f,30f,25f,60f};
	public static readonly float[] TimerValue3_3 = new float[]{25f,30f,30f,40f,80f,100f};
	public static readonly float[] TimerValue3_4 = new float[]{25f,30f,40f,50f,60f};
	public static readonly float[] TimerValue3_5 = new float[]{25f,30f,40f,50f,60f,70f};
}
