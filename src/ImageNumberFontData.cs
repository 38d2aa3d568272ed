using UnityEngine;
using System.Collections.Generic;
using PromotSystemLibrary;

/// <summary>
/// Each character is mapped to a sprite by its position in the matching sprite string, which must
/// line up with the list of the same group.
/// </summary>
public class ImageNumberFontData : MonoBehaviour {

    public bool refreshSpriteArray = true;

    public ImageNumberFontChar[] temp;
    public List<Sprite> numberSpriteArray;
    public Vector2 numberSpriteWidthAndHeight;
    public string numberSpriteString = "0123456789";
    public List<Sprite> dotSpriteArray;
    public Vector2 dotSpriteWidthAndHeight;
    public string dotSpriteString = ".";
    public List<Sprite> dollarSpriteArray;
    public Vector2 dollarSpriteWidthAndHeight;
    public string dollarSpriteString = "$";

    void Start()
    {

    }

    [ContextMenu("SortNumberSprite")]
    public void SortNumberSprite()
    {
        // After sorting, sprite order must match numberSpriteString, because the digit's index in
        // that string selects the sprite.
        numberSpriteArray.Sort((a, b) =>
        {
            return string.Compare(a.name, b.name);
        });
    }

    /// <summary>
    /// An out-of-range index returns null instead of throwing.
    /// </summary>
    public Sprite GetSourceSprite(List<Sprite> array, int targetCharIndex)
    {
        if (targetCharIndex < 0 || targetCharIndex >= array.Count)
        {
            return null;
        }
        return array[targetCharIndex];
    }

    public List<Sprite> GetSourceSprite(string targetStr)
    {
        List<Sprite> result = new List<Sprite>();
        for (int i = 0; i < targetStr.Length; i++)
        {
            // The dot group is checked first, then dollar, then digits. A character in none of
            // them is skipped, and an empty string yields an empty list.
            int indexOf = dotSpriteString.IndexOf(targetStr[i]);
            if(indexOf != -1)
            {
                result.Add(dotSpriteArray[indexOf]);
            }
            else
            {
                indexOf = dollarSpriteString.IndexOf(targetStr[i]);
                if (indexOf != -1)
                {
                    result.Add(dollarSpriteArray[indexOf]);
                }
                else
                {
                    indexOf = numberSpriteString.IndexOf(targetStr[i]);
                    if (indexOf != -1)
                    {
                        result.Add(numberSpriteArray[indexOf]);
                    }
                }
            }
        }
        return result;
    }
}
