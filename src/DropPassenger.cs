using UnityEngine;

public class DropPassenger : MonoBehaviour
{
    public int Out_PassengerNo;


    // Start is called before the first frame update
    private void Start()
    {
        // Runs once when this object starts, so the saved passenger count always reflects the most
        // recently started drop-off point.
        PlayerPrefs.SetInt("Out_Passenger", Out_PassengerNo);
    }

}
