// Stand-in for NGUI (not NGUI's code): labels and sprites that keep their text, fill and colour;
// tweens that play on unscaled time while enabled; UICamera, which delivers clicks; RealTime.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public float fillAmount = 1f;
	public Color color = Color.white;
}

/// <summary>Plays while enabled, on unscaled time, easing out, and disables itself at the end.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	float elapsed;

	void Update()
	{
		elapsed += RealTime.deltaTime;
		if (elapsed < delay)
			return;
		float t = duration > 0 ? Mathf.Clamp((elapsed - delay) / duration, 0, 1) : 1;
		Sample(t + t * t - t * t * t);
		if (t >= 1)
			enabled = false;
	}

	public void ResetToBeginning()
	{
		elapsed = 0;
		Sample(0);
	}

	public void PlayForward() { enabled = true; }

	protected abstract void Sample(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f, value = 1f;

	protected override void Sample(float factor) { value = Mathf.Lerp(from, to, factor); }
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white, value = Color.white;

	protected override void Sample(float factor) { value = Color.Lerp(from, to, factor); }
}

/// <summary>Moves localPosition.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void Sample(float factor) { transform.localPosition = from + (to - from) * factor; }
}

/// <summary>On the UI camera. NGUI's hit test only finds an active object with an enabled collider,
/// so only such an object gets the click.</summary>
public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;

	void Awake() { currentCamera = GetComponent<Camera>(); }

	/// <summary>The host's click on an object; false when it cannot be hit.</summary>
	public static bool Click(GameObject target)
	{
		var collider = target == null ? null : target.GetComponent<Collider2D>();
		if (collider == null || !collider.enabled || !target.activeInHierarchy)
			return false;
		Host.SendAll(target, "OnClick");
		return true;
	}
}

public static class RealTime
{
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
