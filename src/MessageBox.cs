using UnityEngine;
using UnityEngine.UI;

// A one-button window showing a text; OnOk closes it.
public class MessageBox : MonoBehaviour
{
    public static void ShowTip(string text, string button)
    {
        GameObject box = new GameObject("MessageBox");
        GameObject label = new GameObject("Text");
        label.transform.SetParent(box.transform, false);
        label.AddComponent<Text>().text = text;
        GameObject ok = new GameObject("Button");
        ok.transform.SetParent(box.transform, false);
        ok.AddComponent<Text>().text = button;
        box.AddComponent<MessageBox>();
    }

    public void OnOk()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
