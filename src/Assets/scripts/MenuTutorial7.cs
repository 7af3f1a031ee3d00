/*
 * Runs a three-page tutorial popup while the game is frozen. Activation sets Time.timeScale to 0,
 * then a chain of DOTween completion callbacks animates a touch circle and a character image into
 * place and fades in the first text. Each page's fade-in clears isTweening and shows the next
 * icon, so NextStep only advances after the current animation ends; the last page sets isComplete
 * and shows the close icon instead. Close fades everything out and restores time scale when the
 * circle's closing tween ends, and every tween uses SetUpdate(UpdateType.Normal, true) so it runs
 * on unscaled time during the pause.
 */
using UnityEngine;

using DG.Tweening; //[비동기함수사용방법]
using UnityEngine.UI;

public class MenuTutorial7 : TutorialHandler
{
	#region [Tutorial UI]
	
	public RectTransform
		touchCircle;
	
	public Image
			targetCharactor;
	#endregion

	/// <summary>
	/// Starts true so NextStep is ignored until the first page has faded in; completion callbacks
	/// clear it and NextStep sets it again.
	/// </summary>
	bool isTweening = true;



	#region [Override Function]
	
	//[비동기함수 사용방법]
	
	//    1. 아래 비동기함수를 체이닝 방법으로 사용하여 순차적으로 호출.
	
	void Awake(){

		// Starts the circle at scale 10; Step0_0 shrinks it to 1 and Close grows it back to 10.
		touchCircle.localScale = new Vector3 (10, 10);

		initBase ();
		
	}
	
	void Start()
	{
        // Fills the three pages by device language, falling back to English for any language not
        // listed; indices 0 to 2 are faded in by Step0_1, Step1_0 and Step2_0.
        SystemLanguage language = GlobalData.phoneLanguage;

        if (language == SystemLanguage.Korean)
        {
            tutorialTexts[0].text = "망치병을 맞추면 돌의 내구도가 감소하니 주의하세요!";
            tutorialTexts[1].text = "망치병은 평범한 충돌로는 죽일 수 없습니다.\n물약 운반병– 방어막이나 물약 운반병– 화염을 업그레이드 해서 해결하거나\n돌 - 내구도를 업그레이드 하세요.";
            tutorialTexts[2].text = "내구도가 모두 달면 돌이 깨지니 주의하세요!";
        }
        else if (language == SystemLanguage.Japanese)
        {
            tutorialTexts[0].text = "当たると石の耐久が減るすので気をつけよう！";
            tutorialTexts[1].text = "ハンマーオーガは普通の石では倒せません。\n石：耐久性、ポーション運び屋：バリアや火をアップグレードし対応しよう！";
            tutorialTexts[2].text = "耐久性が無くなると石が壊れるので気をつけよう。";
        }
        else if (language == SystemLanguage.Spanish)
        {
            tutorialTexts[0].text = "¡No rompa por él o la durabilidad de la piedra disminuirá!";
            tutorialTexts[1].text = "Martillo Ogros no puede ser aplastado por una piedra normal.\n¡Actualizar la Piedra - Salud, Poción Porter - Barrera de fuego o para protegerse de él!";
            tutorialTexts[2].text = "Ten cuidado.\nLa piedra se romperá si su durabilidad llega a cero.";
        }
        else if (language == SystemLanguage.ChineseTraditional)
        {
            tutorialTexts[0].text = "錘子怪會降低石塊的硬度";
            tutorialTexts[1].text = "一般石塊是打不倒錘子怪的\n使用升級來保護石塊";
            tutorialTexts[2].text = "小心！\n硬度降到零時石塊將會粉碎！";
        }
        else if (language == SystemLanguage.ChineseSimplified)
        {
            tutorialTexts[0].text = "锤子怪会降低石块的硬度";
            tutorialTexts[1].text = "一般石块是打不倒锤子怪的\n使用升级来保护石块";
            tutorialTexts[2].text = "小心！\n硬度降到零时石块将会粉碎！";
        }
        else if (language == SystemLanguage.Russian)
        {
            tutorialTexts[0].text = "Избегай его, он вреден для Булыжника!";
            tutorialTexts[1].text = "Огра с молотом невозможно одолеть обычным Булыжником.\nУлучшай прочность Булыжника, зелья барьера и огня, дабы защититься от него!";
            tutorialTexts[2].text = "Будь осторожен. \nБулыжник разрушится когда прочность будет на нуле. ";
        }
        else if (language == SystemLanguage.Indonesian)
        {
            tutorialTexts[0].text = "Jangan smash dia, karena akan buat daya tahan batu berkurang!";
            tutorialTexts[1].text = "Hammer Ogres tak bisa di-smash dengan batu normal.\nUpgrade Batu - Kesehatan, Porter Ramuan - Rintangan atau Api untuk lindungi diri dari dia!";
            tutorialTexts[2].text = "Hati-hati. \nBatu akan hancur jika daya tahan mencapai nol.";
        }
        else
        {
            tutorialTexts[0].text = "Don’t smash him or the durability of your stone will decrease!";
            tutorialTexts[1].text = "Hammer Ogres can't be smashed by a normal stone.\nUpgrade the Stone - Health, Potion Porter - Barrier or Fire to protect yourself from him!";
            tutorialTexts[2].text = "Be careful.\nThe stone will break if its durability reaches zero.";
        }
    }
	
