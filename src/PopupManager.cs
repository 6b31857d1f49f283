/*
 * Creates popups, a waiting screen and tooltips by instantiating prefabs under parent transforms
 * that are found once by tag and then cached. A popup prefab is picked from the popups list by its
 * Type, receives the init data and this manager, and is counted in currentPopups; OnPopupHided
 * destroys it and lowers the count. The waiting screen hands back an Action that starts its hide
 * animation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class PopupManager : MSingleton<PopupManager>
{
    private Transform _containerPopups;
    public int currentPopups;

    public List<BasePopup> popups = new List<BasePopup>();
    public WaitingScreen waitingScreenPrefab;

    public Tooltip tooltopPrefab;
    private Transform _containerTooltips;

    public BasePopup CreatePopup<T>(PopupType type, T initData)
    {
        if (_containerPopups == null)
        { _containerPopups = GameObject.FindGameObjectWithTag("PopupContainer").transform; }

        // SingleOrDefault throws if two entries share one type; with no match it returns null and
        // nothing is created.
        BasePopup prefab = popups.SingleOrDefault(o => o.Type == type);

        if (prefab != null)
        {
            BasePopup instance = Instantiate(prefab, _containerPopups);
            // The popup gets this manager so it can report back through OnPopupHided.
            instance.Init(initData, this);
            currentPopups++;

            return instance;
        }

        return null;
    }

    // Opens the popup with the first entry of datas that is a T.
    public BasePopup CreatePopup<T>(PopupType type, PopupData[] datas)
    {
        return CreatePopup<T>(type, datas.OfType<T>().FirstOrDefault());
    }

    public void OnPopupHided(BasePopup popup)
    {
        Destroy(popup.gameObject);
        // The count stays correct only if each created popup reports here exactly once.
        currentPopups--;
    }

    public Action CreateWaitingPopup(string text, bool allowQuit)
    {
        if (_containerPopups == null)
        { _containerPopups = GameObject.FindGameObjectWithTag("PopupContainer").transform; }

        WaitingScreen popup = Instantiate(waitingScreenPrefab, _containerPopups);
        return popup.Init(text, allowQuit);
    }

    public void CreateTooltip(string text)
    {
        if (_containerTooltips == null)
        { _containerTooltips = GameObject.FindGameObjectWithTag("TooltipContainer").transform; }

        if (tooltopPrefab == null || _containerTooltips == null)
        { Debug.LogError("CreateTooltip: tooltopPrefab or _containerTooltips is null"); return; }

        Tooltip instance = Instantiate(tooltopPrefab, _containerTooltips);
        instance.Init(text);
    }
}
