/*
 * Drives a three-page shop tutorial as chained DOTween sequences over drag masks, drag circles and
 * a touch ring and point. Awake hides or pre-scales every graphic, and Start fills three text
 * slots by device language. ActivateTutorial resets positions and runs page 0, whose last tween
 * calls OnCompleteToNextTutorial. NextStep then moves to page 1 and page 2 using currentStep, but
 * only while isTweening is false. Page 2 ends in OnCompleteTutorial, which marks the tutorial
 * complete and shows the close icon.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MenuTutorial2 : TutorialHandler
{
	public RectTransform dragRectMask0;

	public RectTransform dragRectMask1;

	public RectTransform dragCircleL;

	public RectTransform dragCircleR;

	public RectTransform touchRing;

	public RectTransform touchPoint;

	/// <summary>
	/// Starts true so NextStep ignores input until page 0 finishes animating. The final callback of
	/// each page sets it back to false.
	/// </summary>
	private bool isTweening = true;

	/// <summary>
	/// Sets the start pose for the first animation: the ring and point have zero scale, the left
	/// circle is ten times oversized so Step0_0 can shrink it to 1, and mask 0 has zero width so
	/// Step0_1 can widen it. The right circle and the second mask stay inactive until their steps
	/// enable them.
	/// </summary>
	private void Awake()
	{
		touchRing.localScale = new Vector3(0f, 0f);
		touchPoint.localScale = new Vector3(0f, 0f);
		dragCircleL.localScale = new Vector3(10f, 10f);
		dragRectMask0.localScale = new Vector3(0f, 1f);
		dragCircleR.gameObject.SetActive(false);
		dragRectMask1.gameObject.SetActive(false);
		initBase();
	}

	private void Start()
	{
		// Each branch fills exactly three text slots, indexes 0 to 2, one per tutorial page. Any
		// language not listed here falls through to English.
		if (GlobalData.phoneLanguage == SystemLanguage.Korean)
		{
			tutorialTexts[0].text = "아이템 창을 드래그하여 아이템을 고를 수 있습니다. ";
			tutorialTexts[1].text = "아이템을 터치하면 아이템의 정보가 하단에 표시 됩니다.\n효과가 다양하니 잘 읽어보세요 게임에 도움이 됩니다.";
			tutorialTexts[2].text = "구매하기 버튼을 누르면 해당 아이템을 살 수 있습니다.\n살 골드가 있다면 말이죠!";
		}
		else if (GlobalData.phoneLanguage == SystemLanguage.Japanese)
		{
			tutorialTexts[0].text = "アイテム画面をドラッグし、アイテムが選択してください。";
			tutorialTexts[1].text = "アイテムをタップするとアイテム情報が下に表示されます。\n様々な効果があるので、良く読み選択してください。";
			tutorialTexts[2].text = "アップグレードボタンをタップすると購入できます。\n購入するにはゴールドが必要です！";
		}
		else if (GlobalData.phoneLanguage == SystemLanguage.Spanish)
		{
			tutorialTexts[0].text = "Busca actualizaciones arrastrando en los artículos.";
			tutorialTexts[1].text = "Toque en el elemento para ver su descripción.\nLea cuidadosamente. La información sobre los efectos en cada punto será útil.";
			tutorialTexts[2].text = "Toque el botón de actualización para comprar el artículo.\n¡Sólo se puede comprar artículos si usted tiene suficiente oro!";
		}
		else if (GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional)
		{
			tutorialTexts[0].text = "左右移動物品瀏覽升級";
			tutorialTexts[1].text = "擊點道具查看道具知訊\n道具知訊能告訴你有關道具的一切";
			tutorialTexts[2].text = "擊點升級按鈕即可購買\n一定要有足夠的黃金才可以購買ㄛ!";
		}
		else if (GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified)
		{
			tutorialTexts[0].text = "左右移动物品浏览升级";
			tutorialTexts[1].text = "击点道具查看道具知讯\n道具知讯能告诉你有关道具的一切";
			tutorialTexts[2].text = "击点升级按钮即可购买\n一定要有足够的黄金才可以购买ㄛ!";
		}
		else if (GlobalData.phoneLanguage == SystemLanguage.Russian)
		{
			tutorialTexts[0].text = "Выбирай улучшения, перетаскивая ячейки.";
			tutorialTexts[1].text = "Нажми на улучшение для деталей.\nЧитай внимательно! Информация о каждом улучшении очень важна.";
			tutorialTexts[2].text = "Чтобы приобрести улучшение, просто нажми кнопку улучшения.\nПриобрести улучшения можно только за золото!";
		}
		else if (GlobalData.phoneLanguage == SystemLanguage.Indonesian)
		{
			tutorialTexts[0].text = "Temukan upgrades dengan men-drag item.";
			tutorialTexts[1].text = "Tap pada item untuk melihat deskripsi.\nBaca dengan teliti. Info tentang efek dari tiap item akan berguna.";
			tutorialTexts[2].text = "Tap tombol upgrade untuk membeli item.\nAnda hanya bisa membeli item jika emas anda cukup!";
		}
		else
		{
			tutorialTexts[0].text = "Search for upgrades by dragging on the items.";
			tutorialTexts[1].text = "Tap on the item to see its description.\nRead carefully. The info about the effects on each item will be helpful.";
			tutorialTexts[2].text = "Tap the upgrade button to buy the item.\nYou can only buy items if you have enough gold!";
		}
	}

	public override void ActivateTutorial(Vector2 startPosition)
	{
		// The base class always receives a zero vector, whatever startPosition was passed in.
		base.ActivateTutorial(default(Vector2));
		textRect.SetActive(true);
		// Centres both drag circles horizontally and keeps their heights, so Step0_1 can spread
		// them outward from the middle.
		dragCircleL.localPosition = new Vector3(0f, dragCircleL.localPosition.y);
		dragCircleR.localPosition = new Vector3(0f, dragCircleR.localPosition.y);
		touchRing.localPosition = new Vector3(0f, 74f);
		Step0();
	}

	private void Step0()
	{
		isTweening = true;
		Step0_0();
	}

	private void Step0_0()
	{
		// The left circle shrinks from the scale of 10 set in Awake down to 1 over one second,
		// then Step0_1 starts.
		dragCircleL.DOScale(1f, 1f).SetEase(Ease.InOutQuart).OnComplete(Step0_1);
	}

	private void Step0_1()
	{
		dragRectMask0.gameObject.SetActive(true);
		dragCircleR.gameObject.SetActive(true);
		touchRing.DOScale(1f, 0.5f).SetEase(Ease.InOutQuart);
		tutorialTexts[0].DOFade(1f, 0.5f);
		dragRectMask0.DOScaleX(1f, 0.5f).SetEase(Ease.InOutQuart);
		dragCircleR.DOLocalMoveX(273f, 0.5f).SetEase(Ease.InOutQuart);
		// The circles move to ±273 while mask 0 grows to full width, so the circles track the
		// mask's edges. Only this tween carries the callback.
		dragCircleL.DOLocalMoveX(-273f, 0.5f).SetEase(Ease.InOutQuart).OnComplete(Step0_2);
	}

	private void Step0_2()
	{
		touchPoint.DOScale(1f, 0.3f).SetEase(Ease.OutQuart);
		touchRing.DOScale(1f, 0.3f).SetEase(Ease.OutSine).OnComplete(Step0_3);
	}

	private void Step0_3()
	{
		touchRing.DOScale(1.2f, 0.3f).SetEase(Ease.OutSine);
		touchRing.DOLocalMoveX(-200f, 0.5f).SetEase(Ease.InOutSine);
		// These moves run one after another only because of their delays: left to -200 from 0 to
		// 0.5 s, right to 200 from 0.5 to 1.0 s, then back to 0 from 1.0 to 1.5 s.
		touchRing.DOLocalMoveX(200f, 0.5f).SetEase(Ease.InOutSine).SetDelay(0.5f);
		touchRing.DOLocalMoveX(0f, 0.5f).SetEase(Ease.InOutSine).SetDelay(1f);
		touchPoint.DOScale(0f, 0.3f).SetEase(Ease.InSine).SetDelay(1.5f);
		// At 1.5 s the point vanishes and the ring returns to scale 1. At 1.8 s the next icon is
		// shown.
		touchRing.DOScale(1f, 0.3f).SetEase(Ease.InOutQuart).SetDelay(1.5f).OnComplete(OnCompleteToNextTutorial);
	}

	private void Step1()
	{
		nextIcon.DOFade(0f, 0.5f).SetEase(Ease.OutQuart);
		tutorialTexts[0].DOFade(0f, 0.5f);
		touchRing.DOScale(0f, 0.3f).SetEase(Ease.InBack);
		touchPoint.DOScale(0f, 0.3f).SetEase(Ease.InBack);
		Step1_0();
	}

	private void Step1_0()
	{
		// Narrows mask 0 to 0.28 width centred on x -209. The circles collapse onto its edges at
		// -286 and -133, which are about 77 units on either side of the centre.
		dragRectMask0.DOScaleX(0.28f, 0.5f).SetEase(Ease.InOutQuart);
		dragRectMask0.DOLocalMove(new Vector2(-209f, 74f), 0.5f).SetEase(Ease.InOutQuart);
		dragCircleR.DOScaleX(0f, 0.5f).SetEase(Ease.InOutQuart);
		dragCircleL.DOScaleX(0f, 0.5f).SetEase(Ease.InOutQuart);
		dragCircleR.DOLocalMove(new Vector2(-133f, 74f), 0.5f).SetEase(Ease.InOutQuart);
		dragCircleL.DOLocalMove(new Vector2(-286f, 74f), 0.5f).SetEase(Ease.InOutQuart).OnComplete(Step1_1);
	}

	private void Step1_1()
	{
		tutorialTexts[1].DOFade(1f, 0.3f);
		touchRing.localPosition = new Vector3(-209f, 74f);
		// Step1_2 starts at 0.5 s while the delayed tap pulse still runs from 0.5 to 1.1 s, so the
		// second mask slides in during the tap.
		touchRing.DOScale(1f, 0.5f).SetEase(Ease.OutQuart).OnComplete(Step1_2);
		touchPoint.DOScale(1f, 0.3f).SetEase(Ease.OutQuart).SetDelay(0.5f);
		touchRing.DOScale(1.2f, 0.3f).SetEase(Ease.OutSine).SetDelay(0.5f);
		touchPoint.DOScale(0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.8f);
		touchRing.DOScale(1f, 0.3f).SetEase(Ease.InOutQuart).SetDelay(0.8f);
	}

	private void Step1_2()
	{
		dragRectMask1.gameObject.SetActive(true);
		// Mask 1 copies mask 0's current pose so that it appears to split off from it before
		// moving down to y -59.
		dragRectMask1.localPosition = dragRectMask0.localPosition;
		dragRectMask1.localScale = dragRectMask0.localScale;
		dragRectMask1.DOLocalMoveY(-59f, 0.1f).SetEase(Ease.InSine);
		dragRectMask1.DOScaleY(0.75f, 0.1f).SetEase(Ease.InSine);
		dragRectMask1.DOLocalMoveX(-69.3f, 0.3f).SetEase(Ease.OutSine).SetDelay(0.1f);
		dragRectMask1.DOScaleX(0.79f, 0.3f).SetEase(Ease.OutSine).SetDelay(0.1f).OnComplete(OnCompleteToNextTutorial);
	}

	private void Step2()
	{
		nextIcon.DOFade(0f, 0.5f).SetEase(Ease.OutQuart);
		tutorialTexts[1].DOFade(0f, 0.5f);
		touchRing.DOScale(0f, 0.3f).SetEase(Ease.InBack);
		touchPoint.DOScale(0f, 0.3f).SetEase(Ease.InBack);
		Step2_0();
	}

	private void Step2_0()
	{
		// Mask 0 flattens to zero height and disappears, while mask 1 first widens to 1.04 at x
		// -1.
		dragRectMask0.DOLocalMoveY(-1.8f, 0.2f).SetEase(Ease.InSine);
		dragRectMask0.DOScaleY(0f, 0.2f).SetEase(Ease.InSine);
		dragRectMask1.DOScaleX(1.04f, 0.2f).SetEase(Ease.InSine);
		dragRectMask1.DOLocalMoveX(-1f, 0.2f).SetEase(Ease.InSine);
		dragRectMask1.DOScaleX(0.28f, 0.3f).SetEase(Ease.OutQuart).SetDelay(0.2f);
		// After 0.2 s mask 1 narrows to 0.28 at x 206.7. Step2_1 then places the ring at nearly
		// the same x, 207.6.
		dragRectMask1.DOLocalMoveX(206.7f, 0.3f).SetEase(Ease.OutQuart).SetDelay(0.2f).OnComplete(Step2_1);
	}

	private void Step2_1()
	{
		tutorialTexts[2].DOFade(1f, 0.3f);
		touchRing.localPosition = new Vector3(207.6f, -62f);
		touchRing.DOScale(1f, 0.5f).SetEase(Ease.OutQuart);
		touchPoint.DOScale(1f, 0.3f).SetEase(Ease.OutQuart).SetDelay(0.5f);
		touchRing.DOScale(1.2f, 0.3f).SetEase(Ease.OutSine).SetDelay(0.5f);
		touchPoint.DOScale(0f, 0.3f).SetEase(Ease.InSine).SetDelay(0.8f);
		touchRing.DOScale(1f, 0.3f).SetEase(Ease.InOutQuart).SetDelay(0.8f).OnComplete(OnCompleteTutorial);
	}

	private void OnCompleteToNextTutorial()
	{
		isTweening = false;
		nextIcon.DOFade(1f, 0.5f).SetEase(Ease.OutQuart);
	}

	private void OnCompleteTutorial()
	{
		// Sets isComplete so the base class can treat the tutorial as finished, and shows the
		// close icon instead of the next icon.
		isTweening = false;
		isComplete = true;
		closeIcon.DOFade(1f, 0.5f).SetEase(Ease.OutQuart);
	}

	public override void Close()
	{
		touchRing.DOScale(0f, 0.5f).SetEase(Ease.InBack);
		closeIcon.DOFade(0f, 0.5f);
		// Fades the last text slot, which is the one page 2 showed. Mask 1 then expands to scale
		// 12 to cover the view.
		tutorialTexts[tutorialTexts.Length - 1].DOFade(0f, 0.5f);
		dragRectMask1.DOScale(12f, 0.5f).SetEase(Ease.InOutQuart);
	}

	public override void NextStep()
	{
		// Taps are ignored while a page is animating. Each accepted tap locks input again until
		// that page's final tween unlocks it.
		if (!isTweening)
		{
			isTweening = true;
			if (currentStep == 0)
			{
				currentStep++;
				Step1();
			}
			else if (currentStep == 1)
			{
				currentStep++;
				Step2();
			}
		}
	}
}
