// Replacement for the DOTween tweening library (DG.Tweening), which no registry serves: only the calls
// the scripts make. It tweens for real, from a hidden object kept across scene loads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening {
	public enum Ease { OutQuad, OutCubic }

	// Runs from the value at its start to the end value over its duration, by Time.deltaTime.
	public class Tweener {
		internal Transform target;
		internal Action<float> set;
		internal float from, to, duration, elapsed;
		internal Ease ease = Ease.OutQuad;

		public Tweener SetEase (Ease ease) {
			this.ease = ease;
			return this;
		}

		internal bool Advance () {
			elapsed += Time.deltaTime;
			float k = Math.Min (1f, elapsed / duration);
			float eased = 1f - (float)Math.Pow (1f - k, ease == Ease.OutCubic ? 3 : 2);
			set (k < 1f ? from + (to - from) * eased : to);
			return k < 1f;
		}
	}

	public static class TransformTweens {
		public static Tweener DOMoveY (this Transform transform, float endValue, float duration, bool snapping) {
			return TweenRunner.Add (new Tweener { target = transform, from = transform.position.y, to = endValue, duration = duration,
				set = y => transform.position = new Vector3 (transform.position.x, y, transform.position.z) });
		}

		public static Tweener DOScale (this Transform transform, float endValue, float duration) {
			return TweenRunner.Add (new Tweener { target = transform, from = transform.localScale.x, to = endValue, duration = duration,
				set = s => transform.localScale = new Vector3 (s, s, s) });
		}
	}

	class TweenRunner : MonoBehaviour {
		static TweenRunner runner;
		static readonly List<Tweener> tweens = new ();

		internal static Tweener Add (Tweener tween) {
			if (runner == null) {
				var go = new GameObject ("[Tweens]");
				DontDestroyOnLoad (go);
				runner = go.AddComponent<TweenRunner> ();
			}
			tweens.Add (tween);
			return tween;
		}

		void Update () {
			foreach (var tween in tweens.ToList ()) {
				if (tween.target == null || !tween.Advance ()) tweens.Remove (tween);
			}
		}
	}
}
