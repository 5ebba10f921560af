/*
 * Each frame this resizes the UI element to its real size times the smaller of the parent's width
 * and height ratios to a 1032 by 600 layout, which keeps its proportions.
 */
using UnityEngine;

public class BTScale : MonoBehaviour {
	public RectTransform parentsize;
	const float basewidth = 1032;
	const float baseheight = 600;

	public float realwidth;
	public float realheight;
	void Update()
	{
		float scalewidth=parentsize.rect.width/basewidth;
		float scaleheight=parentsize.rect.height/baseheight;
		float scalevalue=0;

		if (scalewidth < scaleheight) {
			scalevalue = scalewidth;
		} else {
			scalevalue = scaleheight;
		}
		gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (realwidth* scalevalue, realheight* scalevalue);
	}

}
