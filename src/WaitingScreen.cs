/*
 * Shows a waiting message and returns an Action that plays the Hide animation, while OnHided does
 * the actual destroy. With the close button enabled, that button appears after four real-time
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class WaitingScreen : MonoBehaviour
{
    public Animator animator;

    public Text label;
    public GameObject allowToDestroy;

    public Action Init(string text, bool enableDestroyBtn = false)
    {
        label.text = text;

        if (enableDestroyBtn)
        {
            // The coroutine is started by its name string, so renaming the method breaks this call
            // without a compile error.
            this.StartCoroutine("EnableDestroyBtnCorutine");
        }

        return DestroyWaitingPopup;
    }

    IEnumerator EnableDestroyBtnCorutine()
    {
        // A realtime wait keeps counting even when Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(4);

        allowToDestroy.SetActive(true);
    }

    public void OnButtonManualDestroy()
    {
        DestroyWaitingPopup();
    }

    public void DestroyWaitingPopup()
    {
        if (animator != null)
        {
            animator.Play("Hide", 0, 0);
        }
    }

    public void OnHided()
    {
        Destroy(gameObject);
    }
}
