/*
 * Full-version purchase popup for the item_unlock product. Init subscribes to IapManager's
 * purchase events and shows either the localized price with the buy button or a
 * billing-unavailable notice. The events open a waiting popup when a purchase starts and close it
 * on success or failure; success also shows a tooltip and hides this popup. OnDestroy removes all
 * three handlers from the singleton.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Unlimited_Popup : BasePopup
{
    public Text priceLabel;
    public GameObject buyButton, billingNotAvailable;

    private bool isHiding;

    /// <summary>
    /// Dismiss action of the current waiting popup; it is null when none is open.
    /// </summary>
    private System.Action _waitingScreen;

    public override void Init<T>(T initData, PopupManager popupManager)
    {
        MSingleton<IapManager>.Instance.onPurchaseStarted += OnPurchaseStarted;
        MSingleton<IapManager>.Instance.onPurchased += OnPurchased;
        MSingleton<IapManager>.Instance.onPurchaseFailed += OnPurchaseFailed;

        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupShow);
        base.Init(initData, popupManager);

        var produce = MSingleton<IapManager>.Instance.GetProduct("item_unlock");
        if (produce == null || produce.availableToPurchase == false)
        {
            buyButton.SetActive(false);
            billingNotAvailable.SetActive(true);
        }
        else
        {
            buyButton.SetActive(true);

            priceLabel.text = produce.metadata.localizedPriceString;
            billingNotAvailable.SetActive(false);
        }
    }

    void OnPurchaseStarted(string item)
    {
        // A waiting popup left from an earlier start is dismissed before a new one opens.
        if (_waitingScreen != null)
        {
            _waitingScreen();
            _waitingScreen = null;
        }

        _waitingScreen = MSingleton<PopupManager>.Instance.CreateWaitingPopup(Language.Get("_LOADING"), false);
    }

    void OnPurchased(string item)
    {
        // The tooltip appears only for item_unlock, but the popup closes after any purchased item.
        if (item == "item_unlock")
        {
            MSingleton<PopupManager>.Instance.CreateTooltip(Language.Get("_UNLIMITED_VERSION"));
        }

        if (_waitingScreen != null)
        {
            _waitingScreen();
            _waitingScreen = null;
        }

        // Setting isHiding first stops a later Escape press from hiding the popup a second time.
        isHiding = true;
        OnButtonClose();
    }

    void OnPurchaseFailed(string item)
    {
        // After a failure the popup stays open, so the player can press buy again.
        MSingleton<PopupManager>.Instance.CreateTooltip("Try again later");
        if (_waitingScreen != null)
        {
            _waitingScreen();
            _waitingScreen = null;
        }
    }

    private void Update()
    {
        if (!isHiding && Input.GetKeyDown(KeyCode.Escape))
        {
            isHiding = true;
            OnButtonClose();
        }
    }

    public override void HidePopup(System.Action finaly)
    {
        MSingleton<SoundManager>.Instance.PlaySingleSfx(Sfx_Single.PopupHide);
        isHiding = true;
        base.HidePopup(finaly);
    }

    public void OnButtonBuy()
    {
        MSingleton<IapManager>.Instance.BuyProductByID("item_unlock");
    }

    public void OnButtonClose()
    {
        HidePopup(null);
    }

    private void OnDestroy()
    {
        MSingleton<IapManager>.Instance.onPurchaseStarted -= OnPurchaseStarted;
        MSingleton<IapManager>.Instance.onPurchased -= OnPurchased;
        MSingleton<IapManager>.Instance.onPurchaseFailed -= OnPurchaseFailed;
    }
}

public class Unlimited_Popup_Data : PopupData
{
}
