using UnityEngine;
using System.Collections.Generic;
using PromotSystemLibrary;
using UnityEngine.UI;

/// <summary>
/// Shows _text either through normalText, when it is set, or as one sprite per character across the
/// child elements. Each entry of elements, elementImages and layoutElements must describe the same
/// slot.
/// </summary>
public class ImageNumberFont : MonoBehaviour
{
    public ImageNumberFontData fontData;
    [SerializeField]
    private string _text;
    public UnityEngine.UI.Text normalText;

    public float limitWidth = 0;
    public float CurrentWidth = 0;
    public Vector3 targetScale;
    public GameObject[] elements;
    public LayoutElement[] layoutElements;
    public Image[] elementImages;
    public List<Sprite> elementImageTargetSprites = new List<Sprite>();
    public bool trimHead = true;
    public bool fillinfoFromRight = true;


    [ContextMenu("FillInfo")]
    public void FillInfo()
    {
        if(normalText != null)
        {
            normalText.text = _text;
            for (int i = 0; i < elementImages.Length; i++)
            {
                elements[i].SetActive(false);
            }
        }
        else
        {
            // Characters with no sprite are dropped, so this list can be shorter than _text. It
            // must not hold more sprites than there are slots.
            elementImageTargetSprites = fontData.GetSourceSprite(_text);
            for (int i = 0; i < elementImages.Length; i++)
            {
                elementImages[i].sprite = null;
                elements[i].SetActive(true);
            }
            if (fillinfoFromRight)
            {
                // Right alignment puts sprite i into slot i + (slots - sprites). For example, "42"
                // in 5 slots fills slots 3 and 4.
                for (int i = elementImageTargetSprites.Count - 1; i >= 0; i--)
                {
                    elementImages[i + (elementImages.Length - elementImageTargetSprites.Count)].sprite = elementImageTargetSprites[i];
                    elementImages[elementImages.Length - elementImageTargetSprites.Count + i].SetNativeSize();
                }
            }
            else
            {
                for (int i = 0; i < elementImageTargetSprites.Count; i++)
                {
                    elementImages[i].sprite = elementImageTargetSprites[i];
                    elementImages[i].SetNativeSize();
                }
            }

            // Slots that received no sprite stay hidden, so they add nothing to the width.
            for (int i = 0; i < elementImages.Length; i++)
            {
                if (elementImages[i].sprite == null)
                {
                    elements[i].SetActive(false);
                }
            }

            if (trimHead)
            {
                for (int i = 0; i < _text.Length; i++)
                {
                    // Leading zeros are hidden but the last character always stays, so "007" shows
                    // "7" and "0" still shows "0". Text position i is treated as the slot of
                    // sprite i.
                    if (_text[i] == '0' && i != _text.Length - 1)
                    {
                        elements[fillinfoFromRight ? i + elementImages.Length - elementImageTargetSprites.Count : i].SetActive(false);
                    }
                    else
                    {
                        break;
                    }
                }
            }
            if (limitWidth > 0)
            {
                // This refreshes CurrentWidth after the slots have been shown and hidden above.
                GetWidth();
                
                if (CurrentWidth > limitWidth)
                {
                    // The scale only ever shrinks, so the visible width fits the limit. For
                    // example, limit 100 with width 125 gives scale 0.8.
                    targetScale = Vector3.one * limitWidth / GetWidth();
                }
                else
                {
                    targetScale = Vector3.one;
                }
               
                transform.localScale = targetScale;
            }
        }
        
    }

    [ContextMenu("GetLayoutElement")]
    public void GetLayoutElement()
    {
        layoutElements = new LayoutElement[elements.Length];
        for (int i = 0; i < elements.Length; i++)
        {
            layoutElements[i] = elements[i].GetComponent<LayoutElement>();
        }
    }

    /// <summary>
    /// This sums minWidth over active slots only. layoutElements must first be filled to match
    /// elements.
    /// </summary>
    public float GetWidth()
    {
        CurrentWidth = 0;
        for (int i = 0; i < elements.Length; i++)
        {
            if (elements[i].activeSelf)
            {
                CurrentWidth += layoutElements[i].minWidth;
            }
        }
        return CurrentWidth;
    }

    /// <summary>
    /// Every child must carry an Image on its own first child. Children are renamed Element1..N in
    /// child order.
    /// </summary>
    [ContextMenu("GetItems")]
    public void GetItems()
    {
        elements = new GameObject[transform.childCount];
        elementImages = new Image[transform.childCount];

        for (int i = 0; i < elements.Length; i++)
        {
            elements[i] = transform.GetChild(i).gameObject;
            elements[i].name = "Element" + (i + 1);
            elementImages[i] = elements[i].transform.GetChild(0).gameObject.GetComponent<Image>();
        }

        GetLayoutElement();
    }

    public void SetText(string str)
    {
        _text = str;
        FillInfo();
    }

    /// <summary>
    /// normalText is shown and hidden together with this object.
    /// </summary>
    void OnDisable()
    {
        if (normalText != null)
        {
            normalText.gameObject.SetActive(false);
        }
    }
    void OnEnable()
    {
        if (normalText != null)
        {
            normalText.gameObject.SetActive(true);
        }
    }

}

[System.Serializable]
public class ImageNumberFontChar
{
    public Sprite source;
    public int minWidth;
    public int minHeight;
}
