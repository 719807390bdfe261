// Stand-in for the traffic asset: a light that cycles through timed colours, and a spawner that holds an amount.
using System;
using UnityEngine;

public class TSTrafficLight : MonoBehaviour
{
    public enum LightType { Green, Yellow, Red }

    [Serializable]
    public class TSLight
    {
        public LightType lightType;
        public float lightTime = 10;
    }

    public TSLight[] lights = new TSLight[0];
    public int lightToPlay;
    float elapsed;

    void Update()
    {
        if (lights.Length == 0) return;
        elapsed += Time.deltaTime;
        if (elapsed < lights[lightToPlay].lightTime) return;
        elapsed = 0;
        lightToPlay = (lightToPlay + 1) % lights.Length;
    }
}

/// <summary>Only the amount is kept; the traffic itself is not simulated.</summary>
public class TSTrafficSpawner : MonoBehaviour
{
    public int amount;
}
