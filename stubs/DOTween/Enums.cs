// Stand-in for DOTween's enums and delegates (DOTween tweening library, not available here): only the values src/ names.
namespace DG.Tweening
{
	/// <summary>
	/// The numeric values differ from DOTween's, whose Ease begins with Unset, so an int cast gives
	/// another ease.
	/// </summary>
	public enum Ease
	{
		Linear,
		InSine, OutSine, InOutSine,
		InQuad, OutQuad,
		InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart,
		InExpo, OutExpo, InOutExpo,
		OutCirc,
		InBack, OutBack, InOutBack,
		OutElastic,
		InBounce, OutBounce
	}

	public enum LoopType { Restart, Yoyo }

	// Fast: shortest way to the end angles; FastBeyond360: the angles as given, whole turns included;
	// WorldAxisAdd / LocalAxisAdd: adds the given angles to the current rotation about world / local axes.
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	// Normal tweens tick in Update, Fixed ones in FixedUpdate.
	public enum UpdateType { Normal, Fixed }

	// How DOText shows the characters not yet written (see StringOptions).
	public enum ScrambleMode { None, Numerals }

	public delegate void TweenCallback();
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T value);
}

namespace DG.Tweening.Plugins.Options
{
	// Stand-in for DOTween's string tween options: what DOText shows after the part written so far.
	public struct StringOptions
	{
		public bool richTextEnabled;     // accepted; texts here have no markup to skip
		public ScrambleMode scrambleMode;

		public string Tail(string start, int written, int endLength)
		{
			if (scrambleMode == ScrambleMode.Numerals)
			{
				char[] c = new char[endLength - written];
				for (int i = 0; i < c.Length; i++) c[i] = (char)('0' + UnityEngine.Random.Range(0, 10));
				return new string(c);
			}
			return start.Length > written ? start.Substring(written) : "";
		}
	}
}
