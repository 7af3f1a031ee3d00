using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Xunit;

// The DOTween replacement (stubs/DOTween): tweens run by the player loop.
[Collection("Engine")]
public class TweenTests
{
	[Fact]
	public void EasesFollowTheirCurvesAndEndExactlyOnTheEndValue()
	{
		EngineHost.Reset();
		var half = new Dictionary<Ease, double>
		{
			[Ease.Linear] = .5, [Ease.InSine] = .29289, [Ease.OutSine] = .70711, [Ease.InOutSine] = .5,
			[Ease.InQuad] = .25, [Ease.OutQuad] = .75, [Ease.InCubic] = .125, [Ease.OutCubic] = .875, [Ease.InOutCubic] = .5,
			[Ease.InQuart] = .0625, [Ease.OutQuart] = .9375, [Ease.InOutQuart] = .5,
			[Ease.InExpo] = .03125, [Ease.OutExpo] = .96875, [Ease.InOutExpo] = .5, [Ease.OutCirc] = .86603,
			[Ease.InBack] = -.0876975, [Ease.OutBack] = 1.0876975, [Ease.InOutBack] = .5,
			[Ease.OutElastic] = 1.015625, [Ease.InBounce] = .234375, [Ease.OutBounce] = .765625,
		};
		var values = new Dictionary<Ease, float>();
		foreach (Ease e in half.Keys)
		{
			Ease ease = e;
			values[ease] = 2f;
			DOTween.To(() => values[ease], x => values[ease] = x, 7f, 1f).SetEase(ease);
		}
		EngineHost.Run(0.5f);
		foreach (var h in half) Assert.True(Math.Abs(2 + 5 * h.Value - values[h.Key]) < 0.01, h.Key + ": " + values[h.Key]);
		EngineHost.Run(0.6f);
		foreach (var h in half) Assert.Equal(7f, values[h.Key]);
	}

	[Fact]
	public void DelayWaitsThenTheStartValueIsReadAndOnStartRunsOnce()
	{
		EngineHost.Reset();
		float v = 0f;
		int starts = 0;
		DOTween.To(() => v, x => v = x, 10f, 1f).SetEase(Ease.Linear).SetDelay(0.5f).OnStart(() => starts++);
		EngineHost.Run(0.25f);
		Assert.Equal(0f, v);
		Assert.Equal(0, starts);
		v = 4f;
		EngineHost.Run(0.5f);
		Assert.Equal(5.5, v, 0.05);
		Assert.Equal(1, starts);
		EngineHost.Run(1f);
		Assert.Equal(10f, v);
		Assert.Equal(1, starts);
	}

	[Fact]
	public void YoyoComesBackAndInfiniteLoopsNeverComplete()
	{
		EngineHost.Reset();
		float yoyo = 0f, forever = 0f;
		int yoyoDone = 0, foreverDone = 0;
		DOTween.To(() => yoyo, x => yoyo = x, 1f, 0.5f).SetEase(Ease.Linear).SetLoops(2, LoopType.Yoyo).OnComplete(() => yoyoDone++);
		DOTween.To(() => forever, x => forever = x, 1f, 0.5f).SetEase(Ease.Linear).SetLoops(-1).OnComplete(() => foreverDone++);
		EngineHost.Run(0.75f);
		Assert.Equal(0.5, yoyo, 0.05);
		Assert.Equal(0.5, forever, 0.05);
		EngineHost.Run(1.5f);
		Assert.Equal(0f, yoyo);
		Assert.Equal(1, yoyoDone);
		Assert.Equal(0.5, forever, 0.05);
		Assert.Equal(0, foreverDone);
	}

	[Fact]
	public void KillStopsWithoutOnCompleteByIdOrTargetAndADestroyedTargetEndsItsTweens()
	{
		EngineHost.Reset();
		float v = 0f;
		var done = new List<string>();
		DOTween.To(() => v, x => v = x, 1f, 1f).SetId("a").OnComplete(() => done.Add("a"));
		var moved = new GameObject("moved");
		moved.transform.DOMoveX(5f, 1f).OnComplete(() => done.Add("moved"));
		var gone = new GameObject("gone");
		gone.transform.DOScale(3f, 1f).OnComplete(() => done.Add("gone"));
		float w = 0f;
		DOTween.To(() => w, x => w = x, 2f, 1f).SetId("b").OnComplete(() => done.Add("b"));
		EngineHost.Run(0.5f);
		float at = v, atX = moved.transform.position.x;
		Assert.Equal(1, DOTween.Kill("a"));
		Assert.Equal(1, DOTween.Kill(moved.transform));
		UnityEngine.Object.Destroy(gone);
		DOTween.Kill("b", true);
		Assert.Equal(2f, w);
		EngineHost.Run(1f);
		Assert.Equal(at, v);
		Assert.Equal(atX, moved.transform.position.x);
		Assert.Equal(new[] { "b" }, done);
	}

