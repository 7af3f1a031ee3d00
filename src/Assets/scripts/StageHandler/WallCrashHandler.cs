/*
 * Holds the wall debris prefabs: Stage3Handler places wallCrack and wallCrackHole itself, and
 * Crash scatters particleNum random pieces from crashs around the bullet. Each piece flies out,
 * arcs and spins on fixed-update tweens, then MotionComplete sweeps it to x -30 and destroys it.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class WallCrashHandler : MonoBehaviour
{

    public GameObject wallCrack;
    public GameObject wallCrackHole;
    public GameObject[] crashs;

    public int particleNum;

    void Start()
    {

    }

    public void Crash()
    {
        GameObject newParicle;

        int crashIndex;

        for (int i = 0; i < particleNum; i++)
        {
            //파편 동작을 위한 인덱스 연산
            crashIndex = Random.Range(0, crashs.Length);

            newParicle = Instantiate(crashs[crashIndex], GlobalData.bullet.transform.position, transform.rotation) as GameObject;
            CrashMotion(newParicle);
        }
    }

    void CrashMotion(GameObject target)
    {
        float newScaleRatio = Random.Range(0.3f, 0.7f);
        float duraton = Random.Range(1.0f, 3.0f);

        // Shrinks each piece to between 30% and 70% of its size and sets its z scale to 0.
        target.transform.localScale = new Vector3(target.transform.localScale.x * newScaleRatio, target.transform.localScale.y * newScaleRatio, 0);

        // The y offset uses the integer overload, so it is a whole number from -3 to 2; x is a
        // float from -10 to 1.
        target.transform.position += new Vector3(Random.Range(-10.0f, 1.0f), Random.Range(-3, 3), 0);


        target.transform.DOLocalRotate(new Vector3(0, 0, Random.Range(-900f, -1800f)), 6, RotateMode.LocalAxisAdd)
            .SetEase(Ease.Linear).SetUpdate(UpdateType.Fixed);
        target.transform.DOMoveX(Random.Range(-5f, 30f), duraton)
            .SetEase(Ease.OutQuad).OnComplete(() =>
            {
                MotionComplete(target);
            }).SetUpdate(UpdateType.Fixed);
        // Two y tweens form an arc: up or down by as much as 20 over the first half, then down to
        // y -3 over the second half.
        target.transform.DOMoveY(target.transform.position.y + Random.Range(-20f, 20), duraton / 2).SetEase(Ease.OutSine).SetUpdate(UpdateType.Fixed);
        target.transform.DOMoveY(-3, duraton / 2).SetEase(Ease.InSine).SetDelay(duraton / 2).SetUpdate(UpdateType.Fixed);
    }

    void MotionComplete(GameObject target)
    {
        float newDuraton = Random.Range(1.0f, 2.0f);
        target.transform.DOMoveX(-30, newDuraton).SetEase(Ease.InCubic).OnComplete(() =>
        {
            DestroyObject(target);
        }).SetUpdate(UpdateType.Fixed);

        target.transform.DOMoveY(Random.Range(0f, 6), newDuraton / 2).SetEase(Ease.OutCirc).SetUpdate(UpdateType.Fixed);
    }

    void DestroyObject(GameObject target)
    {
        Destroy(target);
    }
}
