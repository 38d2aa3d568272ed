/*
 * AddInfo builds the window entirely in code. It adds a Canvas and a GraphicRaycaster so the
 * buttons can receive clicks, a label, and one Text child each for "Yes" and "No", each with a
 * Button wired to OnYes or OnNo. Both answers go through Close.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

// A yes/no window: yes sends yesMessage to the target, no sends noMessage (if any); both close it.
public class InfoWindowsCtrl : MonoBehaviour
{
    public GameObject target;
    public string yesMessage;
    public string noMessage;

    public static void AddInfo(GameObject target, string text, string yesMessage, bool option, string noMessage = "")
    {
        GameObject window = new GameObject("InfoWindow");
        window.AddComponent<Canvas>();
        window.AddComponent<GraphicRaycaster>();
        GameObject label = new GameObject("Text");
        label.transform.SetParent(window.transform, false);
        label.AddComponent<Text>().text = text;
        InfoWindowsCtrl ctrl = window.AddComponent<InfoWindowsCtrl>();
        ctrl.target = target;
        ctrl.yesMessage = yesMessage;
        ctrl.noMessage = noMessage;
        for (int i = 0; i < 2; i++)
        {
            Text answer = new GameObject(i == 0 ? "Yes" : "No").AddComponent<Text>();
            answer.transform.SetParent(window.transform, false);
            answer.text = answer.name;
            answer.rectTransform.anchoredPosition = new Vector2(i == 0 ? -60 : 60, -60);
            // The cast gives the conditional expression a delegate type, because two bare method
            // groups have none.
            answer.gameObject.AddComponent<Button>().onClick.AddListener(i == 0 ? ctrl.OnYes : (UnityAction)ctrl.OnNo);
        }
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
        // Destroy only takes effect at the end of the frame, so deactivating first hides the
        // window and stops further clicks at once.
        gameObject.SetActive(false);
        Destroy(gameObject);
        // With the default empty noMessage, No only closes the window.
        if (target && !string.IsNullOrEmpty(message))
        {
            target.SendMessage(message);
        }
    }
}
