/*
 * Scrolls a material's texture offset at a set speed and puts the saved offset back when disabled.
 */
using UnityEngine;

public class Test : MonoBehaviour {

    public Material aa;
    public Vector2 saveBeltMaterialOffset;
    public Vector2 currentBeltMaterialOffset;
    public Vector2 beltOffsetMoveSpeed;

    void Start()
    {
        saveBeltMaterialOffset = aa.mainTextureOffset;
        currentBeltMaterialOffset = saveBeltMaterialOffset;
    }
	// Update is called once per frame
	void Update () {
        currentBeltMaterialOffset += beltOffsetMoveSpeed * Time.deltaTime;

        // Only y wraps, in the direction of travel: at speed -0.5 it reaches -1 after 2 seconds
        // and jumps to 0. The x offset keeps growing.
        if (beltOffsetMoveSpeed.y < 0)
        {
            if (currentBeltMaterialOffset.y <= -1)
            {
                currentBeltMaterialOffset.y = 0;
            }
        }
        else
        {
            if (currentBeltMaterialOffset.y >= 1)
            {
                currentBeltMaterialOffset.y = 0;
            }
        }
        
        aa.mainTextureOffset = currentBeltMaterialOffset;
	}

    void OnDisable()
    {
        // Restoring the offset matters because the change is made on the shared material, not on a
        // per-renderer copy.
        aa.mainTextureOffset = saveBeltMaterialOffset;
    }
}
