/*
 * Shows the end-of-level result: Init turns the share of collected diamonds into zero to three
 * stars, saves them through ProgressionManager at once, and then starts the label and bar
 * animations. AnimateBar calls CheckStar every frame, and CheckStar lights one star each time the
 * fill passes the next threshold in starRanges, with currentStar tracking progress. Fireworks
 * repeat for as long as the popup lives. Escape or the continue button hides the popup and then
 * passes the onDone callback from Result_Popup_Data to the base hide.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Result_Popup : BasePopup
{
    private System.Action _onDone;

    public Text levelIdLabel;
    public Text diamondLabel;
    public Image bar;
    public Animator[] starAnimators;
    /// <summary>
    /// Index of the next star to light; it rises from 0 to 3 as CheckStar passes each threshold,
    /// and at 3 no more stars are checked.
    /// </summary>
    private int currentStar = 0;
    public ParticleSystem[] fireworksFx;
    public ParticleSystem[] starFxFx;

    /// <summary>
    /// Fill thresholds for stars one to three; they match the star rules in Init, so the bar lights
    /// as many stars as were saved.
    /// </summary>
    private readonly float[] starRanges = { 0.5f, 0.75f, 1f };

    private bool isHiding;

    public override void Init<T>(T initData, PopupManager popupManager)
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupShow);
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.LevelDone);

        base.Init(initData, popupManager);

        var data = initData as Result_Popup_Data;
        _onDone = data.onDone;

        var total = MSingleton<ProgressionManager>.Instance.CurrentScenario.totalDiamonds;
        var diamond = MSingleton<SesionStats>.Instance.Diamonds;
        // Example: 6 of 8 diamonds gives 0.75 and two stars, while 3 of 8 gives 0.375 and none.
        var percent = (float)diamond / total;
        var stars = 0;

        // Three stars need every diamond, since percent is exactly 1 only when diamond equals
        // total.
        if (percent == 1) { stars = 3; }
        else if (percent >= 0.75f) { stars = 2; }
        else if (percent >= 0.5f) { stars = 1; }

        MSingleton<ProgressionManager>.Instance.SaveLevelResult(MSingleton<ProgressionManager>.Instance.CurrentScenario.levelID, stars);

        // With no diamonds the label is set at once and no bar animation, counting sound or star
        // runs.
        if (diamond == 0)
        {
            diamondLabel.text = diamond + "/" + total;
        }
        else
        {
            StartCoroutine("AnimateBar", percent);
            StartCoroutine("AnimateLabel", diamond);
        }

        StartCoroutine("FireworksLoop");
    }

    private void Update()
    {
        if (!isHiding && Input.GetKeyDown(KeyCode.Escape))
        {
            isHiding = true;
            OnButtonContinue();
        }
    }

    IEnumerator AnimateLabel(int target)
    {
        float elapsedTime = 0;
        var format = "{0}/" + MSingleton<ProgressionManager>.Instance.CurrentScenario.totalDiamonds;
        while (elapsedTime < 1.5f)
        {
            // The int cast truncates, so the shown count trails the lerp; the line after the loop
            // writes the exact target.
            var value = (int)Mathf.Lerp(0, target, elapsedTime / 1.5f);
            diamondLabel.text = string.Format(format, value);
            elapsedTime += Time.unscaledDeltaTime;
            yield return null;
        }

        diamondLabel.text = string.Format(format, target);
    }

    IEnumerator AnimateBar(float target)
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.CountingLoop);
        float elapsedTime = 0;
        float value = 0;
        while (elapsedTime < 1.5f)
        {
            value = Mathf.Lerp(0, target, elapsedTime / 1.5f);
            bar.fillAmount = value;
            CheckStar(value);
            elapsedTime += Time.unscaledDeltaTime;
            yield return null;
        }

        // The last frame's lerp stops short of the target, so the fill is set exactly and stars
        // are checked once more; a full bar then lights the third star.
        value = target;
        bar.fillAmount = value;
        CheckStar(value);
        // OnButtonContinue pauses this sound too, which covers a popup closed mid-count.
        MSingleton<SoundManager>.Instance.PauseSingleFx(Sfx_Single.CountingLoop);
    }

    IEnumerator FireworksLoop()
    {
        // Integer Random.Range excludes the upper bound, so the wait is 0, 1 or 2 real seconds,
        // which keeps running even when time scale is zero.
        yield return new WaitForSecondsRealtime(Random.Range(0, 3));
        fireworksFx[Random.Range(0, fireworksFx.Length)].Emit(30);
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Firework);
        // The coroutine restarts itself, so bursts go on until the object is disabled or
        // destroyed.
        StartCoroutine("FireworksLoop");
    }

    void CheckStar(float fill)
    {
        // Each call lights at most one star; because the bar calls it every frame, stars light in
        // order.
        if (currentStar < 3 && fill >= starRanges[currentStar])
        {
            starFxFx[currentStar].Play();

            MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.Collect_01);

            starAnimators[currentStar].Play("Collected", 0, 0);
            currentStar++;
        }
    }

    public void OnButtonContinue()
    {
        MSingleton<SoundManager>.Instance.PauseSingleFx(Sfx_Single.CountingLoop);

        HidePopup(_onDone);
    }

    public override void HidePopup(System.Action finaly)
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupHide);
        isHiding = true;
        base.HidePopup(finaly);
    }
}

public class Result_Popup_Data
{
    public System.Action onDone;

    public Result_Popup_Data(System.Action onDone)
    {
        this.onDone = onDone;
    }
}
