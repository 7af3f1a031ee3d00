/*
 * Plays menu music with a fade-in and fade-out. When isLoop is off, it loops a section by hand:
 * once playback reaches loopEnd seconds before the clip's end, it jumps back to loopStart. The
 * AudioSource's inspector volume is kept as the fade target, and the source starts silent.
 */
using UnityEngine;
using UnityEngine.Audio;
using DG.Tweening;

public class MenuBGMHandler : MonoBehaviour
{
    public bool isLoop = false;
    public float loopStart;
    public float loopEnd;

    public AudioSource menuBgm;

    private bool isRunning = false;
    private float bgmLength;
    private float maxVolum;

    void Awake()
    {
        menuBgm = GetComponent<AudioSource>();
        bgmLength = menuBgm.clip.length;
        bgmLength = Mathf.Floor(bgmLength * 1000f) / 1000f;
        maxVolum = menuBgm.volume;
        menuBgm.volume = 0;
        if(isLoop)
        {
            menuBgm.loop = true;
        }
    }

    void Update()
    {
        if(!isRunning)
            return;
        if (isLoop)
        {
            return;
        }

        // For example, a 60 s clip with loopEnd 2 and loopStart 5 jumps from 58 s back to 5 s.
        if (menuBgm.time >= bgmLength - loopEnd)
        {
            menuBgm.time = loopStart;
            menuBgm.Play();
        }

        if (!menuBgm.isPlaying)
        {
            menuBgm.Play();
        }
    }

    void Stop()
    {
        menuBgm.Stop();
    }

    public void PlayBGM()
    {
        // Kills any running fade on this source first, so a pending fade-out can't complete later
        // and call Stop on music that has just started.
        DOTween.Kill(menuBgm);
        menuBgm.time = 0f;
        menuBgm.Play();
        menuBgm.DOFade(maxVolum, 0.01f).SetEase(Ease.Linear);
        isRunning = true;
    }

    public void StopBGM()
    {
        menuBgm.DOFade(0, 0.5f).SetEase(Ease.Linear).OnComplete(Stop);
        // Cleared at once so Update stops restarting the music while the fade-out runs.
        isRunning = false;
    }
}
