/*
 * Runs one throw. Awake sets shared globals, picks a bullet prefab from the durability upgrade and
 * calls ready, which builds the gun and bullet. Each fire call then moves the shared stage status
 * from READY to SET, where the gauge runs, and on to FLY at launch; later taps go to the bullet as
 * boosts or event input. Bullet events switch isGamming, and while it is set FixedUpdate records
 * top speed for achievements and pulls scrollSpeed back to the limit. Slow motion changes Unity's
 * time settings and a coroutine restores them.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class GameHandler : MonoBehaviour {
	public StageHandler stage;
	GaugeHandler _gauge;

	float _distance;
	GameObject gun;
	GameObject bullet;

	bool isSlowMotion;
	float bestSpeed;

	int smashNum;
	float recordDistance;
	bool isGamming;
	Vector2 velocity;

	void Awake () {
		GlobalData.groundY = -2.732197f;
		GlobalData.gameHandler = this;

		UpgradeDataHandler.InitDatas();
		GlobalDataHandler.SetSpeedLimit();

		GlobalData.gunName = "Catapult";

		// Two durability levels share each prefab: durability 5 fails <2 and <4 and passes <6,
		// giving "bullet2". Exactly 10 gives "bullet5"; values above 10 match no branch and leave
		// bulletName as it was.
		if (UpgradeDataHandler.durability < 2) {
			GlobalData.bulletName = "bullet0";
		} else if (UpgradeDataHandler.durability < 4) {
			GlobalData.bulletName = "bullet1";
		} else if (UpgradeDataHandler.durability < 6) {
			GlobalData.bulletName = "bullet2";
		} else if (UpgradeDataHandler.durability < 8) {
			GlobalData.bulletName = "bullet3";
		} else if (UpgradeDataHandler.durability < 10) {
			GlobalData.bulletName = "bullet4";
		} else if (UpgradeDataHandler.durability == 10) {
			GlobalData.bulletName = "bullet5";
		}

		GlobalDataHandler.SetGamePlayed();
		ADHandler.ForecedRequestAD();

		// ready runs in Awake so GlobalData.bullet exists before Start subscribes to its events.
		ready();
	}

	void Start() {
		// These subscriptions are undone in OnDisable, so the bullet stops calling into this
		// handler once it is disabled.
		GlobalData.bullet.OnGameEnd += OnGameEnd;
		GlobalData.bullet.OnGameStart += OnGameStart;
	}

	void OnDisable() {
		GlobalData.bullet.OnGameEnd -= OnGameEnd;
		GlobalData.bullet.OnGameStart -= OnGameStart;
	}

	void OnGameEnd() {
		isGamming = false;
	}

	public void SetResult() {
		// A stored best of 0 counts as no record, so that run is saved whatever its distance.
		// recordDistance must be set through SetRecordDistance before this runs.
		if (StageDataHandler.stageData.bestRecord < recordDistance || StageDataHandler.stageData.bestRecord == 0) {
			StageDataHandler.SetBestProgressAndRecord(recordDistance, GlobalData.progressUI.currentProgressNum);
			GlobalData.infoUI.SetResult (0, recordDistance, true);

			SocialHandler.ReportGameCenter (GlobalData.currentStage, recordDistance);

			// The stage title panel refreshes only when the stored progress stage is at most one
			// past the current stage.
			if (GlobalDataHandler.GetProgressStage () <= GlobalData.currentStage + 1) {
				GlobalData.menu.stageTitlePanel.SetProgressStage ();
			}

			SwayAnalystic.EndStage(GlobalData.currentLevel, recordDistance, true);
        } else {
			GlobalData.infoUI.SetResult (0, recordDistance, false);

			SwayAnalystic.EndStage(GlobalData.currentLevel, recordDistance, false);
        }
	}

	void OnGameStart () {
		isGamming = true;
		GlobalData.bullet.StartTimeCheckForStartItems ();
	}

	void FixedUpdate() {
		if (isGamming) {
			// Thresholds are checked only when a new top speed is set, each one on its own. A jump
			// to 1.9 reports the first three speed achievements in one step, and every later new
			// top above a threshold reports that achievement again.
			if (GlobalData.scrollSpeed > bestSpeed) {
				bestSpeed = GlobalData.scrollSpeed;
				if (bestSpeed > 1.2f) {
					GlobalData.achievement.ReportAchievement ("ACHIEVEMENT_ID_SPEED_1", 100);
				}

				if (bestSpeed > 1.5f) {
					GlobalData.achievement.ReportAchievement ("ACHIEVEMENT_ID_SPEED_2", 100);
				}

				if (bestSpeed > 1.8f) {
					GlobalData.achievement.ReportAchievement ("ACHIEVEMENT_ID_SPEED_3", 100);
				}

				if (bestSpeed > 2) {
					GlobalData.achievement.ReportAchievement ("ACHIEVEMENT_ID_SPEED_4", 100);
				}

				if (bestSpeed > 2.5f) {
					GlobalData.achievement.ReportAchievement ("ACHIEVEMENT_ID_SPEED_5", 100);
				}
			}

			// With startItem2 the cap is 1.5 times speedLimit. Speed above the cap is eased down
			// over about one second by SmoothDamp, with velocity.x carrying its state between
			// steps; speed below the cap is left alone.
			if (GlobalData.startItem2) {
				if (GlobalData.scrollSpeed > GlobalData.speedLimit * 1.5f) {
					GlobalData.scrollSpeed = Mathf.SmoothDamp (GlobalData.scrollSpeed, GlobalData.speedLimit * 1.5f, ref velocity.x, 1f);
				}
			} else {
				if (GlobalData.scrollSpeed > GlobalData.speedLimit) {
					GlobalData.scrollSpeed = Mathf.SmoothDamp (GlobalData.scrollSpeed, GlobalData.speedLimit, ref velocity.x, 1f);
				}
			}

		}
	}

	public void ready() {
		// Prefabs are loaded by name from the Resources folders "guns/" and "bullets/". The bullet
		// is parented to the gun so it moves with the launcher until GunHandler.delayFire
		// reparents it.
		gun = Instantiate(Resources.Load ("guns/" + GlobalData.gunName, typeof(GameObject))) as GameObject;
		bullet = Instantiate(Resources.Load ("bullets/" + GlobalData.bulletName, typeof(GameObject))) as GameObject;
		bullet.transform.parent = gun.transform;
		bullet.transform.localPosition = new Vector3(-0.034085f, 4.3282f, -5);

		GlobalData.gun = gun.GetComponent("GunHandler") as GunHandler;
		GlobalData.bullet = bullet.GetComponent("BulletHandler") as BulletHandler;
		_gauge = GlobalData.gun.transform.Find("Gauge").GetComponent("GaugeHandler") as GaugeHandler;
		GlobalData.distance = 0;

		// Setting READY here makes the next fire call start the gauge.
		GlobalData.currentStageStatus = GameStatus.READY;
		GlobalData.tutorials.ActiveTutorial (3, Vector2.zero);
	}

	public void fire() {
		// Taps are ignored while slow motion is on, until EndSlow clears the flag.
		if (isSlowMotion) {
			return;
		}

		// Each tap moves one step: READY starts the gauge, SET reads its power and launches, FLY
		// boosts, FLY_EVENT forwards to the bullet. Other statuses, such as FIRE and FLY_END, do
		// nothing.
		if (GlobalData.currentStageStatus == GameStatus.READY) {
			GlobalData.currentStageStatus = GameStatus.SET;
			_gauge.activeGauge();

		} else if (GlobalData.currentStageStatus == GameStatus.SET) {
			GlobalData.gun.fire(_gauge.getGauge());
			_gauge.deactiveGauge();
			GlobalData.currentStageStatus = GameStatus.FLY;

		} else if (GlobalData.currentStageStatus == GameStatus.FLY) {
			Boost();

		} else if (GlobalData.currentStageStatus == GameStatus.FLY_EVENT) {
			EventClick();

		}
	}

	public void TouchUp() {
		if (GlobalData.currentStageStatus == GameStatus.FLY_EVENT) {
			EventTouchUp();

		}
	}

	/// <summary>
	/// The physics step shrinks along with timeScale. With slowOffset 0.2 the step becomes 0.004
	/// game seconds, still 0.02 real seconds, and maximumDeltaTime becomes about 0.067.
	/// </summary>
	public void StartSlowMotion(float slowOffset, float slowTime) {
		Time.timeScale = slowOffset;
		Time.fixedDeltaTime = 0.02F * slowOffset;
		Time.maximumDeltaTime = slowOffset / 3.0F;
		isSlowMotion = true;
		StartCoroutine (EndSlow (slowTime));
	}

	void TestEndSlow() {
		float tweenTime = 0.5f;
			
		DOTween.To(()=> Time.timeScale, x=> Time.timeScale = x , 1f, tweenTime * Time.timeScale).SetUpdate(UpdateType.Fixed).SetEase(Ease.InQuart);
		DOTween.To(()=> Time.fixedDeltaTime, x=> Time.fixedDeltaTime = x , 0.02f, tweenTime * Time.timeScale).SetUpdate(UpdateType.Fixed).SetEase(Ease.InQuart);
		DOTween.To(()=> Time.maximumDeltaTime, x=> Time.maximumDeltaTime = x , 0.3333333f, tweenTime * Time.timeScale).SetUpdate(UpdateType.Fixed).SetEase(Ease.InQuart);
		isSlowMotion = false;
	}

	/// <summary>
	/// Waits until tutorials and pause end, then until slowTime real seconds have passed since the
	/// coroutine began. realtimeSinceStartup ignores the slowed timeScale, and time spent in a
	/// tutorial or pause counts toward the deadline.
	/// </summary>
	IEnumerator EndSlow(float slowTime) {
		float start = Time.realtimeSinceStartup;
		float tweenTime = 0.5f;
			
		while (GlobalData.tutorials.isTutorial) {
			yield return null;
		}

		while (GlobalData.isPause) {
			yield return null;
		}

		while (Time.realtimeSinceStartup < start + slowTime) {
			yield return null;
		}

		// The duration is multiplied by the current timeScale to make up for the slowed clock
		// while the three time settings ease back to their normal values.
		DOTween.To(()=> Time.timeScale, x=> Time.timeScale = x , 1f, tweenTime * Time.timeScale).SetEase(Ease.InQuart);
		DOTween.To(()=> Time.fixedDeltaTime, x=> Time.fixedDeltaTime = x , 0.02f, tweenTime * Time.timeScale).SetEase(Ease.InQuart);
		DOTween.To(()=> Time.maximumDeltaTime, x=> Time.maximumDeltaTime = x , 0.3333333f, tweenTime * Time.timeScale).SetEase(Ease.InQuart);
		// The flag clears as soon as the tweens start, so taps work again while time is still
		// speeding up.
		isSlowMotion = false;
	}

	void Boost() {
		GlobalData.bullet.Boost ();
	}

	void EventClick() {
		GlobalData.bullet.Event ();
	}

	void EventTouchUp() {
		GlobalData.bullet.TouchUp ();
	}

	/// <summary>
	/// The else-if chain reports only the highest tier reached, and does so on every smash from 50
	/// on: smash 120 reports the 100 achievement again.
	/// </summary>
	public void Smash() {
		smashNum++;
		if (smashNum >= 400) {
			GlobalData.achievement.ReportAchievement ("ACHIEVEMENT_ID_SMASH_400", 100);
		} else if (smashNum >= 300) {
			GlobalData.achievement.ReportAchievement ("ACHIEVEMENT_ID_SMASH_300", 100);
		} else if (smashNum >= 200) {
			GlobalData.achievement.ReportAchievement ("ACHIEVEMENT_ID_SMASH_200", 100);
		} else if (smashNum >= 150) {
			GlobalData.achievement.ReportAchievement ("ACHIEVEMENT_ID_SMASH_150", 100);
		} else if (smashNum >= 100) {
			GlobalData.achievement.ReportAchievement ("ACHIEVEMENT_ID_SMASH_100", 100);
		} else if (smashNum >= 50) {
			GlobalData.achievement.ReportAchievement ("ACHIEVEMENT_ID_SMASH_50", 100);
		}
	}

	public void SetRecordDistance(float value) {
		recordDistance = value;
	}
}
