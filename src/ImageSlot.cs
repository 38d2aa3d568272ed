using UnityEngine;

/// <summary>
/// A gauge that animates currentPercent toward targetPercent and drives the text, fill, pole, color
/// and pointer from it.
/// </summary>
public class ImageSlot : MonoBehaviour {

    public string head;
    public bool onlyShowTotal;
    public UnityEngine.UI.Text text;
    public float maxSlot;
    public float targetSlot;
    public float currentSlot;
    public UnityEngine.UI.Image currentImage;
    public UnityEngine.UI.Image targetImage;
    public UnityEngine.UI.Image colorChangeImage;
    public Color normalColor;
    public Color warningColor;
    public float targetPercent = 0;
    public float currentPercent = 0;
    public UnityEngine.UI.Image targetPoleImage;
    public UnityEngine.UI.Image currentPoleImage;
    public Vector3 targetPoleStartLocalPosition;
    public Vector3 targetPoleEndLocalPosition;
    public Transform rotationPointer;
    public Vector3 targetRotationPointerStartRotation;
    public Vector3 targetRotationPointerEndRotation;

    public string middle = "/";
    public string trail = "t";
    public string strFormat = "f0";
    public UnityEngine.UI.Image warningImage;
    public float warningTimeLeft = 2;
    public UITween warningTween;

    public Vector2 warningFillValue;
    public float maxDelataSpeed = 100;

    void Start()
    {
        // The warning delay is 2 seconds only on level 2. Otherwise it becomes 0.2 seconds.
        if(Main.Sington().GetUserData().nowlevel != 2)
        {
            warningTimeLeft = 0.2f;
        }
    }

    void Update()
    {
        
        // The range check is inclusive at both ends, on the animated value rather than the target.
        if(currentPercent >= warningFillValue.x && currentPercent <= warningFillValue.y)
        {
            ToggleWarning(true);
        }
        else
        {
            ToggleWarning(false);
        }

        if(currentPercent != targetPercent)
        {
            // The percentage runs from 0 to 1, so the default speed of 100 reaches any target
            // within one frame longer than 0.01 s.
            currentPercent = Mathf.MoveTowards(currentPercent, targetPercent, maxDelataSpeed * Time.deltaTime);
            FreshPercentInfo();
        }
    }

    void ToggleWarning(bool warnFlag)
    {
        if(warningImage == null)
        {
            return;
        }
        if (warnFlag)
        {
            if (warningImage.rectTransform.localScale != Vector3.one)
            {
                warningImage.rectTransform.localScale = Vector3.one;
            }

            // The countdown runs only while warning and is not reset afterwards, so the tween is
            // shown at most once.
            if(warningTimeLeft > 0)
            {
                warningTimeLeft -= Time.deltaTime;
                if (warningTimeLeft <= 0 && warningTween != null && !warningTween.isTweening)
                {
                    warningTween.Show();
                }
            }
        }
        else
        {
            if (warningImage.rectTransform.localScale != Vector3.zero)
            {
                warningImage.rectTransform.localScale = Vector3.zero;
            }
            
        }
    }

    public void Init(float max, float target)
    {
        currentSlot = 0;
        maxSlot = max;
        targetSlot = target;
        if(targetImage != null)
        {
            // max must be nonzero for this ratio and the pole position.
            targetImage.fillAmount = targetSlot / maxSlot;
        }
        if (targetPoleImage != null)
        {
            targetPoleImage.rectTransform.localPosition = Vector3.Lerp(
                targetPoleStartLocalPosition,
                targetPoleEndLocalPosition,
                targetSlot / maxSlot
                );
        }

        FreshInfo(0);
    }

    public void FreshInfo(float currentValue)
    {
        currentSlot = currentValue;
        // The clamp keeps the bars within 0 to 1, while the text still shows the raw currentSlot.
        targetPercent = Mathf.Clamp01(currentSlot / maxSlot);
        FreshPercentInfo();
    }

    [ContextMenu("FreshPercentInfo")]
    void FreshPercentInfo()
    {
        if (text != null)
        {
            if (onlyShowTotal)
            {
                // The text updates immediately, while the bars follow the animated currentPercent.
                text.text = targetSlot.ToString(strFormat) + trail;
            }
            else
            {
                text.text = head + currentSlot.ToString(strFormat) + middle + targetSlot.ToString(strFormat) + trail;
            }
        }

        if(currentImage != null)
        {
            currentImage.fillAmount = currentPercent;
        }

        if (currentPoleImage != null)
        {
            // The current pole uses the target pole endpoints, so both poles move along one track.
            currentPoleImage.rectTransform.localPosition = Vector3.Lerp(
                targetPoleStartLocalPosition,
                targetPoleEndLocalPosition,
                currentPercent
                );
        }

        if(colorChangeImage != null)
        {
            colorChangeImage.color = Color.Lerp(normalColor, warningColor, currentPercent);
        }

        if(rotationPointer != null)
        {
            rotationPointer.localRotation =  Quaternion.Euler(Vector3.Lerp(targetRotationPointerStartRotation, targetRotationPointerEndRotation, currentPercent));
        }
    }
}
