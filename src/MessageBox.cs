/*
 * ShowTip builds a Canvas with a raycaster, a label and a single Text child captioned with button.
 * That child's Button calls OnOk on the MessageBox component added to the root. OnOk deactivates
 * the box before destroying it, because Destroy waits until the end of the frame.
 */
using UnityEngine;
using UnityEngine.UI;

// A one-button window showing a text; OnOk closes it.
public class MessageBox : MonoBehaviour
{
    public static void ShowTip(string text, string button)
    {
        GameObject box = new GameObject("MessageBox");
        box.AddComponent<Canvas>();
        box.AddComponent<GraphicRaycaster>();
        GameObject label = new GameObject("Text");
        label.transform.SetParent(box.transform, false);
        label.AddComponent<Text>().text = text;
        Text ok = new GameObject("Button").AddComponent<Text>();
        ok.transform.SetParent(box.transform, false);
        ok.text = button;
        ok.rectTransform.anchoredPosition = new Vector2(0, -60);
        ok.gameObject.AddComponent<Button>().onClick.AddListener(box.AddComponent<MessageBox>().OnOk);
    }

    public void OnOk()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
