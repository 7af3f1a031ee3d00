/*
 * Drives one thrown projectile through a run. FixedUpdate moves it with a vertical speed that
 * gravity pulls down while it steers back to x = 0, and impact turns that speed into bounces while
 * reducing or raising the shared GlobalData.scrollSpeed. OnTriggerEnter2D reacts to tagged objects
 * by bouncing, slowing, diving or entering rocket and crank events, and keeps item effects in a
 * four-slot array. Boost starts a downward dive that ends at the next ground impact. Once
 * scrollSpeed falls below GlobalData.endScrollSpeed, or durability runs out, the end sequence
 * runs: stop motion, tween the camera and body, wait for the animator state tagged "end", then
 * raise OnGameEnd.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BulletHandler : MonoBehaviour
{
    /// <summary>
    /// Raised from EndAnimation, once the body animator has reached a state tagged "end".
    /// </summary>
    public delegate void OnGameEndEvent();
    public event OnGameEndEvent OnGameEnd;

    /// <summary>
    /// Raised from StartThrow after the throw state has been set.
    /// </summary>
    public delegate void OnGameStartEvent();
    public event OnGameStartEvent OnGameStart;
    /// <summary>
    /// Vertical move per fixed step, scaled by Time.timeScale. Positive moves up, and gravity
    /// subtracts from it each step while thrown.
    /// </summary>
    public float _ySpeed;
    public GameObject body;
    Animator _bodyAnim;
    bool _isThrow;
    float _rollingSpeed;
    Vector2 _velocity;
    /// <summary>
    /// Reference rebound speed. It is set at the throw and after ground impacts, and a boosted
    /// ground impact bounces back with its absolute value.
    /// </summary>
    public float oriYSpeed;

    public BulletEffectHandler featherEffect;
    public BulletEffectHandler fireEffect;
    public BulletEffectHandler shieldEffect;
    public BulletEffectHandler speedEffect;
    public GameObject explosion;
    /// <summary>
    /// Slots by effect type, as StartItemEffect fills them: 0 feather, 1 fire, 2 shield, 3 speed.
    /// Start items 0 to 2 use slots 1 to 3.
    /// </summary>
    BulletEffectHandler[] currentItemEffects;
    public SpriteRenderer bulletSprite;
    public Light bulletLight;

    /// <summary>
    /// Scale after the bulletSize upgrade. SetBulletSize adds to the current scale, so repeated
    /// calls would keep growing it.
    /// </summary>
    float oriScale;
    Vector2 _oriColliderSize;
    BoxCollider2D _bulletCollider;
    public bool isBoost;
    /// <summary>
    /// Compared with BulletStatus constants to route touches, rocket steering and collisions. The
    /// shown code only reads it.
    /// </summary>
    public string currentStatus = BulletStatus.NORMAL;
    public BulletSoundsHandler bulletSound;
    /// <summary>
    /// Set by Event and cleared by TouchUp. FixedUpdate polls it each step while in rocket status.
    /// </summary>
    bool isTouchDown;

    /// <summary>
    /// Captured when the bullet hits a rocket or crank. Touch handlers, FixedUpdate and EndEvent
    /// use it afterward.
    /// </summary>
    GoblinRocketHandler goblinRocket;
    CrankHandler crankOrc;

    public ParticleSystem bulletDestroyParticle;

    /// <summary>
    /// Counts per dive. Boost clears them and BoostDelay turns them into achievement reports, then
    /// clears them again.
    /// </summary>
    int orcKillNum = 0;
    int bomberKillNum = 0;
    int treasureKillNum = 0;

    /// <summary>
    /// Timer distance at the last ground impact. The difference at the next ground impact measures
    /// one hop.
    /// </summary>
    float bulletFloatTime;

    /// <summary>
    /// Latch so the height report happens only once.
    /// </summary>
    bool isCheckHighAchievement;

    void Awake()
    {
        // Kept hidden until StartThrow shows it.
        body.GetComponent<Renderer>().enabled = false;
        _bodyAnim = body.GetComponent("Animator") as Animator;
        _bulletCollider = transform.GetComponent("BoxCollider2D") as BoxCollider2D;
        // Cached so ResetColliderSize can undo the wider collider that Boost sets.
        _oriColliderSize = _bulletCollider.size;
        // Must exist before Start and every collision handler index into it.
        currentItemEffects = new BulletEffectHandler[4];

        SetBulletSize();
    }

    void Start()
    {
        // Each start item spawns its effect in slot item + 1 at the gun's bullet sprite x and y, 8
        // further on z. StartThrow later snaps it onto the bullet.
        if(GlobalData.startItem0)
        {
            StartItemEffect(1);
            currentItemEffects[1].transform.position = new Vector3(GlobalData.gun.bulletSprite.transform.position.x, GlobalData.gun.bulletSprite.transform.position.y, 
                currentItemEffects[1].transform.position.z + 8f);
        }

        if(GlobalData.startItem1)
        {
            StartItemEffect(2);
            currentItemEffects[2].transform.position = new Vector3(GlobalData.gun.bulletSprite.transform.position.x, GlobalData.gun.bulletSprite.transform.position.y,
                currentItemEffects[2].transform.position.z + 8f);
        }

        if(GlobalData.startItem2)
        {
            StartItemEffect(3);
            currentItemEffects[3].transform.position = new Vector3(GlobalData.gun.bulletSprite.transform.position.x, GlobalData.gun.bulletSprite.transform.position.y,
                currentItemEffects[3].transform.position.z + 8f);
        }
    }

    /// <summary>
    /// Schedules each active start item to end after a 30 delay on the fixed update loop.
    /// </summary>
    public void StartTimeCheckForStartItems()
    {
        if(GlobalData.startItem0)
        {
            DOVirtual.DelayedCall(30, () => 
            {
                OnCompleteStartItemEffect(0);
            }, true).SetUpdate(UpdateType.Fixed, false);
        }

        if(GlobalData.startItem1)
        {
            DOVirtual.DelayedCall(30, () => 
            {
                OnCompleteStartItemEffect(1);
            }, true).SetUpdate(UpdateType.Fixed, false);
        }

        if(GlobalData.startItem2)
        {
            DOVirtual.DelayedCall(30, () => 
            {
                OnCompleteStartItemEffect(2);
            }, true).SetUpdate(UpdateType.Fixed, false);
        }
    }

    /// <summary>
    /// index is the start item number 0 to 2, and its effect sits in slot index + 1. The global
    /// flag is cleared even when the slot is empty.
    /// </summary>
    void OnCompleteStartItemEffect(int index)
    {
        GlobalDataHandler.SetStartItem(index, false);
        if(currentItemEffects[index + 1])
        {
            currentItemEffects[index + 1].EndEffectByForce();
        }
    }

    void SetBulletSize()
    {
        // Example: scale 0.6 and bulletSize 2 give 2.6, and light range 2 + 2 * 2 = 6.
        oriScale = transform.localScale.x + UpgradeDataHandler.bulletSize * 1f;
        transform.localScale = new Vector3(oriScale, oriScale, 1f);

        if(bulletLight)
        {
            bulletLight.range = 2 + 2f * UpgradeDataHandler.bulletSize;
        }
    }

    void FixedUpdate()
    {
        // The stage camera advances every fixed step, thrown or not.
        if(GlobalData.stageCamera)
        {
            GlobalData.stageCamera.Enterframe();
        }

        // Uses localPosition, unlike the world position used elsewhere.
        if(transform.localPosition.y > 35f && !isCheckHighAchievement)
        {
            isCheckHighAchievement = true;
            GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_CURIOUS", 100.0f);
        }

        // Flight is integrated only in FLY. FLY_EVENT, set by feather, rocket and crank, freezes
        // this motion.
        if(_isThrow && GlobalData.currentStageStatus == GameStatus.FLY)
        {
            // Built before the feather check, so a zeroed _ySpeed first shows on the next step.
            Vector3 speedVec = new Vector3(0.0f, _ySpeed, 0.0f);

            // With an active feather, a fall above world y 4 is stopped. The cast expects slot 0
            // to hold a FeatherEffectHandler.
            if(currentItemEffects[0] && (currentItemEffects[0] as FeatherEffectHandler).isEffect)
            {
                if(_ySpeed < 0.0f)
                {
                    if(transform.position.y > 4f)
                    {
                        _ySpeed = 0f;
                    }
                }
            }

            transform.position += speedVec * Time.timeScale;

            if (GlobalData.isChangeStage == true)
            {
                _ySpeed = 0f;
            }
            else
            {
                // Example: _ySpeed 0.5 and gravity 0.02 give 0.48 on the next step at time scale
                // 1.
                _ySpeed -= GlobalData.gravity * Time.timeScale;
            }

            body.transform.Rotate(0.0f, 0.0f, _rollingSpeed * Time.timeScale);
            float newPosition = transform.position.x;
            // x eases toward 0 with a 0.1 smooth time. _velocity.x carries the damping state
            // between steps.
            newPosition = Mathf.SmoothDamp(newPosition, 0.0f, ref _velocity.x, 0.1f);
            transform.position = new Vector3(newPosition, transform.position.y, transform.position.z);
        }

        // Rocket steering runs in any stage status, held touch climbing and release descending.
        if(currentStatus == BulletStatus.ROCKET)
        {
            if(isTouchDown)
            {
                goblinRocket.Up();
            }

            else
            {
                goblinRocket.Down();
            }
        }
    }

    public void SetColliderSize(Vector2 value)
    {
        _bulletCollider.size = value;
    }

    public void ResetColliderSize()
    {
        _bulletCollider.size = _oriColliderSize;
    }

    /// <summary>
    /// Starts a dive. The kill counters are cleared before the guards, so a refused dive still
    /// clears them.
    /// </summary>
    public void Boost()
    {
        if(isBoost)
        {
            return;

        }

        orcKillNum = 0;
        bomberKillNum = 0;
        treasureKillNum = 0;

        // Refused near the ground. Example: scale 0.6 sets the floor at -1.2 + 0.3 = -0.9.
        if(transform.position.y < -1.2f + transform.localScale.x * 0.5f)
        {
            return;
        }

        if(currentStatus != BulletStatus.NORMAL || GlobalData.isChangeStage)
        {
            return;
        }

        // The booster charge is spent only after every earlier guard has passed.
        if(GlobalData.boosterUI.UseBooster() == false)
        {
            return;
        }

        bulletSound.Down();

        // A dive removes the feather at once.
        if(currentItemEffects[0])
        {
            Destroy(currentItemEffects[0].gameObject, 0);
        }

        _ySpeed = -1f;
        isBoost = true;
        // With fire active the collider becomes 20 wide to sweep targets. Otherwise it is 1.3
        // times wider, and impact restores it.
        if(currentItemEffects[1] && currentItemEffects[1].isEffect)
        {
            SetColliderSize(new Vector2(20f, _oriColliderSize.y));
        }

        else
        {
            SetColliderSize(new Vector2(_oriColliderSize.x * 1.3f, _oriColliderSize.y));
        }
    }

    /// <summary>
    /// Touch-down handler. Tutorials block it, and in feather status a touch does nothing.
    /// </summary>
    public void Event()
    {
        if(GlobalData.tutorials.isTutorial)
        {
            return;
        }

        if(currentStatus == BulletStatus.FEATHER)
        {

        }

        else if(currentStatus == BulletStatus.ROCKET)
        {
            isTouchDown = true;
            goblinRocket.PlayParticle();
        }

        else if(currentStatus == BulletStatus.CRANK)
        {
            bulletSound.Hit();
            crankOrc.ClickEvent();
        }
    }

    /// <summary>
    /// Releases rocket thrust. isTouchDown is cleared in every status except during tutorials.
    /// </summary>
    public void TouchUp()
    {
        if(GlobalData.tutorials.isTutorial)
        {
            return;
        }

        if(currentStatus == BulletStatus.ROCKET)
        {
            goblinRocket.StopParticle();
        }

        isTouchDown = false;
    }

    public void StartThrow()
    {
        // Example: accuracyPower 1.5 gives an initial upward speed of 0.5 per step.
        _ySpeed = GlobalData.gun.accuracyPower / 3f;
        oriYSpeed = _ySpeed;
        GlobalData.isChangeStage = false;
        // Spin in degrees per step, between -10 and 0, picked again at each impact.
        _rollingSpeed = Random.Range(-10.0f, 0.0f);
        _isThrow = true;
        body.GetComponent<Renderer>().enabled = true;

        if(OnGameStart != null)
        {
            OnGameStart();
        }

        bulletFloatTime = 0;

        // Start item effects placed by Start are pulled onto the bullet at local (0, 0, 2).
        if(GlobalData.startItem0)
        {
            currentItemEffects[1].transform.localPosition = new Vector3(0, 0, 2);
        }

        if(GlobalData.startItem1)
        {
            currentItemEffects[2].transform.localPosition = new Vector3(0, 0, 2);
        }

        if(GlobalData.startItem2)
        {
            currentItemEffects[3].transform.localPosition = new Vector3(0, 0, 2);
        }
    }

    /// <summary>
    /// Core bounce. disturbNum at most 1 scales the rebound down and the friction up. isGround
    /// marks a floor hit rather than an enemy hit, and isEnemyCannon keeps oriYSpeed unchanged.
    /// </summary>
    public void impact(float disturbNum = 1.0f, bool isGround = true, bool isEnemyCannon = false)
    {
        if(disturbNum > 1)
        {
            disturbNum = 1f;
        }

        // Runs before the FLY check, so ground contact ends a rocket event even in FLY_EVENT, with
        // a small upward 0.5.
        if(isGround && currentStatus == BulletStatus.ROCKET)
        {
            goblinRocket.EndByForce();
            _ySpeed = 0.5f;
        }

        if(GlobalData.currentStageStatus != GameStatus.FLY)
        {
            return;
        }

        // Any downward speed turns upward. A dive rebounds with the stored reference speed, and a
        // normal hit reflects the current speed.
        if(isBoost)
        {
            _ySpeed = Mathf.Abs(oriYSpeed);
        }

        else
        {
            _ySpeed = Mathf.Abs(_ySpeed);
        }

        ResetColliderSize();

        if(isBoost && isGround)
        {
            bulletSound.Impact();
            // BoostDelay clears isBoost 0.1 s later, so targets touched in that window still see
            // the dive.
            StartCoroutine(BoostDelay());
        }

        else if(isGround)
        {
            bulletSound.Hit();
        }

        if(isBoost && isGround)
        {
            // Example: booster 1 and bounce 3 add 0.5 + 0.5 to scroll speed and 0.4 to the
            // rebound, with a floor of 0.35.
            GlobalDataHandler.SetScrollSpeed(GlobalData.scrollSpeed + GlobalData.booster / 2 + (GlobalDataHandler.GetBounce() / 6.0f));
            _ySpeed += (GlobalData.booster + GlobalDataHandler.GetBounce()) / 10f;
            if(_ySpeed < 0.35f)
            {
                _ySpeed = 0.35f;
            }

            // An active fire effect is used up by the dive landing, giving an explosion 2 below,
            // slow motion and a sound.
            if(currentItemEffects[1] && currentItemEffects[1].isEffect)
            {
                currentItemEffects[1].EndEffectByForce();

                Instantiate(explosion, new Vector3(transform.position.x, transform.position.y - 2f, explosion.transform.localPosition.z), transform.rotation);
                GlobalData.gameHandler.StartSlowMotion(0.2f, 0.3f);
                bulletSound.Explosion();
            }

            GlobalData.stage.cameraBasket.transform.DOShakePosition(0.5f, 1, 20, 90, false);
        }

        else
        {
            // Used for every non-dive impact. Example: frictional 0.4 and disturbNum 1 give 0.3 *
            // 0.05 = 0.015. At 0.9 this becomes 0.3 * 0.15 = 0.045, and the result is never below
            // 0.01.
            float frictional = (0.5f * GlobalDataHandler.GetFrictional() + 0.1f) * (1.05f - disturbNum);
            if(frictional < 0.01f)
            {
                frictional = 0.01f;
            }
            GlobalData.scrollSpeed -= frictional;
            // Rebound keeps 80% times disturbNum and is clamped to 0.15 to 0.6. Example: 0.5 * 0.8
            // * 1 = 0.4.
            _ySpeed = _ySpeed * 0.8f * disturbNum;

            if(_ySpeed < 0.15f)
            {
                _ySpeed = 0.15f;
            }

            else if(_ySpeed > 0.6f)
            {
                _ySpeed = 0.6f;
            }
        }

        if(isGround)
        {
            // Hop length since the previous ground hit. The thresholds are checked one by one, so
            // a hop of 35 reports three achievements.
            float distance = GlobalData.timer.distance - bulletFloatTime;
            // Stored before the final 0.8 cap below, so the reference can exceed the speed
            // actually used.
            oriYSpeed = _ySpeed;
            if(distance > 10)
            {
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_ENJOY", 100.0f);
            }

            if(distance > 20)
            {
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_HELICOPTER", 100.0f);
            }

            if(distance > 30)
            {
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_CHAMP", 100.0f);
            }

            if(distance > 40)
            {
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_SNAKE", 100.0f);
            }

            bulletFloatTime = GlobalData.timer.distance;
        }

        else
        {
            if(!isEnemyCannon)
            {
                oriYSpeed = _ySpeed;
            }
        }

        // Ends the flight once scroll speed drops below the end threshold, including after this
        // hit's friction.
        if(GlobalData.scrollSpeed < GlobalData.endScrollSpeed)
        {
            ThrowEndAnimation();
        }

        _rollingSpeed = Random.Range(-10.0f, 0.0f);

        // Upper bound on any rebound.
        if(_ySpeed > 0.8f)
        {
            _ySpeed = 0.8f;
        }
    }

    public bool isThrow
    {
        get { return _isThrow; }
    }

    /// <summary>
    /// Stops motion and scrolling, sets FLY_END, then starts the camera, animator and settling
    /// tweens, each lasting 1 second.
    /// </summary>
    public void ThrowEndAnimation()
    {
        _rollingSpeed = 0.0f;
        _ySpeed = 0.0f;
        _isThrow = false;
        GlobalData.scrollSpeed = 0.0f;
        GlobalData.currentStageStatus = GameStatus.FLY_END;

        CameraGameEnd();

        GameEnd();

        // Turns the body to rest on a face. Example: z 30 rotates by -(30 % 90) - 90 = -120
        // degrees.
        body.transform.DORotate(new Vector3(0.0f, 0.0f, -body.transform.localEulerAngles.z % 90.0f - 90.0f), 1f, RotateMode.WorldAxisAdd);
        // The resting height grows with size. Example: scale 1.6 gives -2 + 1.0 * 1.3 = -0.7.
        transform.DOMoveY(- 2f + (transform.localScale.x - 0.6f) * 1.3f, 1f).SetEase(Ease.OutBounce);
        transform.DOMoveX(2f, 1f).SetEase(Ease.OutSine);
    }

    public void GameEnd()
    {
        ThrowEnd();
    }

    /// <summary>
    /// Shakes the body only; the flight state is unchanged.
    /// </summary>
    public void BrokenByHammer()
    {
        body.transform.DOShakePosition(1f, 1, 30, 90, false);
    }

    /// <summary>
    /// Acts only when durability is at or below 0. It ends all effects, hides the sprite and bursts
    /// particles tinted like the bullet.
    /// </summary>
    public void Broken(string targetName)
    {
        if(GlobalData.durabilityUI.GetDurability() <= 0)
        {
            EndEvent();

            body.GetComponent<SpriteRenderer>().enabled = false;

            bulletDestroyParticle.startColor = bulletSprite.color;
            // Adds to the particle system's start size, growing with scale above 0.66. The
            // addition accumulates if called again.
            bulletDestroyParticle.startSize += (transform.localScale.x - 0.66f) * 3;
            bulletDestroyParticle.Play();
            ThrowEndAnimation();

            if(targetName == "hammer")
            {
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_HAMMER", 100.0f);
            }

            else if(targetName == "reversCannon")
            {
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_REVERSE", 100.0f);
            }
        }
    }

    void CameraGameEnd()
    {
        // The camera returns to y 0 and orthographic size 5 over 1 second.
        GlobalData.camera.transform.DOMoveY(0.0f, 1f).SetEase(Ease.InOutQuart);
        GlobalData.camera.DOOrthoSize(5.0f, 1f).SetEase(Ease.InOutQuart);
    }

    /// <summary>
    /// The animator trigger starts the end motion, and the coroutine waits for it before
    /// EndAnimation.
    /// </summary>
    void ThrowEnd()
    {
        _bodyAnim.SetTrigger("endMotion");
        StartCoroutine(CheckEndAnimation());
    }

    void EndAnimation()
    {
        GlobalData.currentStageStatus = GameStatus.FLY_END;

        if(OnGameEnd != null)
        {
            OnGameEnd();
        }

    }

    /// <summary>
    /// Collision dispatcher. No tag reacts during a stage change, a tutorial or once scrolling is
    /// below the end speed.
    /// </summary>
    void OnTriggerEnter2D(Collider2D coll)
    {
        if(GlobalData.isChangeStage)
        {
            return;
        }

        if(GlobalData.tutorials.isTutorial)
        {
            return;
        }

        if(GlobalData.scrollSpeed < GlobalData.endScrollSpeed)
        {
            return;
        }

        // Checked before the rocket guard below, so the reverse cannon acts even during a rocket
        // event.
        if(coll.gameObject.tag == "reversCannon")
        {
            ReversCannonHandler reversCannon = coll.gameObject.GetComponent<ReversCannonHandler>();

            // The shield slot absorbs the hit. It is consumed, and the bullet bounces as on
            // ground.
            if(currentItemEffects[2])
            {
                currentItemEffects[2].EndEffectByForce();
                impact(1f, true);
            }

            else
            {
                // Without a shield every effect and event ends, and speeds are divided down. The
                // divisor is 1.5 - 0.5r for speed and 2 - 0.8r for scroll, where r is
                // shieldResistance. Example: r 0 gives /1.5 and /2, and r 1 gives /1 and /1.2.
                EndEvent();

                reversCannon.hitBullet(false);
                Debug.Log(0.5f * UpgradeDataHandler.shieldResistance);
                _ySpeed = _ySpeed / (1.5f - 0.5f * UpgradeDataHandler.shieldResistance);
                oriYSpeed = oriYSpeed / (1.5f - 0.5f * UpgradeDataHandler.shieldResistance);

                GlobalData.scrollSpeed = GlobalData.scrollSpeed / (2.0f - 0.8f * UpgradeDataHandler.shieldResistance);

                impact(1f, true);
            }
        }

        // While riding a rocket every tag below is ignored.
        if(currentStatus == BulletStatus.ROCKET)
        {
            return;
        }

        if(coll.gameObject.tag == "soldierOBJ")
        {
            if(GlobalData.currentStageStatus == GameStatus.FLY || GlobalData.currentStageStatus == GameStatus.FLY_EVENT)
            {
                // Enemies react only to a falling or level bullet.
                if(_ySpeed > 0)
                {
                    return;
                }

                SoldierHandler soldier = coll.gameObject.GetComponent<SoldierHandler>();
                if(soldier.isHit)
                {
                    return;
                }

                // Dive kills are counted for the BoostDelay achievements.
                soldier.hitBullet(isBoost);

                GlobalData.gameHandler.Smash();
                GlobalData.goldUI.SetCoin(soldier.transform.position, 2);

                orcKillNum ++;

                // Fire plus dive plows through with no sound and no bounce.
                if(currentItemEffects[1] && currentItemEffects[1].isEffect && isBoost)
                {
                    GlobalData.boosterUI.AddGuage(0.24f);
                    return;
                }

                bulletSound.Hit();
                bulletSound.OrcHit();
                GlobalData.boosterUI.AddGuage(0.24f);

                // A bounce happens only when not diving and falling slower than 0.7 per step.
                // Faster falls pass through.
                if(GlobalData.currentStageStatus == GameStatus.FLY && !isBoost && _ySpeed > -0.7f)
                {
                    impact(1.0f, false);
                }
            }
        }

        if(coll.gameObject.tag == "bomberOBJ")
        {
            if(GlobalData.currentStageStatus == GameStatus.FLY || GlobalData.currentStageStatus == GameStatus.FLY_EVENT)
            {
                if(_ySpeed > 0)
                {
                    return;
                }

                BomberHandler bomber = coll.gameObject.GetComponent<BomberHandler>();
                if(bomber.isHit)
                {
                    return;
                }

                GlobalData.gameHandler.Smash();
                GlobalData.goldUI.SetCoin(bomber.transform.position, 2);

                bomberKillNum ++;

                if(currentItemEffects[1] && currentItemEffects[1].isEffect && isBoost)
                {
                    bomber.hitBullet(true);
                    GlobalData.boosterUI.AddGuage(0.1f);
                    return;
                }

                GlobalData.tutorials.ActiveTutorial(5, bomber.transform.position);

                GlobalData.boosterUI.AddGuage(0.5f);
                bomber.hitBullet(false);

                bulletSound.Bomb();
                bulletSound.GoblinHit();


                // Bombers raise the rebound reference. Outside a dive they also force the bullet
                // down to at least -0.2. Example: -0.05 becomes -0.15, then -0.2.
                if(isBoost)
                {
                    oriYSpeed += 0.1f;
                }

                else
                {
                    oriYSpeed += 0.1f;
                    _ySpeed -= 0.1f;
                    if(_ySpeed > -0.2f)
                    {
                        _ySpeed = -0.2f;
                    }
                }

                // Bombers also add half the booster value to the scroll speed.
                GlobalDataHandler.SetScrollSpeed(GlobalData.scrollSpeed + GlobalData.booster / 2.0f);

                if(GlobalData.currentStageStatus == GameStatus.FLY && !isBoost && _ySpeed > -0.7f)
                {
                    impact(1.0f, false);
                }
            }
        }

        if(coll.gameObject.tag == "deserterOBJ")
        {
            if(GlobalData.currentStageStatus == GameStatus.FLY || GlobalData.currentStageStatus == GameStatus.FLY_EVENT)
            {
                if(_ySpeed > 0)
                {
                    return;
                }

                DeserterHandler deserter = coll.gameObject.GetComponent<DeserterHandler>();
                if(deserter.isHit)
                {
                    return;
                }

                treasureKillNum ++;

                deserter.hitBullet();
                bulletSound.Treasure();

                GlobalData.gameHandler.Smash();
                // Deserters pay 100 coins instead of 2.
                GlobalData.goldUI.SetCoin(deserter.transform.position, 100);

                if(currentItemEffects[1] && currentItemEffects[1].isEffect && isBoost)
                {
                    GlobalData.boosterUI.AddGuage(0.05f);
                    return;
                }

                bulletSound.GoblinHit();
                GlobalData.boosterUI.AddGuage(0.1f);

                GlobalData.tutorials.ActiveTutorial(6, deserter.transform.position);

                if(GlobalData.currentStageStatus == GameStatus.FLY && !isBoost && _ySpeed > -0.7f)
                {
                    impact(1.0f, false);
                }
            }
        }

        if(coll.gameObject.tag == "shieldOBJ")
        {           
            if(GlobalData.currentStageStatus == GameStatus.FLY || GlobalData.currentStageStatus == GameStatus.FLY_EVENT)
            {
                if(_ySpeed > 0)
                {
                    return;
                }

                ShieldHandler shield = coll.gameObject.GetComponent<ShieldHandler>();
                if(shield.isHit)
                {
                    return;
                }

                // Fire plus dive ignores a shield entirely, without marking it hit.
                if(currentItemEffects[1] && currentItemEffects[1].isEffect && isBoost)
                {
                    return;
                }

                GlobalData.tutorials.ActiveTutorial(8, shield.transform.position);
                shield.hitBullet();
                bulletSound.ShieldHit();
                bulletSound.OgreHit();

                // The shield slot absorbs the hit. Otherwise speeds drop as with the reverse
                // cannon, but active effects stay.
                if(currentItemEffects[2])
                {
                    currentItemEffects[2].EndEffectByForce();
                    impact(1f, true);
                }

                else
                {
                    Debug.Log(0.5f * UpgradeDataHandler.shieldResistance);
                    _ySpeed = _ySpeed / (1.5f - 0.5f * UpgradeDataHandler.shieldResistance);
                    oriYSpeed = oriYSpeed / (1.5f - 0.5f * UpgradeDataHandler.shieldResistance);

                    GlobalData.scrollSpeed = GlobalData.scrollSpeed / (2.0f - 0.8f * UpgradeDataHandler.shieldResistance);

                    impact(1f, true);
                }
            }
        }

        if(coll.gameObject.tag == "hammerOBJ")
        {
            if(GlobalData.currentStageStatus == GameStatus.FLY || GlobalData.currentStageStatus == GameStatus.FLY_EVENT)
            {
                if(_ySpeed > 0)
                {
                    return;
                }

                HammerHandler hammer = coll.gameObject.GetComponent<HammerHandler>();
                if(hammer.isHit)
                {
                    return;
                }

                // Fire plus dive smashes the hammer and skips the slash and the bounce.
                if(currentItemEffects[1] && currentItemEffects[1].isEffect && isBoost)
                {
                    hammer.hitBullet();
                    bulletSound.OgreHit();
                    GlobalData.boosterUI.AddGuage(0.1f);
                    GlobalData.goldUI.SetCoin(hammer.transform.position, 2);
                    GlobalData.gameHandler.Smash();
                    return;
                }

                GlobalData.tutorials.ActiveTutorial(7, hammer.transform.position);

                // A shield item is used up instead of the hammer slashing the bullet.
                if(currentItemEffects[2])
                {
                    currentItemEffects[2].EndEffectByForce();
                }

                else
                {
                    hammer.SlashBullet();
                }

                if(GlobalData.currentStageStatus == GameStatus.FLY && !isBoost && _ySpeed > -0.7f)
                {
                    // Bounces only when fire is absent or inactive.
                    if(!currentItemEffects[1] || (currentItemEffects[1] && !(currentItemEffects[1].isEffect)))
                    {
                        impact(1.0f, false);
                    }
                }
            }
        }

        if(coll.gameObject.tag == "supplyOBJ")
        {
            if(GlobalData.currentStageStatus == GameStatus.FLY || GlobalData.currentStageStatus == GameStatus.FLY_EVENT)
            {
                SupplyHandler supply = coll.gameObject.GetComponent<SupplyHandler>();

                // Type 0 supplies can be collected while rising, and other types only while
                // falling.
                if(_ySpeed > 0 && supply.type != 0)
                {
                    return;
                }

                if(supply.isHit)
                {
                    return;
                }

                GlobalData.gameHandler.Smash();
                GlobalData.goldUI.SetCoin(supply.transform.position, 2);

                // Unlike the other tags, the bounce happens before the fire-and-dive check.
                if(GlobalData.currentStageStatus == GameStatus.FLY && !isBoost && _ySpeed > -0.7f)
                {
                    impact(1.0f, false);
                }

                if(currentItemEffects[1] && currentItemEffects[1].isEffect && isBoost)
                {
                    supply.hitBullet(true);
                    GlobalData.boosterUI.AddGuage(0.05f);
                    return;
                }

                else
                {
                    if(supply.type == 1)
                    {
                        GlobalData.tutorials.ActiveTutorial(13, supply.transform.position);
                    }

                    else if(supply.type == 2)
                    {
                        GlobalData.tutorials.ActiveTutorial(14, supply.transform.position);
                    }

                    else if(supply.type == 3)
                    {
                        GlobalData.tutorials.ActiveTutorial(12, supply.transform.position);
                    }

                    GlobalData.boosterUI.AddGuage(0.1f);

                    // Types 1 to 3 match start items 0 to 2. A running start item of the same kind
                    // blocks a second copy of that effect.
                    if(!(GlobalData.startItem0 && supply.type == 1) && !(GlobalData.startItem1 && supply.type == 2) && !(GlobalData.startItem2 && supply.type == 3))
                    {
                        StartItemEffect(supply.type);
                    }

                    supply.hitBullet(false);
                    bulletSound.Item();
                }
            }
        }

        if(coll.gameObject.tag == "birdOBJ")
        {
            if(GlobalData.currentStageStatus == GameStatus.FLY || GlobalData.currentStageStatus == GameStatus.FLY_EVENT)
            {
                GoblinBirdHandler goblinbird = coll.gameObject.GetComponent<GoblinBirdHandler>();
                // An already-hit bird is skipped only during a dive. Outside a dive it triggers
                // again.
                if(goblinbird.isHit && isBoost)
                {
                    return;
                }

                if(GlobalData.currentStageStatus != GameStatus.FLY)
                {
                    return;
                }

                GlobalData.gameHandler.Smash();
                GlobalData.goldUI.SetCoin(goblinbird.transform.position, 2);

                if(currentItemEffects[1] && currentItemEffects[1].isEffect && isBoost)
                {
                    goblinbird.hitBullet(true);
                    return;
                }
                else
                {

                    GlobalData.tutorials.ActiveTutorial(11, goblinbird.transform.position);

                    // The bird starts the feather, which sets FLY_EVENT. Speed is zeroed and the
                    // dive cancelled.
                    StartItemEffect(0);
                    _ySpeed = 0;
                    isBoost = false;
                    goblinbird.hitBullet(false);
                    bulletSound.FlierStart();
                    bulletSound.GoblinHit();
                }
            }
        }

        if(coll.gameObject.tag == "rocket")
        {
            if(GlobalData.currentStageStatus == GameStatus.FLY || GlobalData.currentStageStatus == GameStatus.FLY_EVENT)
            {
                GoblinRocketHandler rocket = coll.gameObject.GetComponent<GoblinRocketHandler>();
                if(rocket.isHit && isBoost)
                {
                    return;
                }

                // Only one event at a time, so a rocket is ignored during another FLY_EVENT.
                if(GlobalData.currentStageStatus == GameStatus.FLY_EVENT)
                {
                    return;
                }

                GlobalData.gameHandler.Smash();
                GlobalData.goldUI.SetCoin(rocket.transform.position, 2);

                if(currentItemEffects[1] && currentItemEffects[1].isEffect && isBoost)
                {
                    rocket.hitBullet(true);
                    return;
                }
                else
                {
                    GlobalData.tutorials.ActiveTutorial(10, rocket.transform.position);

                    // The rocket event freezes normal flight, and goblinRocket is kept for
                    // steering and EndEvent.
                    GlobalData.currentStageStatus = GameStatus.FLY_EVENT;
                    _ySpeed = 0;
                    isBoost = false;
                    rocket.hitBullet(false);
                    goblinRocket = rocket;
                    bulletSound.Hit();
                    bulletSound.GoblinHit();
                }
            }
        }

        if(coll.gameObject.tag == "crank")
        {
            if(GlobalData.currentStageStatus == GameStatus.FLY || GlobalData.currentStageStatus == GameStatus.FLY_EVENT)
            {
                CrankHandler crank = coll.gameObject.GetComponent<CrankHandler>();
                if(crank.isHit && isBoost)
                {
                    return;
                }

                if(crank.isHit)
                {
                    return;
                }

                if(GlobalData.currentStageStatus == GameStatus.FLY_EVENT)
                {
                    return;
                }

                GlobalData.gameHandler.Smash();
                GlobalData.goldUI.SetCoin(crank.transform.position, 2);
                if(currentItemEffects[1] && currentItemEffects[1].isEffect && isBoost)
                {
                    crank.hitBullet(true);
                    return;
                } 
                else
                {
                    GlobalData.tutorials.ActiveTutorial(9, crank.transform.position);

                    // The crank event freezes flight, and crankOrc receives later clicks.
                    GlobalData.currentStageStatus = GameStatus.FLY_EVENT;
                    _ySpeed = 0;
                    isBoost = false;
                    crank.hitBullet(false);
                    crankOrc = crank;
                    bulletSound.OgreHit();
                }
            }
        }

        if(coll.gameObject.tag == "enemyCannonOBJ")
        {
            // Cannon shots hit in either vertical direction.
            if(GlobalData.currentStageStatus == GameStatus.FLY || GlobalData.currentStageStatus == GameStatus.FLY_EVENT)
            {
                EnemyCannonHandler bulletGun = coll.gameObject.GetComponent<EnemyCannonHandler>();
                if(bulletGun.isHit)
                {
                    return;
                }

                GlobalData.gameHandler.Smash();
                GlobalData.goldUI.SetCoin(bulletGun.transform.position, 2);
                bulletGun.hitBullet();
                GlobalData.boosterUI.AddGuage(0.05f);
                bulletSound.EnemyBullet();

                if(currentItemEffects[1] && currentItemEffects[1].isEffect && isBoost)
                {
                    return;
                }

                if(GlobalData.currentStageStatus == GameStatus.FLY && !isBoost && _ySpeed > -0.7f)
                {
                    // The bounce uses disturbNum 0.9 for extra friction, and oriYSpeed is left
                    // unchanged.
                    impact(0.9f, false, true);
                }
            }
        }
    }

    /// <summary>
    /// effectType is the slot index. An active effect in that slot is forced to end before the new
    /// instance is parented to the bullet. Other values do nothing.
    /// </summary>
    void StartItemEffect(int effectType)
    {
        if(effectType == 0)
        {
            if(currentItemEffects[effectType] && currentItemEffects[effectType].isEffect)
            {
                currentItemEffects[effectType].EndEffectByForce();
            }
            GameObject effect = Instantiate(featherEffect.gameObject, transform.position, transform.rotation) as GameObject;
            effect.transform.SetParent(transform);
            currentItemEffects[effectType] = effect.GetComponent<BulletEffectHandler>();
            // Only the feather changes the stage status, which stops FixedUpdate's flight
            // integration.
            GlobalData.currentStageStatus = GameStatus.FLY_EVENT;
        }

        else if(effectType == 1)
        {
            if(currentItemEffects[effectType] && currentItemEffects[effectType].isEffect)
            {
                currentItemEffects[effectType].EndEffectByForce();
            }
            GameObject effect = Instantiate(fireEffect.gameObject, transform.position, transform.rotation) as GameObject;
            // Fire also fills the booster gauge by 1.
            GlobalData.boosterUI.AddGuage(1f);
            effect.transform.SetParent(transform);
            effect.transform.position = new Vector3(effect.transform.position.x, effect.transform.position.y, effect.transform.position.z + 2f);
            currentItemEffects[effectType] = effect.GetComponent<BulletEffectHandler>();
        }

        else if(effectType == 2)
        {
            if(currentItemEffects[effectType] && currentItemEffects[effectType].isEffect)
            {
                currentItemEffects[effectType].EndEffectByForce();
            }
            GameObject effect = Instantiate(shieldEffect.gameObject, transform.position, transform.rotation) as GameObject;
            effect.transform.SetParent(transform);
            effect.transform.position = new Vector3(effect.transform.position.x, effect.transform.position.y, effect.transform.position.z + 2f);
            currentItemEffects[effectType] = effect.GetComponent<BulletEffectHandler>();
        }

        else if(effectType == 3)
        {
            if(currentItemEffects[effectType] && currentItemEffects[effectType].isEffect)
            {
                currentItemEffects[effectType].EndEffectByForce();
            }
            GameObject effect = Instantiate(speedEffect.gameObject, transform.position, transform.rotation) as GameObject;
            effect.transform.SetParent(transform);
            effect.transform.position = new Vector3(effect.transform.position.x, effect.transform.position.y, effect.transform.position.z + 2f);
            currentItemEffects[effectType] = effect.GetComponent<BulletEffectHandler>();
        }
    }

    /// <summary>
    /// Forces every active item effect and any running rocket or crank event to end.
    /// </summary>
    public void EndEvent()
    {
        for(int i = 0; i < 4; ++ i)
        {
            if(currentItemEffects[i] && currentItemEffects[i].isEffect)
            {
                currentItemEffects[i].EndEffectByForce();
            }
        }

        if(currentStatus == BulletStatus.ROCKET)
        {
            goblinRocket.EndByForce();
        }

        else if(currentStatus == BulletStatus.CRANK)
        {
            crankOrc.EndByForce();
        }
    }

    /// <summary>
    /// Runs 0.1 s after a dive lands. The orc tiers report only the highest of 20, 10, 5 and 4,
    /// while 3 is checked on its own. Example: 12 reports the 10 and the 3 achievements.
    /// </summary>
    IEnumerator BoostDelay()
    {
        yield return new WaitForSeconds(0.1f);
        isBoost = false;

        if(orcKillNum >= 20)
        {
            GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_KARMA_20", 100.0f);
        }

        else if(orcKillNum >= 10)
        {
            GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_KARMA_10", 100.0f);
        }

        else if(orcKillNum >= 5)
        {
            GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_KARMA_5", 100.0f);
        }

        else if(orcKillNum >= 4)
        {
            GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_KARMA_4", 100.0f);
        }

        if(orcKillNum >= 3)
        {
            GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_KARMA_3", 100.0f);
        }

        // Bombers and treasures report only exact counts of 2, 3 or 4, so 5 or more reports
        // nothing.
        if(bomberKillNum == 2)
        {
            GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_BOMBER_2", 100.0f);
        }

        else if(bomberKillNum == 3)
        {
            GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_BOMBER_3", 100.0f);
        }

        else if(bomberKillNum == 4)
        {
            GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_BOMBER_4", 100.0f);
        }

        if(treasureKillNum == 2)
        {
            GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_RICH_2", 100.0f);
        }

        else if(treasureKillNum == 3)
        {
            GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_RICH_3", 100.0f);
        }

        else if(treasureKillNum == 4)
        {
            GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_RICH_4", 100.0f);
        }

        orcKillNum = 0;
        bomberKillNum = 0;
        treasureKillNum = 0;
    }

    /// <summary>
    /// Polls layer 0 at the end of every frame until its current state carries the tag "end".
    /// </summary>
    IEnumerator CheckTag(string name)
    {
        while(_bodyAnim.GetCurrentAnimatorStateInfo(0).IsTag("end") == false)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Waits on the nested poll so OnGameEnd fires only after the end motion is reached.
    /// </summary>
    IEnumerator CheckEndAnimation()
    {
        yield return StartCoroutine(CheckTag("end"));

        EndAnimation();
    }
}
