/*
 * Plays the prologue as a slideshow of sprites with localized labels. Start shows the first slide
 * and fades the screen out. Each press of Next fades the current slide out and the next one in. A
 * press during a fade jumps straight to the finished slide instead. After the last slide, or on
 * Skip, the prologue is marked done and the Menu scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PrologScene : MonoBehaviour
{
	public FadeScreenController fade;
	public Text mainLabel;
	public Image mainImage;
	public Text counter;
	public CanvasGroup canv_Image;
	public CanvasGroup canv_Text;
	private bool isAnimating;
	
	public List<Sprite> sprites = new List<Sprite>();
	public List<string> labels = new List<string>();
	
	/// <summary>
	/// Starts at -1 so the first OnButtonNext from Start advances to slide 0.
	/// </summary>
	public int index = -1;
	
	private void Start()
	{
		OnButtonNext();
		fade.FadeOut(() => { });
	}

	public void OnButtonNext()
	{
		// For example, with 5 sprites and index 4, the check is 4 + 1 == 5, so the prologue ends.
		if (index + 1 == sprites.Count)
		{
			OnPrologDone();
			return;
		}
		
		// The first tap during a fade finishes it at once; the next tap advances.
		if (isAnimating)
		{
			Debug.Log("Cancel");
			OnTextAnimationDone();
		}
		else
		{
			index++;
			// Stops any running fade before starting a new one, so two Animate coroutines never
			// drive the alphas together.
			StopAllCoroutines();
			StartCoroutine("Animate");
		}
	}

	private IEnumerator Animate()
	{
		isAnimating = true;
		var animationTime = 0.45f;
		var elapsedTime = 0f;
		float startAlpha = canv_Image.alpha;
		
		while (elapsedTime < animationTime)
		{
			var alpha = Mathf.Lerp(startAlpha, 0f, elapsedTime / animationTime);
			canv_Image.alpha = alpha;
			canv_Text.alpha = alpha;
			// Unscaled time keeps the fade running even when Time.timeScale is 0.
			elapsedTime += Time.unscaledDeltaTime;
			yield return null;
		}

		canv_Image.alpha = 0f;
		canv_Text.alpha = 0f;
		
		// The content is swapped only while both groups are fully transparent.
		counter.text = $"{index + 1}/{sprites.Count}";
		mainImage.sprite = sprites[index];
		mainLabel.text = Language.Get(labels[index]);
		
		yield return new WaitForSecondsRealtime(0.2f);
		
		elapsedTime = 0f;
		while (elapsedTime < animationTime)
		{
			var alpha = Mathf.Lerp(0f, 1f, elapsedTime / animationTime);
			canv_Image.alpha = alpha;
			canv_Text.alpha = alpha;
			elapsedTime += Time.unscaledDeltaTime;
			yield return null;
		}

		canv_Image.alpha = 1f;
		canv_Text.alpha = 1f;
		OnTextAnimationDone();
	}

	/// <summary>
	/// Also used to cut a fade short. It stops coroutines, including Animate itself, and writes the
	/// final content and alphas.
	/// </summary>
	public void OnTextAnimationDone()
	{
		counter.text = $"{index + 1}/{sprites.Count}";
		isAnimating = false;
		StopAllCoroutines();
		mainLabel.text = Language.Get(labels[index]);
		mainImage.sprite = sprites[index];
		canv_Image.alpha = 1f;
		canv_Text.alpha = 1f;
	}

	public void OnButtonSkip()
	{
		OnPrologDone();
	}

	public void OnPrologDone()
	{
		// InitScene reads this flag to send later launches to Menu.
		PlayerPrefs.SetInt("PrologDone", 1);
		fade.FadeIn(() => { MSceneManager.LoadScene("Menu"); });
	}
}
