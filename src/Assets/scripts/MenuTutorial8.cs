/*
 * Runs a two-page tutorial popup while the game is frozen. Activation sets Time.timeScale to 0 and
 * chains DOTween callbacks that bring a touch circle and a character image into place before
 * fading in the first text. NextStep, accepted only after that fade completes, swaps to the second
 * page, whose fade-in sets isComplete and shows the close icon. Close fades everything out and
 * restores time scale once the circle's closing tween ends, and all tweens use unscaled time so
 * they play during the pause.
 */
using UnityEngine;

using DG.Tweening; //[비동기함수사용방법]
using UnityEngine.UI;

public class MenuTutorial8 : TutorialHandler
{
	#region [Tutorial UI]
	
	public RectTransform
		touchCircle;
	
	public Image
			targetCharactor;
	#endregion

	/// <summary>
	/// Starts true so NextStep does nothing until the first page has faded in.
	/// </summary>
	bool isTweening = true;



	#region [Override Function]
	
	//[비동기함수 사용방법]
	
	//    1. 아래 비동기함수를 체이닝 방법으로 사용하여 순차적으로 호출.
	
	void Awake(){

		// Starts the circle at scale 10, the same size Close returns it to.
		touchCircle.localScale = new Vector3 (10, 10);

		initBase ();
		
	}
	
	void Start()
	{
        // Fills both pages by device language, with English for any language not listed; page 0 is
        // faded in by Step0_1 and page 1 by Step1_0.
        SystemLanguage language = GlobalData.phoneLanguage;

        if (language == SystemLanguage.Korean)
        {
            tutorialTexts[0].text = "맞추면 속도가 대폭 감소하니 주의하세요!!";
            tutorialTexts[1].text = "방패병은 죽일 수 없습니다.\n물약 운반병– 방어막이나 돌 – 방패 충돌을 업그레이드 하세요.";
        }
        else if (language == SystemLanguage.Japanese)
        {
            tutorialTexts[0].text = "当たると速度低下するので気をつけよう！";
            tutorialTexts[1].text = "シールドオーガは倒せません。\n石：盾攻撃力やポーション運び屋：バリアーをアップグレードし対応しよう！";
        }
        else if (language == SystemLanguage.Spanish)
        {
            tutorialTexts[0].text = "¡No rompa por él o la velocidad de su piedra disminuirá!";
            tutorialTexts[1].text = "Escudo Ogros no puede ser destruido.\n¡Actualizar piedra - Escudo rotura violenta y la poción de Porter - Barrera de protegerse a sí mismo de él!";
        }
        else if (language == SystemLanguage.ChineseTraditional)
        {
            tutorialTexts[0].text = "盾牌怪會降低石塊的速度";
            tutorialTexts[1].text = "一般石塊也打不倒盾牌怪\n同樣的，使用升級來保護石塊";
        }
        else if (language == SystemLanguage.ChineseSimplified)
        {
            tutorialTexts[0].text = "盾牌怪会降低石块的速度";
            tutorialTexts[1].text = "一般石块也打不倒盾牌怪\n同样的，使用升级来保护石块";
        }
        else if (language == SystemLanguage.Russian)
        {
            tutorialTexts[0].text = "Избегай его! Попав по нему булыжник теряет скорость!";
            tutorialTexts[1].text = "Огра с щитом никак не одолеть.\nУлучшай бронебойность Булыжника и зелье барьера,  дабы выстоять!";
        }
        else if (language == SystemLanguage.Indonesian)
        {
            tutorialTexts[0].text = "Jangan smash dia, karena akan buat kecepatan batu berkurang! ";
            tutorialTexts[1].text = "Shield Ogres tidak bisa di-smash. \nUpgrade Batu - Shield Smash dan Porter Ramuan - Rintangan untuk melindungi diri dari dia!";
        }
        else
        {
            tutorialTexts[0].text = "Don’t smash him or your stone’s speed will decrease!";
            tutorialTexts[1].text = "Shield Ogres can't be smashed.\nUpgrade Stone - Shield Smash and Potion Porter - Barrier to protect yourself from him!";
        }
    }
	
	public override void ActivateTutorial(Vector2 startPosition = default(Vector2))
	{
		base.ActivateTutorial();
		
		// A zero startPosition, the default, leaves both images in place; otherwise both move to
		// the converted canvas point.
		if(startPosition != Vector2.zero)
		{
			touchCircle.localPosition = WorldToCanvasPosition(startPosition);
			targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
		}

		FreezeTime ();

		Step0 ();
	}

