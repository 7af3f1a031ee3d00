/*
 * Holds one inspector-assigned RectTransform, and its Awake does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconsHandler : MonoBehaviour
{
    public RectTransform rectTransform;

    private void Awake()
    {
    }
}
