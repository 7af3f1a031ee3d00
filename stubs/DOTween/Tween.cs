// Stand-in for DOTween's Tween/Tweener (DOTween tweening library, not available here): one tween, its chained settings
// and its step through delay, loops and ease.
using System;

namespace DG.Tweening
{
	public class Tween
	{
		internal object id;
		internal UnityEngine.Object target;     // a destroyed target kills the tween silently; null for DOTween.To
		internal float duration, delay, elapsed;
		internal int loops = 1, completedLoops;
		internal LoopType loopType = LoopType.Restart;
		internal Ease ease = Ease.OutQuad;
		internal UpdateType updateType = UpdateType.Normal;
		internal bool independent, autoKill = true;
		internal bool started, captured, appliedAtOnce, done, killed;
		internal Action capture;                // reads the start value
		internal Action<float> apply;           // sets the value at eased progress (0 = start, 1 = end)
		internal Action from;                   // From(): swaps start and end and jumps to the start
		internal TweenCallback onStart, onUpdate, onComplete;

		internal Tween(float duration, UnityEngine.Object target)
		{
			this.duration = duration < 0f ? 0f : duration;
			this.target = target;
		}

		public Tween SetEase(Ease ease) { this.ease = ease; return this; }

		public Tween SetDelay(float delay)
		{
			if (started) return this;
			this.delay = delay;
			if (appliedAtOnce && delay > 0f)
			{
				// a zero-length tween set its end at once; with a delay it waits like any other
				apply(0f);
				appliedAtOnce = captured = false;
			}
			return this;
		}

		public Tween SetLoops(int loops) { this.loops = loops == 0 ? 1 : loops; return this; }

		public Tween SetLoops(int loops, LoopType loopType) { this.loopType = loopType; return SetLoops(loops); }

		public Tween SetId(object id) { this.id = id; return this; }

		/// <summary>
		/// This keeps any update type already set, while DOTween's SetUpdate(bool) also resets it
		/// to the default, Normal.
		/// </summary>
		public Tween SetUpdate(bool isIndependentUpdate) { independent = isIndependentUpdate; return this; }

		public Tween SetUpdate(UpdateType updateType, bool isIndependentUpdate = false)
		{
			this.updateType = updateType;
			independent = isIndependentUpdate;
			return this;
		}

		public Tween SetAutoKill(bool autoKillOnCompletion = true) { autoKill = autoKillOnCompletion; return this; }

		public Tween OnStart(TweenCallback action) { onStart = action; return this; }

		public Tween OnUpdate(TweenCallback action) { onUpdate = action; return this; }

		public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

		// Tween from the given value to the current one: jumps to the given value now.
		public Tween From()
		{
			if (from != null && !started && !appliedAtOnce) { from(); captured = true; }
			return this;
		}

		// Advances by dt seconds of this tween's clock.
		internal void Step(float dt)
		{
			if (!started)
			{
				delay -= dt;
				if (delay > 0f) return;
				dt = -delay;
				delay = 0f;
				started = true;
				if (!captured) { capture(); captured = true; }
				if (onStart != null) onStart();
				if (killed) return;
			}
			elapsed += dt;
			if (duration > 0f)
				while (elapsed >= duration && (loops < 0 || completedLoops + 1 < loops)) { elapsed -= duration; completedLoops++; }
			done = loops >= 0 && completedLoops + 1 >= loops && elapsed >= duration;
			float position = done || duration <= 0f ? 1f : elapsed / duration;
			if (loopType == LoopType.Yoyo && completedLoops % 2 == 1) position = 1f - position;
			apply(Easing.Evaluate(ease, position));
			if (onUpdate != null) onUpdate();
			if (!done || killed) return;
			if (autoKill) killed = true;
			if (onComplete != null) onComplete();
		}

		// Jumps to the end (as after the last loop) and calls OnComplete; for DOTween.Kill(x, true).
		internal void Finish()
		{
			if (!captured) { capture(); captured = true; }
			bool back = loopType == LoopType.Yoyo && loops > 0 && (loops - 1) % 2 == 1;
			apply(back ? 0f : 1f);
			done = true;
			if (onComplete != null) onComplete();
		}
	}
}
