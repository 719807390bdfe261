/*
 * Exposes ShowSignal and OffSignal to callers; all three method bodies are empty.
 */
using UnityEngine;

public class TrafficSignal : MonoBehaviour
{

    private void OnEnable()
    {
    }

    public void ShowSignal()
    {
    }

    public void OffSignal()
    {
    }

}
