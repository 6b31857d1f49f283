/*
 * Drives a screen fade through Animator triggers and runs a one-shot callback when the fade is
 * reported done. FadeIn or FadeOut stores the callback and sets its trigger. OnFadeIn or OnFadeOut
 * is then called from outside, runs the stored callback once and clears it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;


public class FadeScreenController : MonoBehaviour
{
	public Animator fadeAnimator;

	private UnityAction onFadeIn;
	private UnityAction onFadeOut;

	public void FadeIn(UnityAction callback)
	{
		// Clearing both triggers stops a pending opposite trigger from firing after this one.
		ResetAllTriggers();
		onFadeIn = callback;
		fadeAnimator.SetTrigger("FadeIn");
	}

	public void FadeOut(UnityAction callback)
	{
		ResetAllTriggers();
		onFadeOut = callback;
		fadeAnimator.SetTrigger("FadeOut");
	}

	private void ResetAllTriggers()
	{
		fadeAnimator.ResetTrigger("FadeIn");
		fadeAnimator.ResetTrigger("FadeOut");
	}

	/// <summary>
	/// A second call before the next FadeOut finds the callback cleared and only logs an error.
	/// </summary>
	public void OnFadeOut()
	{
		if (onFadeOut != null)
		{
			onFadeOut();
			onFadeOut = null;
		}
		else
		{
			Debug.LogError("Action null");
		}
	}

	public void OnFadeIn()
	{
		if (onFadeIn != null)
		{
			onFadeIn();
			onFadeIn = null;
		}
		else
		{
			Debug.LogError("Action null");
		}
	}
}
