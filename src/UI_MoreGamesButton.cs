/*
 * Set up through Init with a banner sprite, a link and a game name. A click logs the name through
 * CoreAnalytics and then opens the link.
 */
using PribeNex;
using UnityEngine;
using UnityEngine.UI;

public class UI_MoreGamesButton : MonoBehaviour
{
    public Image banner;
    private string _url;
    string productName;

    // Use this for initialization
    public void Init(Sprite bannerImage, string url, string gameName)
    {
        Button btn = GetComponent<Button>();

        if (btn == null)
        {
            Debug.LogError("Mute button - there is no Button");
        }
        else
        {
            // Each call to Init adds another listener, so the handler runs once per call made.
            btn.onClick.AddListener(OnButtoOpen);
        }

        _url = url;
        banner.sprite = bannerImage;
        productName = gameName;
    }

    public void OnButtoOpen()
    {
        CoreAnalytics.CrossPlatformClick(productName);
        Application.OpenURL(_url);
    }
}
