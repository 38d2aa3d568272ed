using UnityEngine;
using UnityEngine.UI;

// A yes/no window: yes sends yesMessage to the target, no sends noMessage (if any); both close it.
public class InfoWindowsCtrl : MonoBehaviour
{
    public GameObject target;
    public string yesMessage;
    public string noMessage;

    public static void AddInfo(GameObject target, string text, string yesMessage, bool option, string noMessage = "")
    {
        GameObject window = new GameObject("InfoWindow");
        GameObject label = new GameObject("Text");
        label.transform.SetParent(window.transform, false);
        label.AddComponent<Text>().text = text;
        InfoWindowsCtrl ctrl = window.AddComponent<InfoWindowsCtrl>();
        ctrl.target = target;
        ctrl.yesMessage = yesMessage;
        ctrl.noMessage = noMessage;
    }

    public void OnYes()
    {
        Close(yesMessage);
    }

    public void OnNo()
    {
        Close(noMessage);
    }

    void Close(string message)
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
        if (target && !string.IsNullOrEmpty(message))
        {
            target.SendMessage(message);
        }
    }
}
