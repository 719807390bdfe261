// Stand-in for the NGUI asset: labels, sprites, buttons and position and scale tweens.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
}

public class UIButton : MonoBehaviour { }

/// <summary>Moves a factor from 0 (from) to 1 (to) over duration seconds, frame by frame, then stops.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    float factor;
    float direction;

    public void PlayForward() { Play(1); }
    public void PlayReverse() { Play(-1); }

    void Play(float dir)
    {
        direction = dir;
        enabled = true;
        Engine.Print("tween " + (dir > 0 ? "forward" : "reverse") + ": " + name);
    }

    void Update()
    {
        if (direction == 0) return;
        factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
        Apply(factor);
        if (factor == (direction > 0 ? 1 : 0)) { direction = 0; enabled = false; }
    }

    protected abstract void Apply(float t);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Apply(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
}
