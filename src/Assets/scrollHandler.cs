/*
 * Scrolls a renderer's texture horizontally while GlobalData.currentLevel equals this object's
 * level, and restores the original offset when the object is disabled.
 */
using UnityEngine;

public class scrollHandler : MonoBehaviour {

    public float scrollOffset;
    public int level;
    private Vector2 savedOffset;
    private float speedOffset;

    void Start ()
    {
        savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
    }

    void FixedUpdate ()
    {
        if (GlobalData.currentLevel != level)
            return;
        // Grows by timeScale times scrollSpeed times scrollOffset, divided by 30, on each fixed
        // step. For example, 3 times 0.1 divided by 30 gives 0.01 per step, and the value is
        // wrapped into 0 to 1 below.
        speedOffset += Time.timeScale * (GlobalData.scrollSpeed * scrollOffset) / 30;
        float x = Mathf.Repeat(speedOffset, 1);//제한
        Vector2 offset = new Vector2(x, savedOffset.y);
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
    }

    void OnDisable()
    {
        // The shared material is the one being changed, so this resets the offset for every object
        // that uses it.
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
    }

}
