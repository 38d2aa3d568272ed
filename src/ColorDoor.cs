/*
 * Cycles this object's material colour through half-intensity red, green and yellow, 0.3 seconds
 * each, looping forever.
 */
using UnityEngine;
using DG.Tweening;

public class ColorDoor : MonoBehaviour
{
    private Material mat;

    // Use this for initialization
    void Start()
    {
        // Reading .material gives this renderer its own material instance.
        mat = GetComponent<Renderer>().material;

        Sequence mSequence = DOTween.Sequence();

        mSequence.Append(mat.DOColor(Color.red * 0.5f, 0.3f));
        mSequence.Append(mat.DOColor(Color.green * 0.5f, 0.3f));
        mSequence.Append(mat.DOColor(Color.yellow * 0.5f, 0.3f));
        mSequence.SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
    }
}
