/*
 * Animates a dotted warning line by scrolling its material's texture offset horizontally. It
 * restores the offset captured in Awake when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarnningUI : MonoBehaviour {
    public RectTransform rect;
    public Image dotLine;
    public Image dotCircle;
    public RectTransform warnningIcon;

    public RectTransform dotLineBasket;
    public RectTransform warnningIconBasket;

    private float speedOffset;
    private Vector2 savedOffset;

    void Awake()
    {
        savedOffset = dotLine.material.GetTextureOffset("_MainTex");
    }

    
    void Update()
    {
        // The offset grows by timeScale/10 each frame and wraps within 0–1. This makes the
        // scrolling stop while paused.
        speedOffset += Time.timeScale / 10;
        float v = Mathf.Repeat(speedOffset, 1);
        Vector2 offset = new Vector2(v, savedOffset.y);
        dotLine.material.SetTextureOffset("_MainTex", offset);
    }
    void OnDisable()
    {
        dotLine.material.SetTextureOffset("_MainTex", savedOffset);
    }
}