	public override void ActivateTutorial(Vector2 startPosition = default(Vector2))
	{
		base.ActivateTutorial();
		
		// The default zero position keeps both images where they are; any other value is converted
		// with WorldToCanvasPosition.
		if(startPosition != Vector2.zero)
		{
			touchCircle.localPosition = WorldToCanvasPosition(startPosition);
			targetCharactor.rectTransform.localPosition = touchCircle.localPosition;
		}

		// Freezing before Step0 keeps the game still for the whole tutorial; only Close's tween
		// callback restores it.
		FreezeTime ();

		Step0 ();
	}

	#endregion

	#region [Procedure Function]

	void Step0()
	{
		isTweening = true;
		
		// Lifts the start point 50 units and hides the character instantly, so both images drop
		// toward y 31 and the character fades in from nothing.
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

		// From this call: 0 to 0.5 s the circle shrinks from 10 to 1; at 0.5 s both images start a
		// 1 s move to y 31 and the character fades in; the circle swells to 1.2 by 1.0 s and
		// shrinks to 0 by 1.5 s, as the character's move ends and calls Step0_1.
		touchCircle.DOScale( 1 , 0.5f ).SetEase(Ease.OutBounce).SetUpdate(UpdateType.Normal, true);

		touchCircle.DOLocalMove( new Vector2 (0,31), 1f).SetEase (Ease.OutQuad).SetDelay(0.5f).SetUpdate(UpdateType.Normal, true);

		targetCharactor.DOFade (1, 0.5f).SetEase(Ease.OutBounce).SetDelay(0.5f).SetUpdate(UpdateType.Normal, true);
		targetCharactor.rectTransform.DOLocalMove( new Vector2 (-10,31), 1f).SetEase (Ease.OutQuad).SetDelay(0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(Step0_1);

		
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

		// The next page fades in only from this fade-out's completion, so the two pages do not
		// overlap.
		tutorialTexts [0].DOFade (0, 0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(Step1_0);
	}

	void Step1_0()
	{
		tutorialTexts [1].DOFade (1, 0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(OnCompleteToNextTutorial);
	}
	
	void Step2()
	{
		nextIcon.DOFade (0, 0.5f).SetEase (Ease.InBounce).SetUpdate(UpdateType.Normal, true);

		tutorialTexts [1].DOFade (0, 0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(Step2_0);
	}

	void Step2_0()
	{
		tutorialTexts [2].DOFade (1, 0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(OnCompleteTutorial);
	}
	
	#endregion
	
	#region [OverridePublic funticons]
	
	void OnCompleteToNextTutorial()
	{
		isTweening = false;
		
		nextIcon.DOFade (1, 0.5f).SetEase (Ease.InBounce).SetUpdate(UpdateType.Normal, true);
	}
	
	/// <summary>
	/// NextStep has no branch for currentStep 2, so after this last page further NextStep calls do
	/// nothing.
	/// </summary>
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

		// Time.timeScale returns to 1 only when this 0.5 s scale completes, so the game stays
		// paused until the closing animation ends.
		touchCircle.DOScale (10, 0.5f).SetEase(Ease.OutBounce).SetUpdate(UpdateType.Normal, true).OnComplete(UnfreezeTime);

		targetCharactor.DOFade (0, 0.5f).SetUpdate(UpdateType.Normal, true);
	}
	
	public override void NextStep()
	{
		if(isTweening) { return; }
		
		isTweening = true;
		
		// Step 0 goes to page 1 and step 1 to page 2; isTweening stays true until the new page
		// finishes fading in.
		if(currentStep == 0)
		{
			currentStep++;
			Step1 ();
		}
		else if(currentStep == 1)
		{
			currentStep++;
			Step2 ();
		}

	}
	#endregion
}
