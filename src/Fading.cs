/*
 * Draws a full-screen texture over the GUI on each OnGUI pass and moves its alpha toward clear or
 * opaque. Start fades out from opaque, and EndFade fades back in.
 */
using UnityEngine;

public class Fading : MonoBehaviour {
    public Texture2D fadeOutTexture;
    public float fadeSpeed = 0.8f;

    /// <summary>
    /// Lower GUI.depth draws on top, so the texture covers other OnGUI elements.
    /// </summary>
    private int drawDepth = -1000;

    private float alpha = 1.0f;
    private float fadeDir = -1;


    void Start()
    {
        BeginFade(-1);
    }

    void OnGUI()
    {
        // fadeDir -1 lowers alpha and +1 raises it. At 0.8, a full fade takes about 1.25 s.
        alpha += fadeDir * fadeSpeed * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.depth = drawDepth;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
    }

    public float BeginFade(float direction)
    {

        fadeDir = direction;
        return (fadeSpeed);
    }

    public void EndFade()
    {
        BeginFade(1);
    }
}
