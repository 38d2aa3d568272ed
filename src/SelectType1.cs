using UnityEngine;

// LevelSelect's pages: content's children, countPerPage a page, side by side pageWidth apart; content slides to nowPage.
public class SelectType1 : PageSelect
{
    public Transform content;
    public int countPerPage = 10;
    public float pageWidth = 1280;
    public float speed = 10;

    void Update()
    {
        maxPage = Mathf.Max(1, (content.childCount + countPerPage - 1) / countPerPage);
        nowPage = Mathf.Clamp(nowPage, 0, maxPage - 1);
        Vector3 position = content.localPosition;
        position.x = Mathf.Lerp(position.x, -nowPage * pageWidth, Mathf.Min(1, speed * Time.unscaledDeltaTime));
        content.localPosition = position;
    }
}
