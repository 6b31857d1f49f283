/*
 * Runs after the intro animation. A first-time player must pick a language before moving on. The
 * scene then loads Prolog until the prologue has been finished, and Menu after that.
 */
using UnityEngine;
using UnityEngine.UI;

public class InitScene : MonoBehaviour
{
    public Animator introAnimation;

    public void OnIntroDone()
    {
        // The flag stays 0 until the language popup's callback sets it.
        if (PlayerPrefs.GetInt("languageSetupDone", 0) == 0)
        {
            MSingleton<PopupManager>.Instance.CreatePopup<SetLanguagePopupData>(PopupType.SetLanguage, new SetLanguagePopupData(OnLanguageChoosen));
        }
        else
        {
            LoadNextScene();
        }
    }

    private void OnLanguageChoosen()
    {
        PlayerPrefs.SetInt("languageSetupDone", 1);
        LoadNextScene();
    }

    private void LoadNextScene()
    {
        // PrologScene writes this flag as 1 when the prologue is finished or skipped.
        if (PlayerPrefs.GetInt("PrologDone", 0) == 1)
        {
            MSceneManager.LoadScene("Menu");
        }
        else
        {
            MSceneManager.LoadScene("Prolog");
        }
    }
}
