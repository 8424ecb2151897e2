// Stand-in for the DOTween plug-in (DG.Tweening): real tweens of the values that the shortcuts name,
// run each frame on scaled time, or unscaled with SetUpdate(true); eases, loops (-1 = forever, Yoyo)
// and OnComplete after the last loop. Only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease { OutQuad, Linear, OutBounce, OutCubic, InCirc }
	public enum LoopType { Restart, Yoyo }
	public enum RotateMode { Fast, LocalAxisAdd }
	public delegate void TweenCallback();

	public class Tween
	{
		internal Component target;
		internal Action<float> apply;
		internal float duration, elapsed;
		internal bool unscaled, killed;
		Ease ease = Ease.OutQuad;
		int loops = 1, loop;
		LoopType loopType;
		TweenCallback onComplete;

		public Tween SetEase(Ease e) { ease = e; return this; }
		public Tween SetLoops(int count, LoopType type = LoopType.Restart) { loops = count; loopType = type; return this; }
		public Tween SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }
		public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

		// Returns false once the last loop has ended.
		internal bool Step(float dt)
		{
			elapsed += dt;
			while (elapsed >= duration)
			{
				if (loops >= 0 && ++loop >= loops)
				{
					apply(loopType == LoopType.Yoyo && loop % 2 == 0 ? 0 : 1);
					return false;
				}
				elapsed -= duration;
				if (duration <= 0)
					break;
			}
			float p = duration <= 0 ? 1 : elapsed / duration;
			apply(Eased(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - p : p));
			return true;
		}

		internal void Complete()
		{
			if (onComplete != null)
				Engine.Safe(() => onComplete(), "tween callback");
		}

		float Eased(float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
				case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
				case Ease.OutBounce:
					if (t < 1 / 2.75f) return 7.5625f * t * t;
					if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
					if (t < 2.5 / 2.75) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
					t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
				default: return t * (2 - t);
			}
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();

		internal static Tween To(Component target, float duration, Action<float> apply)
		{
			if (!Engine.tickers.Contains(Tick))
				Engine.tickers.Add(Tick);
			var t = new Tween { target = target, duration = duration, apply = apply };
			tweens.Add(t);
			return t;
		}

		// The target is the component that a tween was made on (a shortcut's Transform, RectTransform,
		// CanvasGroup or Image), as in DOTween: a GameObject matches none.
		public static int Kill(object target)
		{
			var found = tweens.FindAll(t => Of(t, target));
			foreach (var t in found)
			{
				t.killed = true;
				tweens.Remove(t);
			}
			return found.Count;
		}
		public static bool IsTweening(object target) { return tweens.Exists(t => Of(t, target)); }
		static bool Of(Tween t, object target) { return ReferenceEquals(t.target, target); }

		static void Tick()
		{
			foreach (var t in tweens.ToArray())
			{
				if (t.killed)
					continue;
				if (t.target == null)
				{
					tweens.Remove(t);
					continue;
				}
				bool running = true;
				Engine.Safe(() => running = t.Step(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime), "tween");
				if (!running)
				{
					tweens.Remove(t);
					t.Complete();
				}
			}
		}
	}

	public static class ShortcutExtensions
	{
		static Vector3 Lerp(Vector3 from, Vector3 to, float t) { return from + (to - from) * t; }
		static Vector3 Shake(Vector3 strength, float t)
		{
			if (t >= 1)
				return Vector3.zero;
			float angle = UnityEngine.Random.Range(0f, 6.2832f);
			return Vector3.Scale(strength, new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 1)) * (1 - t);
		}

		/// <summary>
		/// snapping is ignored here; DOTween rounds the tweened values to whole numbers when it is
		/// true.
		/// </summary>
		public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			Vector2 from = target.anchoredPosition;
			return DOTween.To(target, duration, t => target.anchoredPosition = Lerp(from, endValue, t));
		}
		public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			var from = target.localPosition;
			return DOTween.To(target, duration, t => target.localPosition = Lerp(from, endValue, t));
		}
		public static Tween DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			var to = target.localPosition;
			to.y = endValue;
			return target.DOLocalMove(to, duration);
		}
		/// <summary>
		/// vibrato, randomness and snapping are ignored; the offset takes a random direction each
		/// frame and shrinks linearly to zero. DOTween uses vibrato and randomness to shape the
		/// shake.
		/// </summary>
		public static Tween DOShakePosition(this Transform target, float duration, float strength, int vibrato = 10, float randomness = 90, bool snapping = false)
		{
			var from = target.localPosition;
			return DOTween.To(target, duration, t => target.localPosition = from + Shake(new Vector3(strength, strength, 0), t));
		}
		/// <summary>
		/// Only the z rotation shakes, by strength.z; DOTween shakes each axis by its own strength.
		/// </summary>
		public static Tween DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90)
		{
			var from = target.rotation.eulerAngles;
			return DOTween.To(target, duration, t => target.rotation = Quaternion.Euler(from + Vector3.Scale(strength, new Vector3(0, 0, Shake(Vector3.one, t).x))));
		}
		/// <summary>
		/// elasticity is ignored here, while DOTween uses it to set how far the punch swings back.
		/// </summary>
		public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			var from = target.localScale;
			return DOTween.To(target, duration, t => target.localScale = from + punch * (float)(Math.Sin(t * Math.PI * (vibrato + 1)) * (1 - t)));
		}
		public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			var from = target.rotation.eulerAngles;
			var to = mode == RotateMode.LocalAxisAdd ? from + endValue : endValue;
			return DOTween.To(target, duration, t => target.rotation = Quaternion.Euler(Lerp(from, to, t)));
		}
		public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
		{
			float from = target.alpha;
			return DOTween.To(target, duration, t => target.alpha = from + (endValue - from) * t);
		}
		public static Tween DOFade(this Image target, float endValue, float duration)
		{
			float from = target.color.a;
			return DOTween.To(target, duration, t => target.color = new Color(target.color.r, target.color.g, target.color.b, from + (endValue - from) * t));
		}
	}
}
