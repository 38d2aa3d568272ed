/*
 * Pauses the game with TimeManager.scale = 0 while the tip shows, and after one second a primary
 * mouse click destroys it and restores scale 1.
 */
using UnityEngine;
using DG.Tweening;

public class Tip : MonoBehaviour {
    public bool readOver = false;
    void Start()
    {
        DOVirtual.DelayedCall(1, ReadOver);
        TimeManager.scale = 0;
    }
    void ReadOver()
    {
        readOver = true;
    }
    void Update()
    {
        if (readOver == true&&Input.GetMouseButtonDown(0))
        {
            Destroy(this.gameObject);
            TimeManager.scale = 1;
        }
    }
}
