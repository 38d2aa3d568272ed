/*
 * MakeList appends count clones to list and never clears it, so a second call adds to the earlier
 * icons and returns all of them. Each clone is activated whatever the template's state.
 */
using UnityEngine;
using System.Collections.Generic;

// Makes the level icons: clones of template under parent, in order.
public class LevelListMaker : MonoBehaviour
{
    public GameObject template;
    public Transform parent;
    public List<GameObject> list = new List<GameObject>();

    public List<GameObject> MakeList(int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject icon = Instantiate(template);
            icon.name = template.name;
            icon.transform.SetParent(parent, false);
            icon.SetActive(true);
            list.Add(icon);
        }
        return list;
    }
}
