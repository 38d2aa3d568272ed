/*
 * Draws page-indicator dots for a PageSelect. Creat makes one Image per page and lays the dots out
 * in a line, and Update marks the dot for the current page every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PagePoint1 : MonoBehaviour
{

    public Sprite choosePoint;
    public Sprite noChoosePoint;

    public List<Image> points = new List<Image>();


    public float xDistance = 10;
    public float yDistance;

    public Vector2 positionOffset;

    public PageSelect selector;

    public bool freashPositionInRuntime;


    // Use this for initialization
    void Start()
    {

        points.Clear();

        // The dots are built 0.1 seconds after Start rather than in it. Until then FreashPoint
        // returns early because the list is empty.
        Invoke("Creat", 0.1f);

    }

    public void Creat()
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] != null)
            {
                Destroy(points[i].gameObject);
            }

        }


        for (int i = 0; i < selector.maxPage; i++)
        {
            var tempObject = new GameObject();
            // The size starts at zero; FreashPoint later gives each dot its sprite's native size.
            tempObject.AddComponent<Image>().rectTransform.sizeDelta = Vector2.zero;

            tempObject.name = "point" + i;

            tempObject.transform.SetParent(transform);
            tempObject.transform.localScale = Vector3.one;

            points.Add(tempObject.GetComponent<Image>());

        }

        FreashPosition();
    }

    void FreashPosition()
    {
        for (int i = 0; i < points.Count; i++)
        {
            // Dot i sits at i times the spacing plus the offset. With xDistance 10 and an offset
            // of (5, 0), dot 3 lands at (35, 0).
            points[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(i * xDistance, i * yDistance) + positionOffset;
        }
    }

    void FreashPoint()
    {
        if (points.Count == 0)
        {
            return;
        }

        for (int i = 0; i < points.Count; i++)
        {
            points[i].sprite = noChoosePoint;
            points[i].SetNativeSize();

        }

        // selector.nowPage must be a valid index into points.
        points[selector.nowPage].sprite = choosePoint;
        points[selector.nowPage].SetNativeSize();


    }

    // Update is called once per frame
    void Update()
    {

        if (freashPositionInRuntime == true)
        {

            FreashPosition();
        }

        FreashPoint();
    }
}
