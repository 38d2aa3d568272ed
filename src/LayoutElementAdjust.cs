/*
 * Sizes a LayoutElement from an Image on the same GameObject. Reset runs when the component is
 * added or reset in the editor, and it fetches both components and applies the size.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutElementAdjust : MonoBehaviour {

    public LayoutElement targetLayoutElement;
    public Image targetImage;

    public Vector2 rectAdjustValue = Vector2.zero;

    void Start () {
	    
	}
	
	void Update () {
	
	}

    public void Reset()
    {
        GetElement();
        SetPerfectLayoutElement();
    }

    [ContextMenu("GetElement")]
    public void GetElement()
    {
        targetLayoutElement = gameObject.GetComponent<LayoutElement>();
        targetImage = gameObject.GetComponent<Image>();
    }

    [ContextMenu("SetPerfectLayoutElement")]
    public void SetPerfectLayoutElement()
    {

        if (targetLayoutElement == null || targetImage == null)
        {
            return;
        }

        // The size is sizeDelta plus rectAdjustValue, cast to int so any fraction is dropped. For
        // example, a 120.6 by 40.2 image with an adjust of (10, 0) gets a minWidth of 130 and a
        // minHeight of 40.
        targetLayoutElement.minHeight = (int)(targetImage.rectTransform.sizeDelta.y + rectAdjustValue.y);
        targetLayoutElement.minWidth = (int)(targetImage.rectTransform.sizeDelta.x + rectAdjustValue.x);
        targetLayoutElement.preferredHeight = targetLayoutElement.minHeight;
        targetLayoutElement.preferredWidth = targetLayoutElement.minWidth;
    }

}
