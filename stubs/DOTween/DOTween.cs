// Stand-in for DOTween (DG.Tweening), not its code: tweens of a Transform's position, angles and scale that the
// engine stand-in steps each frame, with their delay, ease, loops, OnComplete, IsTweening and DOKill.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { OutQuad, Linear, OutBack }

	public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }

	public class Tween
	{
		internal Transform target;
		internal Func<Vector3> get;
		internal Action<Vector3> set;
		internal Vector3 end;
		internal RotateMode? mode;
		internal float duration;
		float delay, elapsed;
		int loops = 1;
		Ease ease = Ease.OutQuad;
		Action onComplete;
		bool started;
		Vector3 from;

		public Tween SetEase(Ease ease) { this.ease = ease; return this; }
		public Tween SetDelay(float delay) { this.delay = delay; return this; }
		public Tween SetLoops(int loops) { this.loops = loops; return this; }
		public Tween OnComplete(Action action) { onComplete = action; return this; }

		/// <summary>Moves the value on by dt; false once the last loop has ended or the target is gone.</summary>
		internal bool Step(float dt)
		{
			if (target.destroyed) return false;
			elapsed += dt;
			float t = elapsed - delay;
			if (t < 0) return true;
			if (!started)
			{
				started = true;
				from = get();
				if (mode == RotateMode.Fast) end = new Vector3(Near(from.x, end.x), Near(from.y, end.y), Near(from.z, end.z));
			}
			int loop = (int)((t + 1e-4f) / duration);
			bool done = loops >= 0 && loop >= loops;
			// LocalAxisAdd adds its angle in every loop; the others start each loop again from the start value.
			bool add = mode == RotateMode.LocalAxisAdd;
			if (done && !add) set(end);
			else if (done) set(from + end * loops);
			else set(from + (add ? end : end - from) * ((add ? loop : 0) + Eased(t / duration - loop)));
			if (done && onComplete != null) Engine.Call(onComplete.Target, onComplete.Method, null);
			return !done;
		}

		float Eased(float f)
		{
			if (ease == Ease.Linear) return f;
			if (ease == Ease.OutQuad) return 1 - (1 - f) * (1 - f);
			float s = 1.70158f;
			return (f - 1) * (f - 1) * ((s + 1) * (f - 1) + s) + 1;
		}

		/// <summary>The angle equal to b that lies nearest to a, for the shortest turn.</summary>
		static float Near(float a, float b)
		{
			float d = (b - a) % 360;
			return a + (d > 180 ? d - 360 : d < -180 ? d + 360 : d);
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();

		internal static void Step(float dt)
		{
			foreach (var t in tweens.ToArray())
				if (!t.Step(dt)) tweens.Remove(t);
		}

		static Tween To(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, RotateMode? mode = null)
		{
			var t = new Tween { target = target, get = get, set = set, end = end, duration = duration, mode = mode };
			tweens.Add(t);
			return t;
		}

		public static Tween DOMove(this Transform t, Vector3 end, float duration) =>
			To(t, () => t.position, v => t.position = v, end, duration);
		public static Tween DOMoveX(this Transform t, float x, float duration) =>
			To(t, () => t.position, v => t.position = new Vector3(v.x, t.position.y, t.position.z), new Vector3(x, 0), duration);
		public static Tween DOMoveY(this Transform t, float y, float duration) =>
			To(t, () => t.position, v => t.position = new Vector3(t.position.x, v.y, t.position.z), new Vector3(0, y), duration);
		public static Tween DOLocalMove(this Transform t, Vector3 end, float duration) =>
			To(t, () => t.localPosition, v => t.localPosition = v, end, duration);
		public static Tween DOLocalMoveY(this Transform t, float y, float duration) =>
			To(t, () => t.localPosition, v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z), new Vector3(0, y), duration);
		public static Tween DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
			To(t, () => t.eulerAngles, v => t.eulerAngles = v, end, duration, mode);
		public static Tween DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
			To(t, () => t.localEulerAngles, v => t.localEulerAngles = v, end, duration, mode);
		public static Tween DOScale(this Transform t, Vector3 end, float duration) =>
			To(t, () => t.localScale, v => t.localScale = v, end, duration);

		/// <summary>Whether a tween of this target is there, running or not yet started.</summary>
		public static bool IsTweening(object target) => tweens.Exists(t => t.target == target);

		/// <summary>Ends every tween of this transform, leaving it where it is.</summary>
		public static void DOKill(this Transform t) => tweens.RemoveAll(tween => tween.target == t);
	}
}
