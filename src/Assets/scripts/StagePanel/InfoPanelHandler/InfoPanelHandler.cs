/*
 * Coordinates the InfoHandler rows below this panel. It assigns each row a unit by its position,
 * fills in the best record and plays staggered result reveals. A result marked as a new record is
 * copied into the row's number with a scramble, the break-record sound plays, and the result area
 * collapses. ShowResult and HideResult shift the whole row container and forward the call to every
 * row.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InfoPanelHandler : MonoBehaviour
{
    public RectTransform rectTransform;
    public RectTransform infoRects;

    public AudioSource breakeScoreSound;

    private InfoHandler[] infos;
    private float scaleY;

    private void Awake()
    {
        scaleY = ( 16f / 9f ) / ( (float)Camera.main.pixelWidth / (float)Camera.main.pixelHeight );

        // Only active child rows are collected, in hierarchy order. The row indices used below
        // depend on that order.
        infos = GetComponentsInChildren<InfoHandler>(false);

        SetDefualtPosition();
        SetInfosUnit();

    }

    private void SetDefualtPosition()
    {
        for ( int i = 0; i < infos.Length; i++ )
        {
        }
    }

    private void SetInfosUnit()
    {
        for ( int i = 0; i < infos.Length; i++ )
        {
            if ( i == 0 )
            {
                // Index 0 gets km, 1 gets %, 4 gets km/h, and every other index gets an empty
                // unit.
                infos[i].SetUnit("km");
            }
            else if ( i == 1 )
            {
                infos[i].SetUnit("%");
            }
            else if ( i == 4 )
            {
                infos[i].SetUnit("km/h");
            }else
            {
                infos[i].SetUnit(string.Empty);
            }
        }
    }

    public void SetData()
    {
        // Only the first row receives a number here.
        infos[0].SetNumber( StageDataHandler.bestRecord.ToString() );
    }

    /// <summary>
    /// Reveals one row's result, with index counting into the rows collected in Awake. Each row
    /// waits 0.5 s per index, so index 3 starts after 1.5 s. Only index 0 shows the given value;
    /// other rows scramble to "-".
    /// </summary>
    public void SetResult(int index, float value, bool isBreakRecord=false)
    {
        float tweenTime = 1;
        float delayTime = 0.5f * index;
        string result = "-";

        if ( index == 0 )
        {
            result = value.ToString();
        }

        if ( isBreakRecord == true )
        {
            infos[index].resultTxt.DOText(result, tweenTime, false, ScrambleMode.Numerals)
                .SetEase(Ease.Linear)
                .SetDelay( delayTime )
                .OnComplete( () => OnCompleteResultRecord(infos[index], index) )
                .OnStart( () => OnStartCoundScore(index) );
        }
        else
        {
            infos[index].resultTxt.DOText(result, tweenTime, false, ScrambleMode.Numerals)
                .SetEase(Ease.Linear)
                .SetDelay( delayTime )
                .OnComplete( () => OnCompleteCoundScore(index) )
                .OnStart( () => OnStartCoundScore(index) );
        }
    }

    private void OnStartCoundScore(int index)
    {
        if ( index == 1 )
        {
        }
    }

    private void OnCompleteCoundScore(int index)
    {
        if ( index == 4 )
        {
        }
    }

    public void ShowResult()
    {

        // The container shifts 50 units left while results are shown, and HideResult puts it back
        // at x=0.
        infoRects.anchoredPosition = new Vector2( -50, infoRects.anchoredPosition.y);

        for ( int i = 0; i < infos.Length; i++ )
        {
            infos[i].ShowResult();
        }
    }

    public void HideResult()
    {
        infoRects.anchoredPosition = new Vector2( 0, infoRects.anchoredPosition.y);

        for ( int i = 0; i < infos.Length; i++ )
        {
            infos[i].HideResult();
        }
    }

    private void OnCompleteResultRecord(InfoHandler targetInfo, int index)
    {
        // The number text scrambles to the just-revealed result after 0.3 s, and the break-record
        // sound plays when that scramble starts.
        targetInfo.number.DOText(targetInfo.resultTxt.text, 1, true, ScrambleMode.Numerals).SetDelay( 0.3f ).OnStart( OnStartBreakRecord );
        targetInfo.BreakRecord();

        if ( index == 4 )
        {
        }
    }

    private void OnStartBreakRecord()
    {
        breakeScoreSound.Play();
    }

    private void TextNumbericMotion(Text targetText, string targetString, float tweenTime, float delayTime)
    {
        targetText.DOText(targetString, tweenTime, true, ScrambleMode.Numerals);
    }
}
