using UnityEngine;
using UnityEngine.UI;

// Cycles an Image through its sprites, one every frameInterval seconds (the turn signals).
public class FrameImageAnimation : MonoBehaviour
{
    public Sprite[] sprites;
    public Image image;
    public float frameInterval = 0.5f;
    public float nextLeftTime;
    public int frameIndex;

    public void SetFrameIndex(int index)
    {
        frameIndex = index;
        image.sprite = sprites[index];
    }

    void Update()
    {
        nextLeftTime -= Time.deltaTime;
        if (nextLeftTime <= 0)
        {
            nextLeftTime += frameInterval;
            SetFrameIndex((frameIndex + 1) % sprites.Length);
        }
    }
}
