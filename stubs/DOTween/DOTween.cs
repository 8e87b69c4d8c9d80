// Stand-in for DOTween (not DOTween's code): shakes and scaling of a Transform over scaled time.
// A shake moves the value around its start by a random offset up to strength that fades out, and
// puts the start back at the end; DOScale moves to the end value. Each tween takes its start value at
// its first update, after the tweens made before it. Tweens of destroyed objects stop.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		class Tween
		{
			public Transform target;
			public float duration, elapsed, strength;
			public bool shake, position, begun;
			public Vector3 start, end;
		}

		static readonly List<Tween> tweens = new List<Tween>();

		static ShortcutExtensions() { Host.lateTick += Tick; }

		public static void DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping)
		{
			tweens.Add(new Tween { target = target, duration = duration, strength = strength, shake = true, position = true });
		}

		public static void DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness)
		{
			tweens.Add(new Tween { target = target, duration = duration, strength = strength, shake = true });
		}

		public static void DOScale(this Transform target, Vector3 endValue, float duration)
		{
			tweens.Add(new Tween { target = target, duration = duration, end = endValue });
		}

		static void Tick()
		{
			foreach (var tween in tweens.ToArray())
			{
				if (tween.target == null)
				{
					tweens.Remove(tween);
					continue;
				}
				if (!tween.begun)
					tween.start = tween.position ? tween.target.position : tween.target.localScale;
				tween.begun = true;
				tween.elapsed += Time.deltaTime;
				float t = tween.duration > 0 ? Mathf.Clamp(tween.elapsed / tween.duration, 0, 1) : 1;
				Vector3 value;
				if (!tween.shake)
					value = tween.start + (tween.end - tween.start) * t;
				else if (t < 1)
					value = tween.start + new Vector3(Offset(), Offset(), tween.position ? 0 : Offset()) * (tween.strength * (1 - t));
				else
					value = tween.start;
				if (tween.position)
					tween.target.position = value;
				else
					tween.target.localScale = value;
				if (t >= 1)
					tweens.Remove(tween);
			}
		}

		static float Offset() { return UnityEngine.Random.Range(-1f, 1f); }
	}
}
