/*
 * In Awake, puts a copy of replaceObj at this object's pose and parent, then destroys itself.
 */
using UnityEngine;

public class Replace : MonoBehaviour {
    public GameObject replaceObj;
    void Awake()
    {
        Debug.Log("xdcfds");
        GameObject go = Instantiate(replaceObj, transform.position, transform.rotation);
        go.transform.parent = transform.parent;
        Destroy(gameObject);
    }

}
