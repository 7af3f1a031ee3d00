// Stand-in for DOTween's shortcut extension methods (DOTween tweening library, not available here): the DO* calls src/
// makes on Unity components; each tweens the component's value and dies with it.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	/// <summary>
	/// Every shortcut here returns a plain Tween, where DOTween returns a TweenerCore, so only the
	/// settings Tween defines can be chained.
	/// </summary>
	public static class ShortcutExtensions
	{
		// The snapping arguments are accepted as src/ passes them (always false) and change nothing.

		static Tween Float(UnityEngine.Object target, DOGetter<float> getter, DOSetter<float> setter, float end, float duration)
		{
			return DOTween.Make(getter, setter, end, duration, (a, b, p) => a + (b - a) * p, target);
		}

		static Tween Vector(UnityEngine.Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration)
		{
			return DOTween.Make(getter, setter, end, duration, DOTween.LerpVector3, target);
		}

		static Tween Colour(UnityEngine.Object target, DOGetter<Color> getter, DOSetter<Color> setter, Color end, float duration)
		{
			return DOTween.Make(getter, setter, end, duration, DOTween.LerpColor, target);
		}

		static Vector3 With(Vector3 v, int axis, float value)
		{
			if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
			return v;
		}

		static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		// Transform: position, local position, scale (one axis moves, the others stay as they are)

		public static Tween DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Vector(target, () => target.position, v => target.position = v, endValue, duration);
		}

		static Tween Move(Transform target, int axis, float endValue, float duration)
		{
			return Float(target, () => Axis(target.position, axis), v => target.position = With(target.position, axis, v), endValue, duration);
		}

		public static Tween DOMoveX(this Transform target, float endValue, float duration, bool snapping = false) { return Move(target, 0, endValue, duration); }
		public static Tween DOMoveY(this Transform target, float endValue, float duration, bool snapping = false) { return Move(target, 1, endValue, duration); }
		public static Tween DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false) { return Move(target, 2, endValue, duration); }

		public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
		}

		static Tween LocalMove(Transform target, int axis, float endValue, float duration)
		{
			return Float(target, () => Axis(target.localPosition, axis), v => target.localPosition = With(target.localPosition, axis, v), endValue, duration);
		}

		public static Tween DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) { return LocalMove(target, 0, endValue, duration); }
		public static Tween DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) { return LocalMove(target, 1, endValue, duration); }
		public static Tween DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) { return LocalMove(target, 2, endValue, duration); }

		public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static Tween DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}

		static Tween Scale(Transform target, int axis, float endValue, float duration)
		{
			return Float(target, () => Axis(target.localScale, axis), v => target.localScale = With(target.localScale, axis, v), endValue, duration);
		}

		public static Tween DOScaleX(this Transform target, float endValue, float duration) { return Scale(target, 0, endValue, duration); }
		public static Tween DOScaleY(this Transform target, float endValue, float duration) { return Scale(target, 1, endValue, duration); }
		public static Tween DOScaleZ(this Transform target, float endValue, float duration) { return Scale(target, 2, endValue, duration); }

		// Transform: rotation

		public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, endValue, duration, mode, false);
		}

		public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(target, endValue, duration, mode, true);
		}

		static Tween Rotate(Transform target, Vector3 end, float duration, RotateMode mode, bool local)
		{
			Quaternion startRotation = Quaternion.identity;
			Vector3 startAngles = Vector3.zero, endAngles = end;
			Tween t = new Tween(duration, target);
			t.capture = () =>
			{
				startRotation = local ? target.localRotation : target.rotation;
				startAngles = local ? target.localEulerAngles : target.eulerAngles;
				if (mode == RotateMode.Fast)
					endAngles = new Vector3(startAngles.x + Turn(end.x - startAngles.x), startAngles.y + Turn(end.y - startAngles.y), startAngles.z + Turn(end.z - startAngles.z));
			};
			t.apply = p =>
			{
				Quaternion q;
				if (mode == RotateMode.WorldAxisAdd) q = Quaternion.Euler(end * p) * startRotation;
				else if (mode == RotateMode.LocalAxisAdd) q = startRotation * Quaternion.Euler(end * p);
				else q = Quaternion.Euler(DOTween.LerpVector3(startAngles, endAngles, p));
				if (local) target.localRotation = q; else target.rotation = q;
			};
			return DOTween.Add(t);
		}

		// The same turn in (-180, 180].
		static float Turn(float degrees)
		{
			degrees %= 360f;
			if (degrees > 180f) degrees -= 360f;
			if (degrees <= -180f) degrees += 360f;
			return degrees;
		}

		// Transform: shakes. Random offsets in x and y, vibrato per second, each turning about randomness degrees away
		// from straight back, shrinking to none at the end, where the value is back where it started.

		public static Tween DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			return Shake(target, () => target.localPosition, v => target.localPosition = v, duration, strength, vibrato, randomness, fadeOut);
		}

		public static Tween DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			return Shake(target, () => target.localScale, v => target.localScale = v, duration, strength, vibrato, randomness, fadeOut);
		}

		static Tween Shake(Transform target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, float strength, int vibrato, float randomness, bool fadeOut)
		{
			int n = Math.Max(2, (int)Math.Round(vibrato * duration));
			Vector3[] points = new Vector3[n + 1];   // offsets at positions 0, 1/n, ..., 1; the first and last are zero
			Vector3 origin = Vector3.zero;
			Tween t = new Tween(duration, target);
			t.ease = Ease.Linear;
			t.capture = () =>
			{
				origin = getter();
				float angle = UnityEngine.Random.Range(0f, 360f);
				for (int i = 1; i < n; i++)
				{
					float size = fadeOut ? strength * (n - i) / n : strength;
					points[i] = new Vector3((float)Math.Cos(angle * Math.PI / 180.0) * size, (float)Math.Sin(angle * Math.PI / 180.0) * size, 0f);
					angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
				}
			};
			t.apply = p =>
			{
				if (p >= 1f || p <= 0f) { setter(origin); return; }
				float f = p * n;
				int i = Math.Min((int)f, n - 1);
				setter(origin + DOTween.LerpVector3(points[i], points[i + 1], f - i));
			};
			return DOTween.Add(t);
		}

		// RectTransform

		public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return DOTween.Make(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, (a, b, p) => new Vector2(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p), target);
		}

		public static Tween DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return DOTween.Make(() => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, (a, b, p) => new Vector2(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p), target);
		}

		// Colours and fades (a fade moves alpha only)

		public static Tween DOColor(this Image target, Color endValue, float duration)
		{
			return Colour(target, () => target.color, c => target.color = c, endValue, duration);
		}

		public static Tween DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return Colour(target, () => target.color, c => target.color = c, endValue, duration);
		}

		public static Tween DOColor(this Material target, Color endValue, string property, float duration)
		{
			return Colour(target, () => target.GetColor(property), c => target.SetColor(property, c), endValue, duration);
		}

		public static Tween DOFade(this Image target, float endValue, float duration)
		{
			return Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
		}

		public static Tween DOFade(this Text target, float endValue, float duration)
		{
			return Float(target, () => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration);
		}

		public static Tween DOFade(this AudioSource target, float endValue, float duration)
		{
			return Float(target, () => target.volume, v => target.volume = v, endValue, duration);
		}

		public static Tween DOFillAmount(this Image target, float endValue, float duration)
		{
			return Float(target, () => target.fillAmount, v => target.fillAmount = v, endValue, duration);
		}

		public static Tween DOOrthoSize(this Camera target, float endValue, float duration)
		{
			return Float(target, () => target.orthographicSize, v => target.orthographicSize = v, endValue, duration);
		}

		public static Tween DOTime(this TrailRenderer target, float endValue, float duration)
		{
			return Float(target, () => target.time, v => target.time = v, endValue, duration);
		}

		// Text: writes endValue in from the left; the rest shows the old text, or random digits with ScrambleMode.Numerals.
		public static Tween DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None)
		{
			StringOptions options = new StringOptions { richTextEnabled = richTextEnabled, scrambleMode = scrambleMode };
			string start = "";
			Tween t = new Tween(duration, target);
			t.capture = () => start = target.text ?? "";
			t.apply = p =>
			{
				int written = Math.Clamp((int)Math.Round(endValue.Length * p), 0, endValue.Length);
				target.text = written == endValue.Length ? endValue : endValue.Substring(0, written) + options.Tail(start, written, endValue.Length);
			};
			return DOTween.Add(t);
		}
	}
}
