/*
 * Shows or hides every AnalogButtonHandler in the buttons array together by calling Active or
 * Deactive on each in turn.
 */
using UnityEngine;

public class ButtonUIHandler : MonoBehaviour
{
    public AnalogButtonHandler[] buttons;

    void Awake()
    {
    }

    public void ShowButtons()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].Active();
        }
    }

    public void HideButtons()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].Deactive();
        }
    }
}
