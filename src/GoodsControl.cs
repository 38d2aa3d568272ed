/*
 * Plain component that only holds the public flags inUnloadArea and drop.
 */
using UnityEngine;

public class GoodsControl : MonoBehaviour {
    public bool inUnloadArea;
    public bool drop;
}
