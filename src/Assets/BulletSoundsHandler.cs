/*
 * Plays the game's sound effects from one component. Each one-shot effect adds a fresh
 * PlaySoundOneceHandler to this object, which plays the clip on its own AudioSource, so
 * overlapping effects don't cut each other off; clips are picked at random from their arrays.
 * Awake creates four looping sources: crank rope, rocket, rocket base layer and flier wheel. Their
 * Start methods begin playback and their Set methods nudge the volume. Awake must run before any
 * Start, Stop or Set call, because those sources are null until then.
 */
using UnityEngine;
using UnityEngine.Audio;

public class BulletSoundsHandler : MonoBehaviour {

    public AudioClip[] hitSoundClips;
    public AudioClip[] downSoundClips;
    public AudioClip[] bombSoundClips;
    public AudioClip[] impactSoundClips;
    public AudioClip[] treasureSoundClips;
    public AudioClip[] enemyBulletSoundClips;
    public AudioClip[] itemSoundClips;
    public AudioClip[] explosionSoundClips;
    public AudioClip[] shieldHitSounds;
    public AudioClip[] hammerSounds;
    public AudioClip[] flierSounds;
    public AudioClip[] orcHitSounds;
    public AudioClip[] goblinHitSounds;
    public AudioClip[] ogreHitSounds;
    public AudioClip speedItemSound;
    public AudioClip shieldItemSound;
    public AudioClip fireItemSound;
    public AudioClip crashWallSound;
    public AudioClip hitWallSound;
    public AudioClip crankSound;
    public AudioClip crankRopeLoopSound;
    public AudioClip rocketLoopSound;
    public AudioClip rocketLoopDefualtSound;
    public AudioClip wheelLoopSound;

    /// <summary>
    /// These looping sources are built once in CreateSounds and reused on every start and stop
    /// cycle.
    /// </summary>
    AudioSource crankRopeLoop;
    AudioSource rocketLoop;
    AudioSource rocketLoopDefualt;
    AudioSource wheelLoop;

    void Awake()
    {
        CreateSounds();
    }

    void CreateSounds()
    {
        crankRopeLoop = gameObject.AddComponent<AudioSource>();
        crankRopeLoop.clip = crankRopeLoopSound;
        crankRopeLoop.loop = true;

        rocketLoop = gameObject.AddComponent<AudioSource>();
        rocketLoop.clip = rocketLoopSound;
        rocketLoop.loop = true;

        rocketLoopDefualt = gameObject.AddComponent<AudioSource>();
        rocketLoopDefualt.clip = rocketLoopDefualtSound;
        rocketLoopDefualt.loop = true;
        // The base rocket layer plays at a fixed half volume under the adjustable rocket loop.
        rocketLoopDefualt.volume = 0.5f;

        wheelLoop = gameObject.AddComponent<AudioSource>();
        wheelLoop.clip = wheelLoopSound;
        wheelLoop.loop = true;
        // The wheel loop starts silent; after FlierStart, SetFlierSound raises it one step at a
        // time.
        wheelLoop.volume = 0;
    }

    /// <summary>
    /// Each call changes the wheel volume by 0.1, so the caller sets the fade rate by how often it
    /// calls; ten true calls after FlierStart reach 1.0.
    /// </summary>
    public void SetFlierSound(bool value)
    {
        if (value)
            wheelLoop.volume += 0.1f;
        else
            wheelLoop.volume -= 0.1f;
    }

    /// <summary>
    /// Resets the volume to 0 before playing, so each flier run fades in from silence instead of
    /// resuming at the last level.
    /// </summary>
    public void FlierStart()
    {
        wheelLoop.volume = 0;
        wheelLoop.Play();
    }

    public void FlierStop()
    {
        wheelLoop.Stop();
    }

    public void Flier()
    {
        // Random.Range with int arguments excludes the upper bound, so every index of the array
        // can be chosen. An empty array gives index 0 and throws. The added handler removes itself
        // and its AudioSource when the clip ends.
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(flierSounds[Random.Range(0, flierSounds.Length)]);
    }
    
    public void SetRocketSound(bool value)
    {
        if (value)
            rocketLoop.volume += 0.1f;
        else
            rocketLoop.volume -= 0.1f;
    }

    /// <summary>
    /// The adjustable layer restarts silent while the base layer starts at its fixed half volume,
    /// so the rocket is heard at once and SetRocketSound fades in the rest.
    /// </summary>
    public void RocketStart()
    {
        rocketLoop.volume = 0;
        rocketLoopDefualt.Play();
        rocketLoop.Play();
    }

    public void RocketStop()
    {
        rocketLoopDefualt.Stop();
        rocketLoop.Stop();
    }

    /// <summary>
    /// Plays the crank click once and starts the rope loop, which runs until CrankStop.
    /// </summary>
    public void CrankStart()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(crankSound);
        crankRopeLoop.Play();
    }

    public void CrankStop()
    {
        crankRopeLoop.Stop();
    }

    public void Hammer()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(hammerSounds[Random.Range(0, hammerSounds.Length)]);
    }

    public void ShieldHit()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(shieldHitSounds[Random.Range(0, shieldHitSounds.Length)]);
    }

    public void CrashWall()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(crashWallSound);
    }

    public void HitWall()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(hitWallSound);
    }

    public void Impact()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(impactSoundClips[Random.Range(0, impactSoundClips.Length)]);
    }

    public void Explosion()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(explosionSoundClips[Random.Range(0, explosionSoundClips.Length)]);
    }

    public void Bomb()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(bombSoundClips[Random.Range(0, bombSoundClips.Length)]);
    }

    public void Treasure()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(treasureSoundClips[Random.Range(0, treasureSoundClips.Length)]);
    }

    public void Hit()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        // Hit clips play at 0.7 volume; Item and OrcHit use 0.5, and the other effects use full
        // volume.
        sound.Play(hitSoundClips[Random.Range(0, hitSoundClips.Length)], 0.7f);
    }

    public void EnemyBullet()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(enemyBulletSoundClips[Random.Range(0, enemyBulletSoundClips.Length)]);
    }

    public void Item()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(itemSoundClips[Random.Range(0, itemSoundClips.Length)],0.5f);
    }

    public void Fire()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(fireItemSound);
    }

    public void Shield()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(shieldItemSound);
    }

    public void Speed()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(speedItemSound);
    }

    public void OrcHit()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(orcHitSounds[Random.Range(0, orcHitSounds.Length)], 0.5f);
    }

    public void GoblinHit()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(goblinHitSounds[Random.Range(0, goblinHitSounds.Length)]);
    }

    public void OgreHit()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(ogreHitSounds[Random.Range(0, ogreHitSounds.Length)]);
    }

    public void Down()
    {
        PlaySoundOneceHandler sound = gameObject.AddComponent<PlaySoundOneceHandler>();
        sound.Play(downSoundClips[Random.Range(0, downSoundClips.Length)]);
    }
}
