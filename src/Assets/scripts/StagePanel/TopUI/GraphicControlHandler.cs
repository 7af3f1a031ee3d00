/*
 * Runs a high/low graphics toggle. Start loads the saved setting and sets the label and switch to
 * match. Each click flips the setting, enables or disables the main camera's bloom and blur
 * effects, tells the current stage, animates the switch and saves the new value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using DG.Tweening;

public class GraphicControlHandler : MonoBehaviour
{
    public RectTransform mask;
    public RectTransform circle;
    public Text lowHighText;
    private bool isGraphicEnable;

    private void Start()
    {
        isGraphicEnable = GlobalDataHandler.GetGraphicEnable();

        if ( isGraphicEnable == true )
        {
            lowHighText.text = "high";
        }
        else
        {
            lowHighText.text = "low";
        }

        SetToggleBtn(isGraphicEnable);
    }

    private void SetToggleBtn(bool value)
    {
        float animationTime = 0.3f;

        if ( value == true )
        {
            // All switch tweens ignore Time.timeScale, so the toggle still animates while paused.
            mask.DOSizeDelta(new Vector2(60, 28), animationTime).SetEase(Ease.OutQuart).SetUpdate( UpdateType.Normal, true );
            circle.DOLocalMoveX(16, animationTime).SetEase(Ease.OutQuart).SetUpdate( UpdateType.Normal, true );
            lowHighText.text = "high";
        }
        else
        {
            // Low collapses the mask to zero width and moves the knob to x=-16, mirroring high's
            // 60-wide mask and x=16 knob.
            mask.DOSizeDelta(new Vector2(0, 28), animationTime).SetEase(Ease.OutQuart).SetUpdate( UpdateType.Normal, true );
            circle.DOLocalMoveX(-16, animationTime).SetEase(Ease.OutQuart).SetUpdate( UpdateType.Normal, true );
            lowHighText.text = "low";
        }
    }

    public void OnClick()
    {
        // Either effect may be missing from the main camera, and each is only touched when found.
        BloomOptimized bloom = Camera.main.GetComponent<BloomOptimized>();
        BlurOptimized blurOptimized = Camera.main.GetComponent<BlurOptimized>();
        if ( isGraphicEnable == true )
        {
            isGraphicEnable = false;
            if ( bloom != null )
            {
                bloom.enabled = false;
            }
            if ( blurOptimized != null )
            {
                // Blur is toggled only when its blurSize is nonzero, so a blur set to size 0 keeps
                // its current enabled state.
                if ( blurOptimized.blurSize != 0 )
                {
                    blurOptimized.enabled = false;
                }
            }
        }
        else
        {
            isGraphicEnable = true;
            if ( bloom != null )
            {
                bloom.enabled = true;
            }
            if ( blurOptimized != null )
            {
                if ( blurOptimized.blurSize != 0 )
                {
                    blurOptimized.enabled = true;
                }
            }
        }

        // Unity's object test is false for a missing or destroyed stage, and then the stage is not
        // told.
        if ( GlobalData.stage )
        {
            GlobalData.stage.GraphicEnable(isGraphicEnable);
        }
        
        
        SetToggleBtn(isGraphicEnable);
        GlobalDataHandler.SetGraphicEnable(isGraphicEnable);
    }
}
