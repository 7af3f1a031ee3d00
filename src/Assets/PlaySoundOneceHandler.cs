/*
 * Plays one clip on an AudioSource it adds to its own object, then destroys both the source and
 * itself once the clip stops or reaches its length. Play must be called right after AddComponent,
 * before the first Update, because Update reads the source that Play creates.
 */
using UnityEngine;
using UnityEngine.Audio;

public class PlaySoundOneceHandler : MonoBehaviour {

    AudioSource sound;

    float bgmLength;

    public void Play(AudioClip targetAudio, float volum = 1, AudioMixerGroup targetMixerGroup = null, int priority = 128, float pitch = 1)
    {
        sound = gameObject.AddComponent<AudioSource>();
        sound.clip = targetAudio;
        sound.volume = volum;
        sound.priority = priority;
        sound.pitch = pitch;
        if (targetMixerGroup)
        {
            sound.outputAudioMixerGroup = targetMixerGroup;
        }
        sound.Play();

        bgmLength = sound.clip.length;
        // The length is truncated to whole milliseconds (1.23456 becomes 1.234), so the time check
        // can fire just before the real end.
        bgmLength = Mathf.Floor(bgmLength * 1000f) / 1000f;
    }

    void Update()
    {
        if (sound.isPlaying)
        {
            if (sound.time >= bgmLength)
            {
                Destroy(sound);
                Destroy(this);
            }
        }
        else
        {
            Destroy(sound);
            Destroy(this);
        }
    }
}
