using UnityEngine;

// A page selector: the page shown (nowPage) out of maxPage; the arrows call NextPage/PreviousPage.
public class PageSelect : MonoBehaviour
{
    public int maxPage = 1;
    public int nowPage;

    public void NextPage()
    {
        nowPage = Mathf.Min(nowPage + 1, maxPage - 1);
    }

    public void PreviousPage()
    {
        nowPage = Mathf.Max(nowPage - 1, 0);
    }
}
