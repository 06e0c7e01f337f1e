using System.Collections.Generic;

/// <summary>
/// Ease curves for WMTweenDef, and the open and close tweens that screens share.
/// </summary>
public class WMTweenUtils
{
	private const float _BOUNCE_IN_TIME = 0.4f;
	private const float _BOUNCE_OUT_TIME = 0.25f;

	/// <summary>
	/// Maps progress t in [0, 1] to eased progress; every curve gives 0 at 0 and 1 at 1.
	/// </summary>
	public static float ease(EASE pEase, float t)
	{
		switch (pEase)
		{
			case EASE.LINEAR:
				return t;
			case EASE.EASE_IN:
				return t * t;
			case EASE.EASE_OUT:
				return 1 - (1 - t) * (1 - t);
			case EASE.EASE_BOUNCE_OUT:
				return _bounceOut(t);
			default:
				// EASE: slow at both ends.
				return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		}
	}

	/// <summary>
	/// Pops pElement in by scaling it to 1 with a bounce. With pReset it starts from scale 0.
	/// </summary>
	public static WMTweenDef easeBounceIn(Element pElement, WMTweener pTween, bool pReset = true, float pDelay = 0)
	{
		if (pReset) { pElement.scale = 0; }
		return pTween.tween(pElement, _BOUNCE_IN_TIME, new Dictionary<string, float> { { "scale", 1 } }, true, EASE.EASE_BOUNCE_OUT, pDelay);
	}

	/// <summary>
	/// Shrinks pElement away to scale 0. With pReset it starts from scale 1.
	/// </summary>
	public static WMTweenDef easeBounceOut(Element pElement, WMTweener pTween, bool pReset = false, float pDelay = 0)
	{
		if (pReset) { pElement.scale = 1; }
		return pTween.tween(pElement, _BOUNCE_OUT_TIME, new Dictionary<string, float> { { "scale", 0 } }, true, EASE.EASE_IN, pDelay);
	}

	private static float _bounceOut(float t)
	{
		if (t < 1 / 2.75f) { return 7.5625f * t * t; }
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
