using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Plays the title intro as a chain of tween callbacks: Start, then StartMotion0 to StartMotion3,
/// then StartMotion4, whose bar, cloud and circle tweens keep looping. EndIntro takes over when the
/// player skips, and RemoveAll finally destroys the whole GameObject.
/// </summary>
public class IntroHandler : MonoBehaviour
{
	public RectTransform rect;
	public Image m;
	public Image o;
	public Image d;
	public Shadow mShadow;
	public Shadow oShadow;
	public Shadow dShadow;
	public Image emboss;
	public Image circle0;
	public Image circle1;
	public RectTransform logo;
	public Image bg;
	public Image slam;
	public Image bang;
	public Text touchToStartText;
	public RectTransform[] bars;
	public Image[] sideBars;
	public RectTransform[] miniCircles;
	public Image[] clouds;
	public AudioClip stoneHit0;
	public AudioClip stoneHit1;
	public AudioClip stoneHit2;
	public AudioClip stoneHit3;
	public AudioClip downSound;
	public GameObject modBG;
	float mOriScale;
	float oOriScale;
	float dOriScale;
	bool isCanSkip = false;

	void Start()
	{
		// These resting scales must be read before any tween runs. Every hit motion bounces the
		// letters back to them, so reading them later would lock in a grown size.
		mOriScale = m.rectTransform.localScale.x;
		oOriScale = o.rectTransform.localScale.x;
		dOriScale = d.rectTransform.localScale.x;
		emboss.color = new Color(emboss.color.r, emboss.color.g, emboss.color.b, 0);
		// Assumes at least 3 side bars and 4 mini circles. The bars stay flat (Y scale 0) until
		// StartMotion4 grows them to 1.
		for (int i = 0; i < 3; i++)
			sideBars[i].rectTransform.localScale = new Vector2(1, 0);
		for (int i = 0; i < 4; i++)
			miniCircles[i].gameObject.SetActive(false);
		slam.gameObject.SetActive(false);
		bang.gameObject.SetActive(false);
		circle0.gameObject.SetActive(false);
		circle1.gameObject.SetActive(false);
		// The first hit comes 1 second after Start, and skipping is enabled only from that moment.
		DOVirtual.DelayedCall(1.0f, StartMotion0);
		modBG.gameObject.SetActive(false);
		// Camera starts at y 26 with a field of view of 1. EndIntro tweens it back to y 0 and
		// 37.3.
		Camera.main.transform.position = new Vector3(0, 26, Camera.main.transform.position.z);
		Camera.main.fieldOfView = 1;
	}

