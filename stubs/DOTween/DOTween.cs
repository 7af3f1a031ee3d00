// Stand-in for DOTween's DOTween and DOVirtual classes (DOTween tweening library, not available here): makes tweens
// and runs them from a hidden "[DOTween]" object's Update (normal tweens) and FixedUpdate (UpdateType.Fixed).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static readonly List<Tween> added = new List<Tween>();   // made during a tick: they start on the next one
		static bool ticking;
		static DOTweenComponent component;

		// Real DOTween returns its settings object here; src/ does not chain it.
		public static void Init() { EnsureComponent(); }

		/// <summary>
		/// This returns a plain Tween, where DOTween returns a TweenerCore, so only the settings
		/// Tween defines can be chained.
		/// </summary>
		public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Make(getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p, null);
		}

		public static Tween To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return Make(getter, setter, endValue, duration, (a, b, p) => (int)Math.Round(a + (b - a) * (double)p, MidpointRounding.AwayFromZero), null);
		}

		public static Tween To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			return Make(getter, setter, endValue, duration, (a, b, p) => new Vector2(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p), null);
		}

		public static Tween To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Make(getter, setter, endValue, duration, LerpVector3, null);
		}

		public static Tween To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return Make(getter, setter, endValue, duration, LerpColor, null);
		}

		// Unity's compiler took `x => (a = x)`, an assignment in brackets, as a setter (IntroHandler); these take such lambdas.
		public static Tween To(DOGetter<float> getter, Func<float, float> setter, float endValue, float duration)
		{
			return To(getter, x => { setter(x); }, endValue, duration);
		}

		public static Tween To(DOGetter<Vector2> getter, Func<Vector2, Vector2> setter, Vector2 endValue, float duration)
		{
			return To(getter, x => { setter(x); }, endValue, duration);
		}

		// A tween of a value that lives only in the tween.
		public static Tween To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			return To(() => startValue, setter, endValue, duration);
		}

		// Kills the tweens with that id or target (OnComplete is not called, unless complete: then they jump to their end first).
		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			if (targetOrId == null) return n;
			foreach (List<Tween> list in new[] { tweens, added })
				foreach (Tween t in list)
				{
					if (t.killed || !(Equals(t.id, targetOrId) || (!ReferenceEquals(t.target, null) && ReferenceEquals(t.target, targetOrId)))) continue;
					if (complete && !t.done) t.Finish();
					t.killed = true;
					n++;
				}
			return n;
		}

		internal static Vector3 LerpVector3(Vector3 a, Vector3 b, float p)
		{
			return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
		}

		internal static Color LerpColor(Color a, Color b, float p)
		{
			return new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
		}

		// A tween of getter's value to end; the start value is read when the tween starts (after its delay).
		internal static Tween Make<T>(DOGetter<T> getter, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp, UnityEngine.Object target)
		{
			T start = default(T);
			Tween t = new Tween(duration, target);
			t.capture = () => start = getter();
			t.apply = p => setter(p == 1f ? end : lerp(start, end, p));
			t.from = () => { T current = getter(); start = end; end = current; setter(start); };
			return Add(t);
		}

		internal static Tween Add(Tween t)
		{
			EnsureComponent();
			if (t.duration <= 0f)
			{
				// no time to pass: the end value is set at once, the callbacks run on the next tick
				t.capture();
				t.captured = t.appliedAtOnce = true;
				t.apply(1f);
			}
			(ticking ? added : tweens).Add(t);
			return t;
		}

		static void EnsureComponent()
		{
			if (component != null) return;
			// the old object went away with every object (EngineHost.Reset): so did its tweens
			tweens.Clear();
			added.Clear();
			GameObject go = new GameObject("[DOTween]");
			UnityEngine.Object.DontDestroyOnLoad(go);
			component = go.AddComponent<DOTweenComponent>();
		}

		internal static void Tick(UpdateType type)
		{
			ticking = true;
			foreach (Tween t in tweens)
			{
				if (t.killed || t.done || t.updateType != type) continue;
				if (!ReferenceEquals(t.target, null) && t.target == null) { t.killed = true; continue; }
				try { t.Step(DeltaTime(t)); }
				catch (Exception e)
				{
					// like DOTween's safe mode: the failing tween is dropped, the others go on
					t.killed = true;
					Debug.LogError("Tween: " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
				}
			}
			ticking = false;
			tweens.RemoveAll(t => t.killed);
			tweens.AddRange(added);
			added.Clear();
		}

		static float DeltaTime(Tween t)
		{
			if (t.updateType == UpdateType.Fixed)
				return t.independent && Time.timeScale > 0f ? Time.fixedDeltaTime / Time.timeScale : Time.fixedDeltaTime;
			return t.independent ? Time.unscaledDeltaTime : Time.deltaTime;
		}
	}

	public static class DOVirtual
	{
		// Calls callback after delay seconds (of unscaled time when ignoreTimeScale).
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			Tween t = new Tween(delay, null);
			t.capture = () => { };
			t.apply = p => { };
			t.ease = Ease.Linear;
			t.independent = ignoreTimeScale;
			t.onComplete = callback;
			return DOTween.Add(t);
		}
	}
}

namespace DG.Tweening.Core
{
	// The hidden MonoBehaviour on "[DOTween]" that runs the tweens.
	public class DOTweenComponent : MonoBehaviour
	{
		void Update() { DOTween.Tick(UpdateType.Normal); }

		void FixedUpdate() { DOTween.Tick(UpdateType.Fixed); }
	}
}
