using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows a widget by activating it and fading its alpha to 1, and hides it by fading to the hidden
/// alpha and deactivating it. A zero duration and delay act at once.
/// </summary>
public class FadeAnimatedEnable
{
	private UIWidget mWidget;
	private float mHiddenAlpha;

	public FadeAnimatedEnable(UIWidget aWidget, float aHiddenAlpha)
	{
		mWidget = aWidget;
		mHiddenAlpha = aHiddenAlpha;
	}

	public void Show(float aDuration, float aDelay, Action aOnDone)
	{
		mWidget.gameObject.SetActive(true);
		mWidget.StartCoroutine(Fade(1f, true, aDuration, aDelay, aOnDone));
	}

	public void Hide(float aDuration, float aDelay, Action aOnDone)
	{
		mWidget.StartCoroutine(Fade(mHiddenAlpha, false, aDuration, aDelay, aOnDone));
	}

	private IEnumerator Fade(float aAlpha, bool aActive, float aDuration, float aDelay, Action aOnDone)
	{
		if (aDelay > 0f)
		{
			yield return new WaitForSeconds(aDelay);
		}
		float startAlpha = mWidget.alpha;
		for (float elapsed = 0f; elapsed < aDuration; elapsed += Time.deltaTime)
		{
			mWidget.alpha = Mathf.Lerp(startAlpha, aAlpha, elapsed / aDuration);
			yield return null;
		}
		mWidget.alpha = aAlpha;
		mWidget.gameObject.SetActive(aActive);
		if (aOnDone != null)
		{
			aOnDone();
		}
	}
}
