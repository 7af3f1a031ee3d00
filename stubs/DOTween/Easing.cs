// Stand-in for DOTween's ease curves (DOTween tweening library, not available here): position 0..1 to eased progress.
using System;

namespace DG.Tweening
{
	static class Easing
	{
		const double C1 = 1.70158, C2 = C1 * 1.525, C3 = C1 + 1.0;

		public static float Evaluate(Ease ease, float position)
		{
			if (position <= 0f) return 0f;
			if (position >= 1f) return 1f;
			double t = position;
			switch (ease)
			{
				case Ease.Linear: return position;
				case Ease.InSine: return (float)(1.0 - Math.Cos(t * Math.PI / 2.0));
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2.0);
				case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * t) - 1.0) / 2.0);
				case Ease.InQuad: return (float)(t * t);
				case Ease.OutQuad: return (float)(1.0 - (1.0 - t) * (1.0 - t));
				case Ease.InCubic: return (float)Math.Pow(t, 3);
				case Ease.OutCubic: return (float)(1.0 - Math.Pow(1.0 - t, 3));
				case Ease.InOutCubic: return (float)(t < 0.5 ? 4.0 * Math.Pow(t, 3) : 1.0 - Math.Pow(2.0 - 2.0 * t, 3) / 2.0);
				case Ease.InQuart: return (float)Math.Pow(t, 4);
				case Ease.OutQuart: return (float)(1.0 - Math.Pow(1.0 - t, 4));
				case Ease.InOutQuart: return (float)(t < 0.5 ? 8.0 * Math.Pow(t, 4) : 1.0 - Math.Pow(2.0 - 2.0 * t, 4) / 2.0);
				case Ease.InExpo: return (float)Math.Pow(2.0, 10.0 * t - 10.0);
				case Ease.OutExpo: return (float)(1.0 - Math.Pow(2.0, -10.0 * t));
				case Ease.InOutExpo: return (float)(t < 0.5 ? Math.Pow(2.0, 20.0 * t - 10.0) / 2.0 : (2.0 - Math.Pow(2.0, 10.0 - 20.0 * t)) / 2.0);
				case Ease.OutCirc: return (float)Math.Sqrt(1.0 - (t - 1.0) * (t - 1.0));
				case Ease.InBack: return (float)(C3 * t * t * t - C1 * t * t);
				case Ease.OutBack: return (float)(1.0 + C3 * Math.Pow(t - 1.0, 3) + C1 * Math.Pow(t - 1.0, 2));
				case Ease.InOutBack:
					return (float)(t < 0.5
						? Math.Pow(2.0 * t, 2) * ((C2 + 1.0) * 2.0 * t - C2) / 2.0
						: (Math.Pow(2.0 * t - 2.0, 2) * ((C2 + 1.0) * (2.0 * t - 2.0) + C2) + 2.0) / 2.0);
				case Ease.OutElastic: return (float)(Math.Pow(2.0, -10.0 * t) * Math.Sin((10.0 * t - 0.75) * (2.0 * Math.PI / 3.0)) + 1.0);
				case Ease.InBounce: return (float)(1.0 - OutBounce(1.0 - t));
				case Ease.OutBounce: return (float)OutBounce(t);
			}
			// Any other ease gets the linear position back in this stub, whereas DOTween gives
			// each of its eases its own curve, InCirc and InOutBounce among them.
			return position;
		}

		static double OutBounce(double t)
		{
			const double n = 7.5625, d = 2.75;
			if (t < 1.0 / d) return n * t * t;
			if (t < 2.0 / d) { t -= 1.5 / d; return n * t * t + 0.75; }
			if (t < 2.5 / d) { t -= 2.25 / d; return n * t * t + 0.9375; }
			t -= 2.625 / d;
			return n * t * t + 0.984375;
		}
	}
}
