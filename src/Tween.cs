using UnityEngine;

public class Tween : MonoBehaviour
{
	public TweenPosition Tweenpos;
	public UISprite SpriteUi;

	public GameObject Back;
	// Use this for initialization
	void Start ()
	{
        SpriteUi = GetComponent<UISprite>();

        Tweenpos = this.GetComponent<TweenPosition>();

        // The sprite's placed x becomes the tween's end, and the sprite is moved to the tween's
        // start x and slides back to the placed x.
        Vector3 pos = SpriteUi.gameObject.transform.localPosition;
        Tweenpos.to.x = pos.x;
        pos.x = Tweenpos.from.x;
        SpriteUi.gameObject.transform.localPosition = pos;
        Tweenpos.PlayForward();
        SpriteUi.enabled = true;

        Back.SetActive(true);
    }
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
