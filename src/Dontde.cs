/*
 * Keeps this object alive across scene loads.
 */
using UnityEngine;

public class Dontde : MonoBehaviour {
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
    [ContextMenu("fgfgd")]
    void sas()
    {
        // Editor tool that destroys objects named "Tree" until none remain.
        while (GameObject.Find("Tree")!=null)
        {
            DestroyImmediate(GameObject.Find("Tree"));
        }
    }
}