	#endregion

	#region [Procedure Function]

	void Step0()
	{
		isTweening = true;
		
		// Raises the start point 50 units and hides the character at once, so the following tweens
		// drop both images to y 31 and fade the character in.
		touchCircle.localPosition = new Vector2 (touchCircle.localPosition.x, touchCircle.localPosition.y + 50); 
		targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
		
		targetCharactor.DOFade (0, 0).SetUpdate(UpdateType.Normal, true);
		
		Step0_0 ();
	}

	void FreezeTime()
	{
		Time.timeScale = 0;
	}

	void UnfreezeTime()
	{
		Time.timeScale = 1;
	}
	
	void Step0_0()
	{
		textRect.SetActive (true);

		// The circle shrinks from 10 to 1 in 0.5 s; then both images move for 1 s while the circle
		// pulses to 1.2 and shrinks to 0, all ending at 1.5 s.
		touchCircle.DOScale( 1 , 0.5f ).SetEase(Ease.OutBounce).SetUpdate(UpdateType.Normal, true);

		touchCircle.DOLocalMove( new Vector2 (0,31), 1f).SetEase (Ease.OutQuad).SetDelay(0.5f).SetUpdate(UpdateType.Normal, true);

		targetCharactor.DOFade (1, 0.5f).SetEase(Ease.OutBounce).SetDelay(0.5f).SetUpdate(UpdateType.Normal, true);
		// The character lands 16 units right of the circle's end point, and only its move carries
		// the Step0_1 callback.
		targetCharactor.rectTransform.DOLocalMove( new Vector2 (16,31), 1f).SetEase (Ease.OutQuad).SetDelay(0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(Step0_1);

		
		touchCircle.DOScale( 1.2f , 0.5f ).SetEase(Ease.OutQuad).SetDelay(0.5f).SetUpdate(UpdateType.Normal, true);
		
		touchCircle.DOScale( 0 , 0.5f ).SetEase(Ease.OutSine).SetDelay(1f).SetUpdate(UpdateType.Normal, true);
	}
	
	void Step0_1()
	{
		tutorialTexts [0].DOFade (1, 0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(OnCompleteToNextTutorial);
	}
	
	void Step1()
	{
		nextIcon.DOFade (0, 0.5f).SetEase (Ease.InBounce).SetUpdate(UpdateType.Normal, true);

		tutorialTexts [0].DOFade (0, 0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(Step1_0);
	}

	void Step1_0()
	{
		// The second page is the last one here, so its fade-in completes the tutorial rather than
		// showing the next icon.
		tutorialTexts [1].DOFade (1, 0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(OnCompleteTutorial);
	}
	
	#endregion
	
	#region [OverridePublic funticons]
	
	void OnCompleteToNextTutorial()
	{
		isTweening = false;
		
		nextIcon.DOFade (1, 0.5f).SetEase (Ease.InBounce).SetUpdate(UpdateType.Normal, true);
	}
	
	void OnCompleteTutorial()
	{
		isTweening = false;
		isComplete = true;
		
		closeIcon.DOFade (1, 0.5f).SetEase (Ease.InBounce).SetUpdate(UpdateType.Normal, true);
	}

	public override void Close()
	{
		closeIcon.DOFade (0, 0.5f).SetUpdate(UpdateType.Normal, true);
		tutorialTexts [tutorialTexts.Length - 1].DOFade (0, 0.5f).SetUpdate(UpdateType.Normal, true);

		// Time resumes only when this scale tween finishes, 0.5 s of unscaled time after Close.
		touchCircle.DOScale (10, 0.5f).SetEase(Ease.OutBounce).SetUpdate(UpdateType.Normal, true).OnComplete(UnfreezeTime);

		targetCharactor.DOFade (0, 0.5f).SetUpdate(UpdateType.Normal, true);
	}
	
	public override void NextStep()
	{
		if(isTweening) { return; }
		
		isTweening = true;
		
		// Only step 0 has a branch, so once page 1 appears, further calls change nothing but
		// isTweening.
		if(currentStep == 0)
		{
			currentStep++;
			Step1 ();
		}

	}
	#endregion
}
