/*
 * A bullet effect that speeds the global scroll up by half for a timed duration and draws a
 * ten-point trail behind the bullet with a LineRenderer. Awake sets up at once, or during a
 * tutorial first waits for a near-instant scale tween run on fixed updates. Setup starts the
 * EndEffect countdown, places the trail points and tweens both widths in from zero. FixedUpdate
 * then makes the trail follow the bullet each physics step. When the countdown ends, or
 * EndEffectByForce is called, the particles stop, the widths shrink to zero and the object is
 * destroyed after one particle lifetime.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class SpeedEffectHandler : BulletEffectHandler
{
    public ParticleSystem particle;
    public float startWidth;
    public float endWidth;

    Coroutine endEffectRoutine;
    LineRenderer lineRenderer;
    Vector3[] followLines;
    float currentSpeed;

    void Awake()
    {
        if (GlobalData.tutorials.isTutorial == true)
        {
            // Scales to 1 over 0.001s on fixed updates, so setup runs from the completion callback
            // at least one physics step later.
            transform.DOScale(1, 0.001f).SetUpdate(UpdateType.Fixed).OnComplete(OnWaitForTutorial);
        }

        else
        {
            OnWaitForTutorial();
        }
    }

    void OnWaitForTutorial()
    {
        SetEffectTime(GlobalData.itemDuration);

        lineRenderer = GetComponent<LineRenderer>();

        followLines = new Vector3[10];

        SetLineWidth();

        GlobalData.bullet.bulletSound.Speed();
    }

    void SetLineWidth()
    {
        for (int i = 0; i < 10; i++)
        {
            // Point i trails the bullet on x by scrollSpeed*i*0.3, so with scrollSpeed 10, point 3
            // sits 9 units behind; z+1 keeps it just behind the bullet in depth.
            followLines[i] = new Vector3(GlobalData.bullet.body.transform.position.x - (GlobalData.scrollSpeed * i * 0.3f), GlobalData.bullet.body.transform.position.y, GlobalData.bullet.body.transform.position.z + 1);
        }

        // From() animates from 0 up to the inspector width; only this tween's OnUpdate applies the
        // widths, so the endWidth tween below relies on it.
        DOTween.To(() => startWidth, x => startWidth = x, 0.0f, 0.5f).From().SetEase(Ease.OutQuart).OnUpdate(OnSizingStartWidth);
        DOTween.To(() => endWidth, x => endWidth = x, 0.0f, 0.5f).From().SetEase(Ease.OutQuart);
    }

    void OnSizingStartWidth()
    {
        if (lineRenderer)
        {
            lineRenderer.SetWidth(startWidth, endWidth);
        }
    }

    void FixedUpdate()
    {
        if (followLines == null)
        {
            return;
        }

        followLines[0] = GlobalData.bullet.body.transform.position;

        for (int i = 0; i < 10; i++)
        {
            float height = followLines[i].y;

            if (i != 0)
            {
                // Moves each point halfway toward the previous point's height, so vertical motion
                // ripples down the trail: previous y 2 and own y 0 give 0-(0-2)/2 = 1.
                height -= (height - followLines[i - 1].y) / 2;

                followLines[i] = new Vector3(GlobalData.bullet.body.transform.position.x - (GlobalData.scrollSpeed * i * 0.3f), height, followLines[i].z);
            }

            // Expects the LineRenderer to have at least ten positions.
            lineRenderer.SetPosition(i, followLines[i]);
        }

        currentSpeed = GlobalData.scrollSpeed;
    }

    public override void SetEffectTime(float time)
    {
        // Keeps the coroutine so EndEffectByForce can stop it.
        endEffectRoutine = StartCoroutine(EndEffect(time));
        GlobalDataHandler.SetScrollSpeed(GlobalData.scrollSpeed * 1.5f);
    }
    public override void EndEffectByForce()
    {
        // Returns early if the effect has already ended or if startItem2 is set.
        if (isEffect == false)
        {
            return;
        }

        if (GlobalData.startItem2 == true)
        {
            return;
        }

        StopCoroutine(endEffectRoutine);

        particle.Stop();
        Debug.Log(particle.startLifetime);

        // Shrinks over lifetime/1.2, e.g. 1.2s gives 1s, so the line is gone before Destroy runs
        // at the full lifetime while the last particles fade.
        DOTween.To(() => startWidth, x => startWidth = x, 0.0f, particle.startLifetime / 1.2f).SetEase(Ease.OutQuart).OnUpdate(OnSizingStartWidth);
        DOTween.To(() => endWidth, x => endWidth = x, 0.0f, particle.startLifetime / 1.2f).SetEase(Ease.OutQuart);
        Destroy(gameObject, particle.startLifetime);
    }

    /// <summary>
    /// Waits for the startItem2, tutorial and pause flags to clear, in that order, then counts the
    /// duration in fixed time.
    /// </summary>
    IEnumerator EndEffect(float time)
    {
        while (GlobalData.startItem2 == true)
        {
            yield return null;
        }

        while (GlobalData.tutorials.isTutorial == true)
        {
            yield return null;
        }

        while (GlobalData.isPause == true)
        {
            yield return null;
        }

        float start = Time.fixedTime;
        while (Time.fixedTime < start + time)
        {
            yield return null;
        }

        // Clearing isEffect makes a later EndEffectByForce return early.
        isEffect = false;

        particle.Stop();

        DOTween.To(() => startWidth, x => startWidth = x, 0.0f, particle.startLifetime / 1.2f).SetEase(Ease.OutQuart).OnUpdate(OnSizingStartWidth);
        DOTween.To(() => endWidth, x => endWidth = x, 0.0f, particle.startLifetime / 1.2f).SetEase(Ease.OutQuart);
        Destroy(gameObject, particle.startLifetime);
    }
}
