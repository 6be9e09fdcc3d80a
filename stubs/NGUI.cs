// Stand-in for NGUI: UISprite, and the tweens that move their value from `from` to `to` over `duration`.
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName { get; set; }
}

/// <summary>
/// Each Update moves the factor toward 1 (forward) or 0 (reverse) by deltaTime / duration, applies the value,
/// and disables the tween at the end. A tween waits disabled for a call; enabling it plays it on.
/// </summary>
public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	float factor;
	bool forward = true;

	protected UITweener() {
		enabled = false;
	}

	public void PlayForward() {
		forward = true;
		enabled = true;
	}

	public void PlayReverse() {
		forward = false;
		enabled = true;
	}

	public void ResetToBeginning() {
		factor = forward ? 0f : 1f;
		Apply(factor);
	}

	void Update() {
		float step = Time.deltaTime / duration;
		factor = forward ? System.Math.Min(factor + step, 1f) : System.Math.Max(factor - step, 0f);
		Apply(factor);
		if (factor == (forward ? 1f : 0f)) {
			enabled = false;
		}
	}

	protected abstract void Apply(float factor);
}

public class TweenAlpha : UITweener {
	public float from;
	public float to;

	public float value { get; private set; }

	protected override void Apply(float factor) {
		value = from + (to - from) * factor;
	}
}

public class TweenColor : UITweener {
	public Color from;
	public Color to;

	public Color value { get; private set; }

	protected override void Apply(float factor) {
		value = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor, from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float factor) {
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float factor) {
		transform.localEulerAngles = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float factor) {
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