	void StartMotion0()
	{
		float duringTime = 0.3f;
		// Skipping opens at the first hit, so EndIntro before this point returns without doing
		// anything.
		CanSkipIntro();
		emboss.rectTransform.localScale = new Vector2(0.3f, 0.3f);
		emboss.DOFade(0.4f, duringTime / 3);
		// The hit sound plays when the emboss finishes growing, at duringTime / 3 = 0.1 s.
		emboss.rectTransform.DOScale(0.5f, duringTime / 3).OnComplete(StartMotion0Sound);
		// The fade-out is delayed by the fade-in's length so the two run back to back: 0.1 s in,
		// then 0.1 s out.
		emboss.DOFade(0, duringTime / 3).SetDelay(duringTime / 3);
		emboss.rectTransform.DOScale(0.3f, duringTime / 3).SetDelay(duringTime / 3);
		// Each letter grows by 0.1 from its current scale over 0.3 s. The OutBounce tweens below
		// start exactly as this ends, because their delay equals duringTime.
		m.rectTransform.DOScale(m.rectTransform.localScale.x + 0.1f, duringTime).SetEase(Ease.OutSine);
		o.rectTransform.DOScale(o.rectTransform.localScale.x + 0.1f, duringTime).SetEase(Ease.OutSine);
		d.rectTransform.DOScale(d.rectTransform.localScale.x + 0.1f, duringTime).SetEase(Ease.OutSine);
		DOTween.To(() => (mShadow.effectDistance), (x) => (mShadow.effectDistance = x), new Vector2(10, -10), duringTime).SetEase(Ease.OutSine);
		DOTween.To(() => (oShadow.effectDistance), (x) => (oShadow.effectDistance = x), new Vector2(3, -10), duringTime).SetEase(Ease.OutSine);
		DOTween.To(() => (dShadow.effectDistance), (x) => (dShadow.effectDistance = x), new Vector2(-10, -10), duringTime).SetEase(Ease.OutSine);
		// Jitter is added to the current position. Offsets from motions 0 to 2 therefore
		// accumulate until StartMotion3 sends the letters to fixed targets.
		m.rectTransform.DOLocalMoveX(m.rectTransform.localPosition.x + UnityEngine.Random.Range(-10f, 10f), duringTime * 2).SetEase(Ease.OutSine);
		o.rectTransform.DOLocalMoveX(o.rectTransform.localPosition.x + UnityEngine.Random.Range(-10f, 10f), duringTime * 2).SetEase(Ease.OutSine);
		d.rectTransform.DOLocalMoveX(d.rectTransform.localPosition.x + UnityEngine.Random.Range(-10f, 10f), duringTime * 2).SetEase(Ease.OutSine);
		m.rectTransform.DOLocalMoveY(m.rectTransform.localPosition.y + UnityEngine.Random.Range(-10f, 10f), duringTime * 2).SetEase(Ease.OutSine);
		o.rectTransform.DOLocalMoveY(o.rectTransform.localPosition.y + UnityEngine.Random.Range(-10f, 10f), duringTime * 2).SetEase(Ease.OutSine);
		d.rectTransform.DOLocalMoveY(d.rectTransform.localPosition.y + UnityEngine.Random.Range(-10f, 10f), duringTime * 2).SetEase(Ease.OutSine);
		m.rectTransform.DOScale(mOriScale, duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime);
		o.rectTransform.DOScale(oOriScale, duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime);
		d.rectTransform.DOScale(dOriScale, duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime);
		DOTween.To(() => (mShadow.effectDistance), (x) => (mShadow.effectDistance = x), new Vector2(), duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime);
		DOTween.To(() => (oShadow.effectDistance), (x) => (oShadow.effectDistance = x), new Vector2(), duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime);
		DOTween.To(() => (dShadow.effectDistance), (x) => (dShadow.effectDistance = x), new Vector2(), duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime);
		// Only m and d rotate; o keeps its angle.
		m.rectTransform.DOLocalRotate(new Vector3(0, 0, m.rectTransform.localEulerAngles.z + UnityEngine.Random.Range(-20f, 20f)), duringTime * 2).SetEase(Ease.OutSine);
		// The chain continues only from d's rotation. It lasts 0.6 s, as long as the moves, so all
		// jitter has settled when StartMotion1 runs.
		d.rectTransform.DOLocalRotate(new Vector3(0, 0, d.rectTransform.localEulerAngles.z + UnityEngine.Random.Range(-20f, 20f)), duringTime * 2).SetEase(Ease.OutSine).OnComplete(StartMotion1);
	}

	void StartMotion0Sound()
	{
		// Each sound adds a fresh component to this GameObject. These pile up until RemoveAll
		// destroys the object.
		PlaySoundOneceHandler tempStoneSound = this.gameObject.AddComponent<PlaySoundOneceHandler>();
		tempStoneSound.Play(stoneHit0);
	}