	[Fact]
	public void IndependentTweensRunWhileTimeIsStoppedAndNormalOnesWait()
	{
		EngineHost.Reset();
		Time.timeScale = 0f;
		float free = 0f, scaled = 0f, typedFree = 0f;
		var calls = new List<string>();
		DOTween.To(() => free, x => free = x, 1f, 0.5f).SetUpdate(true);
		DOTween.To(() => scaled, x => scaled = x, 1f, 0.5f);
		DOTween.To(() => typedFree, x => typedFree = x, 1f, 0.5f).SetUpdate(UpdateType.Normal, true);
		DOVirtual.DelayedCall(0.5f, () => calls.Add("unscaled"));
		DOVirtual.DelayedCall(0.5f, () => calls.Add("scaled"), false);
		EngineHost.Run(1f);
		Assert.Equal(1f, free);
		Assert.Equal(1f, typedFree);
		Assert.Equal(0f, scaled);
		Assert.Equal(new[] { "unscaled" }, calls);
		Time.timeScale = 1f;
		EngineHost.Run(0.6f);
		Assert.Equal(1f, scaled);
		Assert.Equal(new[] { "unscaled", "scaled" }, calls);
	}

	[Fact]
	public void FixedTweensStepWithFixedUpdate()
	{
		EngineHost.Reset();
		Time.fixedDeltaTime = 0.1f;
		float v = 0f;
		var seen = new List<float>();
		DOTween.To(() => v, x => v = x, 1f, 0.5f).SetEase(Ease.Linear).SetUpdate(UpdateType.Fixed).OnUpdate(() => seen.Add(v));
		EngineHost.Run(0.3f);
		Assert.Equal(0.6, v, 0.001);
		EngineHost.Run(0.4f);
		Assert.Equal(5, seen.Count);
		for (int i = 0; i < 5; i++) Assert.Equal(0.2 * (i + 1), seen[i], 0.001);
	}

	[Fact]
	public void ZeroDurationSetsAtOnceAndTheLastOnCompleteIsTheOneCalled()
	{
		EngineHost.Reset();
		float v = 0f, late = 0f;
		string which = "";
		DOTween.To(() => v, x => v = x, 3f, 0f).OnComplete(() => which += "first").OnComplete(() => which += "second");
		DOTween.To(() => late, x => late = x, 3f, 0f).SetDelay(0.5f);
		Assert.Equal(3f, v);
		Assert.Equal(0f, late);
		EngineHost.Frame();
		Assert.Equal("second", which);
		EngineHost.Run(0.6f);
		Assert.Equal(3f, late);
	}

	[Fact]
	public void ShakesEndWhereTheyStartedAndRotationsTakeTheirMode()
	{
		EngineHost.Reset();
		var shaken = new GameObject("shaken");
		Vector3 home = new Vector3(1f, 2f, 3f);
		shaken.transform.localPosition = home;
		shaken.transform.DOShakePosition(0.5f, 1f, 20, 90f);
		var fast = new GameObject("fast");
		fast.transform.eulerAngles = new Vector3(0f, 0f, 350f);
		fast.transform.DORotate(new Vector3(0f, 0f, 10f), 1f).SetEase(Ease.Linear);
		var spin = new GameObject("spin");
		spin.transform.DORotate(new Vector3(0f, 0f, -360f), 1f, RotateMode.FastBeyond360).SetEase(Ease.Linear);
		EngineHost.Run(0.25f);
		Assert.NotEqual(home, shaken.transform.localPosition);
		EngineHost.Run(0.25f);
		float z = fast.transform.eulerAngles.z;
		Assert.True(z < 1f || z > 359f, "shortest way passes 0, at " + z);
		Assert.Equal(180.0, spin.transform.eulerAngles.z, 1.0);
		EngineHost.Run(0.6f);
		Assert.Equal(home, shaken.transform.localPosition);
		Assert.Equal(10.0, fast.transform.eulerAngles.z, 0.01);
	}
}
