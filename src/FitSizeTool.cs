/*
 * Resizes a UI Image to fit inside its parent while keeping the image's native aspect ratio, and
 * runs on every enable. OnFitSize matches the parent's width, then shrinks uniformly if the height
 * overflows. OnFitSizeDiagonal fits the image's diagonal to the parent's width and then height,
 * and recenters it. Both finish by scaling with ratioScale, or by subtracting the padding when
 * ratioScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FitSizeTool : MonoBehaviour
{
	public int paddingHor;
	public int paddingVer;
	public bool isReverse;
	[Range (0,1)] public float ratioScale  = 1;
	void OnEnable()
	{
		OnFitSize();
	}
	public void OnFitSize()
	{
		RectTransform rec = GetComponent<RectTransform>();
		if(rec)
		{
			RectTransform parentRec = rec.parent.GetComponent<RectTransform>();
			if(parentRec)
			{
				Vector2 anchorMin = rec.anchorMin;
				Vector2 anchorMax = rec.anchorMax;
				Image img = GetComponent<Image>();
				if(img == null)return;
				img.SetNativeSize();
				Vector2 parentSize = parentRec.sizeDelta;
				// A non-positive sizeDelta, as with stretched anchors, falls back to the parent's
				// actual rect size.
				if(parentSize.x <= 0 || parentSize.y <= 0)
				{
					parentSize = parentRec.rect.size;
				}

				Vector2 recSize = rec.sizeDelta;
				float ratio = recSize.x / parentSize.x;
				// Native 200x100 in a 400x300 parent gives ratio 0.5 and size 400x200; 200/300 is
				// below 1, so no second shrink.
				rec.sizeDelta = new Vector2(parentSize.x,recSize.y / ratio );
				// test lai lan nua
				recSize = rec.sizeDelta;
				ratio = recSize.y / parentSize.y;
				// Native 100x200 in 400x300 first becomes 400x800; ratio 800/300 ≈ 2.67 then gives
				// about 150x300.
				if(ratio > 1)
				{
					rec.sizeDelta = new Vector2(recSize.x / ratio, parentSize.y);
				}
				// detail
				if(ratioScale != 0)
				{
					// With the default ratioScale of 1 the size is left unchanged; the padding
					// below is reached only when ratioScale is 0.
					rec.sizeDelta *= ratioScale;
					return;
				}
				rec.sizeDelta += new Vector2(-paddingHor,-paddingVer);
			}
		}
	}
	
	public void OnFitSizeDiagonal()
	{
		RectTransform rec = GetComponent<RectTransform>();
		if(rec)
		{
			RectTransform parentRec = rec.parent.GetComponent<RectTransform>();
			if(parentRec)
			{
				Image img = GetComponent<Image>();
				if(img == null)return;
				img.SetNativeSize();
	
				Vector2 parentSize = parentRec.sizeDelta;
				if(parentSize.x <= 0 || parentSize.y <= 0)
				{
					parentSize = parentRec.rect.size;
				}
				
				Vector2 recSize = rec.sizeDelta;

				// Native 300x400 has diagonal 500; a parent width of 250 gives ratio 0.5 and size
				// 150x200.
				float tempSize = Mathf.Sqrt(recSize.x*recSize.x + recSize.y*recSize.y);
				float ratio = parentSize.x / tempSize;

				rec.sizeDelta = new Vector2(ratio * recSize.x,ratio*recSize.y);
				
				// test lai lan nua
				recSize = rec.sizeDelta;
				tempSize = Mathf.Sqrt(recSize.x*recSize.x + recSize.y*recSize.y);
				ratio = parentSize.y / tempSize;
				// Shrink further only if the width fit left the diagonal longer than the parent's height.
				if(ratio < 1)
				{
					rec.sizeDelta = new Vector2(ratio * recSize.x,ratio*recSize.y);
				}
				// detail
				if(ratioScale != 0)
				{
					rec.sizeDelta *= ratioScale;
				}
				else
				{
					rec.sizeDelta += new Vector2(-paddingHor,-paddingVer);
				}
				rec.anchoredPosition = Vector2.zero;
			}
		}
	}
}
