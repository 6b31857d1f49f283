/*
 * Base for popups driven by a PopupManager. Init stores the manager and starts the child groups'
 * Show animations one after another. HidePopup keeps a completion callback and plays this object's
 * own Hide animation. OnHided runs that callback and then hands the popup back to the manager, so
 * Init must run before OnHided.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class BasePopup : MonoBehaviour
{
    private Action _finalAction;
    protected bool isShowed;
    public PopupType Type;
    private Animator _animator;
    public List<Animator> groupsToAnimate = new List<Animator>();

    private PopupManager _popupManager;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public virtual void Init<T>(T initData, PopupManager popupManager)
    {
        _popupManager = popupManager;
        StartCoroutine("AnimateCanvases");
    }

    public virtual void HidePopup(Action finaly = null)
    {
        _finalAction = finaly;
        isShowed = false;
        _animator.Play("Hide");
    }

    public virtual void OnShowed()
    {
        isShowed = true;
    }

    IEnumerator AnimateCanvases()
    {
        foreach (var groupAnimator in groupsToAnimate)
        {
            if (groupAnimator.isInitialized)
            {
                groupAnimator.Play("Show", 0, 0f);
            }
            // The 0.1 s real-time gap follows every entry, including one that was skipped.
            yield return new WaitForSecondsRealtime(0.1f);
        }
    }

    public void OnHided()
    {
        if (_finalAction != null)
        {
            _finalAction();
        }
        _popupManager.OnPopupHided(this);
    }
}