	void StartMotion1()
	{
		float duringTime = 0.3f;
		float delayTime = 0.5f;
		emboss.rectTransform.localScale = new Vector2(0.4f, 0.4f);
		emboss.DOFade(0.5f, duringTime / 3).SetDelay(delayTime);
		// OnStart fires once the 0.5 s delay has passed, so the sound lines up with the hit rather
		// than with the call.
		emboss.rectTransform.DOScale(0.6f, duringTime / 3).SetDelay(delayTime).OnStart(StartMotion1Sound);
		emboss.DOFade(0, duringTime / 3).SetDelay(duringTime / 3 + delayTime);
		emboss.rectTransform.DOScale(0.5f, duringTime / 3).SetDelay(duringTime / 3 + delayTime);
		// Each hit grows the letters harder than the last: +0.1, then +0.2, then +0.5, then +6 and
		// +20 in the final blow.
		m.rectTransform.DOScale(m.rectTransform.localScale.x + 0.2f, duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		o.rectTransform.DOScale(o.rectTransform.localScale.x + 0.2f, duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		d.rectTransform.DOScale(d.rectTransform.localScale.x + 0.2f, duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		DOTween.To(() => (mShadow.effectDistance), (x) => (mShadow.effectDistance = x), new Vector2(10, -20), duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		DOTween.To(() => (oShadow.effectDistance), (x) => (oShadow.effectDistance = x), new Vector2(3, -20), duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		DOTween.To(() => (dShadow.effectDistance), (x) => (dShadow.effectDistance = x), new Vector2(-10, -20), duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		m.rectTransform.DOLocalMoveX(m.rectTransform.localPosition.x + UnityEngine.Random.Range(-20f, 20f), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		o.rectTransform.DOLocalMoveX(o.rectTransform.localPosition.x + UnityEngine.Random.Range(-20f, 20f), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		d.rectTransform.DOLocalMoveX(d.rectTransform.localPosition.x + UnityEngine.Random.Range(-20f, 20f), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		m.rectTransform.DOLocalMoveY(m.rectTransform.localPosition.y + UnityEngine.Random.Range(-20f, 20f), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		o.rectTransform.DOLocalMoveY(o.rectTransform.localPosition.y + UnityEngine.Random.Range(-20f, 20f), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		d.rectTransform.DOLocalMoveY(d.rectTransform.localPosition.y + UnityEngine.Random.Range(-20f, 20f), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		m.rectTransform.DOScale(mOriScale, duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime + delayTime);
		o.rectTransform.DOScale(oOriScale, duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime + delayTime);
		d.rectTransform.DOScale(dOriScale, duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime + delayTime);
		DOTween.To(() => (mShadow.effectDistance), (x) => (mShadow.effectDistance = x), new Vector2(), duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime + delayTime);
		DOTween.To(() => (oShadow.effectDistance), (x) => (oShadow.effectDistance = x), new Vector2(), duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime + delayTime);
		DOTween.To(() => (dShadow.effectDistance), (x) => (dShadow.effectDistance = x), new Vector2(), duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime + delayTime);
		m.rectTransform.DOLocalRotate(new Vector3(0, 0, m.rectTransform.localEulerAngles.z + UnityEngine.Random.Range(-40f, 40f)), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		d.rectTransform.DOLocalRotate(new Vector3(0, 0, d.rectTransform.localEulerAngles.z + UnityEngine.Random.Range(-40f, 40f)), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime).OnComplete(StartMotion2);
		// Runs once per intro, when the second hit is scheduled.
		GlobalData.menu.tutorialsHandler.CheckPlayedTutorial();
	}

	void StartMotion1Sound()
	{
		PlaySoundOneceHandler tempStoneSound = this.gameObject.AddComponent<PlaySoundOneceHandler>();
		tempStoneSound.Play(stoneHit1);
	}

	void StartMotion2()
	{
		float duringTime = 0.3f;
		float delayTime = 0.5f;
		emboss.rectTransform.localScale = new Vector2(0.5f, 0.5f);
		emboss.DOFade(0.9f, duringTime / 3).SetDelay(delayTime);
		emboss.rectTransform.DOScale(0.8f, duringTime / 3).SetDelay(delayTime).OnStart(StartMotion2Sound);
		emboss.DOFade(0, duringTime / 3).SetDelay(duringTime / 3 + delayTime);
		emboss.rectTransform.DOScale(0.6f, duringTime / 3).SetDelay(duringTime / 3 + delayTime);
		m.rectTransform.DOScale(m.rectTransform.localScale.x + 0.5f, duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		o.rectTransform.DOScale(o.rectTransform.localScale.x + 0.5f, duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		d.rectTransform.DOScale(d.rectTransform.localScale.x + 0.5f, duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		DOTween.To(() => (mShadow.effectDistance), (x) => (mShadow.effectDistance = x), new Vector2(10, -50), duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		DOTween.To(() => (oShadow.effectDistance), (x) => (oShadow.effectDistance = x), new Vector2(3, -50), duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		DOTween.To(() => (dShadow.effectDistance), (x) => (dShadow.effectDistance = x), new Vector2(-10, -50), duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		m.rectTransform.DOLocalMoveX(m.rectTransform.localPosition.x + UnityEngine.Random.Range(-40f, 40f), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		o.rectTransform.DOLocalMoveX(o.rectTransform.localPosition.x + UnityEngine.Random.Range(-40f, 40f), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		d.rectTransform.DOLocalMoveX(d.rectTransform.localPosition.x + UnityEngine.Random.Range(-40f, 40f), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		m.rectTransform.DOLocalMoveY(m.rectTransform.localPosition.y + UnityEngine.Random.Range(-40f, 40f), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		o.rectTransform.DOLocalMoveY(o.rectTransform.localPosition.y + UnityEngine.Random.Range(-40f, 40f), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		d.rectTransform.DOLocalMoveY(d.rectTransform.localPosition.y + UnityEngine.Random.Range(-40f, 40f), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		m.rectTransform.DOScale(mOriScale, duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime + delayTime);
		o.rectTransform.DOScale(oOriScale, duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime + delayTime);
		d.rectTransform.DOScale(dOriScale, duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime + delayTime);
		DOTween.To(() => (mShadow.effectDistance), (x) => (mShadow.effectDistance = x), new Vector2(), duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime + delayTime);
		DOTween.To(() => (oShadow.effectDistance), (x) => (oShadow.effectDistance = x), new Vector2(), duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime + delayTime);
		DOTween.To(() => (dShadow.effectDistance), (x) => (dShadow.effectDistance = x), new Vector2(), duringTime).SetEase(Ease.OutBounce).SetDelay(duringTime + delayTime);
		m.rectTransform.DOLocalRotate(new Vector3(0, 0, m.rectTransform.localEulerAngles.z + UnityEngine.Random.Range(-40f, 40f)), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		d.rectTransform.DOLocalRotate(new Vector3(0, 0, d.rectTransform.localEulerAngles.z + UnityEngine.Random.Range(-40f, 40f)), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime).OnComplete(StartMotion3);
	}

	void StartMotion2Sound()
	{
		PlaySoundOneceHandler tempStoneSound = this.gameObject.AddComponent<PlaySoundOneceHandler>();
		tempStoneSound.Play(stoneHit2);
	}

	void StartMotion3()
	{
		float duringTime = 0.3f;
		float delayTime = 0.5f;
		emboss.rectTransform.localScale = new Vector2(0.7f, 0.7f);
		// The circles are set to scale 0 before being activated, so they never show for a frame at
		// full size.
		circle0.rectTransform.localScale = new Vector2(0, 0);
		circle1.rectTransform.localScale = new Vector2(0, 0);
		circle0.gameObject.SetActive(true);
		circle1.gameObject.SetActive(true);
		emboss.DOFade(1, duringTime / 2).SetDelay(delayTime);
		emboss.rectTransform.DOScale(1, duringTime / 2).SetDelay(delayTime).OnStart(StartMotion3Sound);
		emboss.DOFade(0, duringTime / 2).SetDelay(duringTime / 2 + delayTime);
		emboss.rectTransform.DOScale(0.8f, duringTime / 2).SetDelay(duringTime / 2 + delayTime);
		// The letters are hidden 0.8 s into this motion, once blown up. Their 0.6 s fly-out moves
		// started at 0.5 s and are not yet finished.
		m.rectTransform.DOScale(m.rectTransform.localScale.x + 6, duringTime).SetEase(Ease.OutSine).SetDelay(delayTime).OnComplete(DisableLogo);
		o.rectTransform.DOScale(o.rectTransform.localScale.x + 20, duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		d.rectTransform.DOScale(d.rectTransform.localScale.x + 6, duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		DOTween.To(() => (mShadow.effectDistance), (x) => (mShadow.effectDistance = x), new Vector2(10, -100), duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		DOTween.To(() => (oShadow.effectDistance), (x) => (oShadow.effectDistance = x), new Vector2(3, -100), duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		DOTween.To(() => (dShadow.effectDistance), (x) => (dShadow.effectDistance = x), new Vector2(-10, -100), duringTime).SetEase(Ease.OutSine).SetDelay(delayTime);
		m.rectTransform.DOLocalMoveX(-1800, duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		o.rectTransform.DOLocalMoveX(0, duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		d.rectTransform.DOLocalMoveX(1800, duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		m.rectTransform.DOLocalMoveY(1800, duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		// o hops: it rises to 100 over 0.3 s, then a second tween, delayed by that same 0.3 s,
		// brings it back to 0. The two never overlap.
		o.rectTransform.DOLocalMoveY(100, duringTime).SetEase(Ease.InSine).SetDelay(delayTime);
		d.rectTransform.DOLocalMoveY(-1800, duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		o.rectTransform.DOLocalMoveY(0, duringTime).SetEase(Ease.OutSine).SetDelay(delayTime + duringTime);
		// circle1 pops first, circle0 0.1 s later. circle0's start reveals the texts, and its end
		// (0.5 + 0.2 + 0.3 = 1.0 s in) starts StartMotion4.
		circle1.rectTransform.DOScale(1, duringTime).SetEase(Ease.OutBack).SetDelay(delayTime + 0.1f);
		circle0.rectTransform.DOScale(1, duringTime).SetEase(Ease.OutBack).SetDelay(delayTime + 0.2f).OnStart(OnVisibleTexts).OnComplete(StartMotion4);
		m.rectTransform.DOLocalRotate(new Vector3(0, 0, m.rectTransform.localEulerAngles.z + UnityEngine.Random.Range(-40f, 40f)), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
		d.rectTransform.DOLocalRotate(new Vector3(0, 0, d.rectTransform.localEulerAngles.z + UnityEngine.Random.Range(-40f, 40f)), duringTime * 2).SetEase(Ease.OutSine).SetDelay(delayTime);
	}

	void OnVisibleTexts()
	{
		slam.gameObject.SetActive(true);
		bang.gameObject.SetActive(true);
	}

	void StartMotion3Sound()
	{
		PlaySoundOneceHandler tempStoneSound = this.gameObject.AddComponent<PlaySoundOneceHandler>();
		tempStoneSound.Play(stoneHit3);
	}

	void CanSkipIntro()
	{
		// A loop count of -1 repeats the yoyo fade without end.
		touchToStartText.DOFade(1, 0.5f).SetEase(Ease.OutSine).SetLoops(-1, LoopType.Yoyo);
		isCanSkip = true;
	}

	void StartMotion4()
	{
		// Menu music starts here. EndIntro starts it only if it is not already playing, which
		// covers a skip made before this point.
		GlobalData.menu.menuBGM0.PlayBGM();
		logo.DOLocalMoveY(-50, 1).SetEase(Ease.InOutSine);
		bg.DOFade(0, 1).SetEase(Ease.InOutSine);
		for (int i = 0; i < 3; i++)
		{
			sideBars[i].rectTransform.DOScaleY(1, 1.1f).SetEase(Ease.InOutSine);
			sideBars[i].DOColor(new Color(0.373f, 0.635f, 0.643f), 1).SetEase(Ease.InOutSine);
		}
		// Each bar's index also selects its mini circle in BarMotion, so bars and miniCircles must
		// stay paired by position.
		bars[0].DOLocalMoveY(-249, 1).SetEase(Ease.InOutSine).OnComplete(() => BarMotion(bars[0], -249, -278, true, 0));
		bars[1].DOLocalMoveY(-178, 1).SetEase(Ease.InOutSine).OnComplete(() => BarMotion(bars[1], -170, -248, true, 1));
		bars[2].DOLocalMoveY(-178, 1).SetEase(Ease.InOutSine).OnComplete(() => BarMotion(bars[2], -170, -254, true, 2));
		bars[3].DOLocalMoveY(-249, 1).SetEase(Ease.InOutSine).OnComplete(() => BarMotion(bars[3], -249, -278, true, 3));
		// The shake restarts every 0.1 s for as long as the logo exists.
		logo.DOShakeScale(0.1f, 0.02f, 10, 90).SetLoops(-1, LoopType.Restart);
		// The shake hands over to CircleLoopMotion, which re-arms itself every 0.1 s.
		circle0.rectTransform.DOShakePosition(0.2f, 5, 10, 90, false).OnComplete(CircleLoopMotion);
		StartFalling();
	}

	void StartFalling()
	{
		CloudMotion(clouds[0].rectTransform, true);
		CloudMotion(clouds[1].rectTransform, true);
	}

	/// <summary>
	/// The first pass lifts a cloud from where it was placed to y 300 over 1.0 to 1.2 s. After
	/// that, every pass respawns it at y -519 with a random x in [-400, 400] and rises 0.3 s after
	/// a random 0 to 2 s wait. This repeats with no end.
	/// </summary>
	void CloudMotion(RectTransform targetCloud, bool isFirst = false)
	{
		if (isFirst == true)
		{
			// The 0.2f bound selects the float overload, so the extra time is any value from 0 to
			// 0.2 s.
			targetCloud.DOLocalMoveY(300, 1.0f + UnityEngine.Random.Range(0, 0.2f)).OnComplete(() => {
				CloudMotion(targetCloud, false);
			}).SetDelay(UnityEngine.Random.Range(0, 0.2f)).SetEase(Ease.InSine);
		}
		else
		{
			// Width is 4 to 7 and height is width / 2.5; for example, 5 gives 2.
			float curScale = 4 + UnityEngine.Random.Range(0f, 3f);
			targetCloud.localPosition = new Vector2(UnityEngine.Random.Range(-400f, 400f), -519);
			targetCloud.localScale = new Vector2(curScale, curScale / 2.5f);
			targetCloud.DOLocalMoveY(300, 0.3f).OnComplete(() => {
				CloudMotion(targetCloud, false);
			}).SetDelay(UnityEngine.Random.Range(0f, 2f)).SetEase(Ease.Linear);
		}
	}

	void CircleLoopMotion()
	{
		circle0.rectTransform.DOShakePosition(0.1f, 5, 10, 90, false).OnComplete(CircleLoopMotion);
		circle0.rectTransform.DOShakeScale(0.10f, 0.1f, 10, 90);
	}

	/// <summary>
	/// The first pass drops the bar to limitY plus up to 20 over 0.4 s. After that, each cycle
	/// rises to targetY plus up to 20, then drops again and recurses. Every landing launches the
	/// bar's mini circle.
	/// </summary>
	void BarMotion(RectTransform targetBar, float targetY,  float limitY = 0, bool isFirst = false, int index = 0)
	{
		// This is a duration in seconds, from 1 to 3, not a speed.
		float moveSpeed = 1 + UnityEngine.Random.Range(0f, 2f);

		if (isFirst == true)
		{
			MiniCircleMotion(miniCircles[index], targetBar.localPosition.y + 80);
			targetBar.DOLocalMoveY(limitY + UnityEngine.Random.Range(0f, 20f), 0.4f).SetEase(Ease.OutBack).OnComplete(() => BarMotion(targetBar, targetY, limitY, false, index));
		}
		else
		{
			targetBar.DOLocalMoveY(targetY + UnityEngine.Random.Range(0f, 20f), moveSpeed).SetEase(Ease.InOutSine).OnComplete(() => {
				MiniCircleMotion(miniCircles[index], targetBar.localPosition.y + 80);
			});
			// Its delay equals the rise's duration, so the drop starts only after the rise ends,
			// even though both tween the same Y.
			targetBar.DOLocalMoveY(limitY + UnityEngine.Random.Range(0f, 20f), 0.4f).SetEase(Ease.OutBack).SetDelay(moveSpeed).OnComplete(() => BarMotion(targetBar, targetY, limitY, false, index));
		}
	}

	/// <summary>
	/// Each launch restarts the circle at startY with scale 1. It then falls to y 0 and shrinks to
	/// 0 over 0.3 s, staying active but invisible.
	/// </summary>
	void MiniCircleMotion(RectTransform targetCircle, float startY)
	{
		targetCircle.gameObject.SetActive(true);
		targetCircle.localPosition = new Vector2(targetCircle.localPosition.x, startY);
		targetCircle.localScale = new Vector2(1, 1);
		targetCircle.DOLocalMoveY(0, 0.3f).SetEase(Ease.InSine);
		targetCircle.DOScale(0, 0.3f).SetEase(Ease.InExpo);
	}

	/// <summary>
	/// Acts only after CanSkipIntro, and at most once, because the flag is cleared straight away.
	/// </summary>
	public void EndIntro()
	{
		if (isCanSkip == false)
			return;
		isCanSkip = false;
		GlobalData.menu.StartFromIntro();
		if (GlobalData.menu.menuBGM0.menuBgm.isPlaying == false)
			GlobalData.menu.menuBGM0.PlayBGM();
		Camera.main.transform.DOMoveY(0, 1).SetEase(Ease.InOutQuart);
		DOTween.To(() => (Camera.main.fieldOfView), (x) => (Camera.main.fieldOfView = x), 37.3f, 1).SetEase(Ease.InOutCubic);
		// The panel slides down after 0.3 s. Its start plays the drop sound and its end, at 0.8 s,
		// runs RemoveAll.
		rect.DOLocalMoveY(-1000, 0.5f).SetDelay(0.3f).SetEase(Ease.InOutQuart).OnComplete(RemoveAll).OnStart(DownSound);
		logo.DOLocalMoveY(-2000, 0.5f).SetEase(Ease.InBack);
	}

	void DownSound()
	{
		PlaySoundOneceHandler tempStoneSound = this.gameObject.AddComponent<PlaySoundOneceHandler>();
		tempStoneSound.Play(downSound);
	}

	void RemoveAll()
	{
		// The stage title and mod background are shown before this object is destroyed. Nothing on
		// this object can run after the DestroyImmediate.
		GlobalData.menu.stageTitlePanel.Intro();
		modBG.gameObject.SetActive(true);
		DestroyImmediate(this.gameObject);
	}

	void DisableLogo()
	{
		m.gameObject.SetActive(false);
		o.gameObject.SetActive(false);
		d.gameObject.SetActive(false);
	}
}
