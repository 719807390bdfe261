/*
 * Each frame, sizes this object's RectTransform to realwidth and realheight, scaled by the smaller
 * of parent width/1032 and parent height/600.
 */
using UnityEngine;
using UnityEngine.UI;

public class BTScale : MonoBehaviour
{
	public RectTransform parentsize;
	public float realwidth;
	public float realheight;
	void Update()
	{
		float wscale = parentsize.rect.width / 1032f;
		float hscale = parentsize.rect.height / 600f;
		float scale= 0;
		// Example: a 516x600 parent gives scale 0.5.
		if(wscale < hscale){
			scale = wscale;
		}else{
			scale = hscale;
		}
		this.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (realwidth*scale, realheight*scale);
	}
}
