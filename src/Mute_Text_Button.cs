/*
 * Text counterpart of the sprite mute button: the label shows off while muted and on otherwise,
 * refreshed on every enable and after each click, which toggles sound through SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class Mute_Text_Button : MonoBehaviour
{
    public Text label;
    public string on;
    public string off;
    public bool isLocalized;

    private void Awake()
    {
        var button = GetComponent<Button>();
        if (button == null)
        {
            Debug.LogError("Mute button - there is no Button");
        }
        else
        {
            button.onClick.AddListener(OnClick);
        }
    }

    private void OnEnable()
    {
        InitButton();
    }

    private void InitButton()
    {
        // With isLocalized set, on and off are keys whose Language.Get results are shown;
        // otherwise they are shown as written.
        if (isLocalized)
        {
            label.text = SoundManager.isMutted ? Language.Get(off) : Language.Get(on);
        }
        else
        {
            label.text = SoundManager.isMutted ? off : on;
        }
    }

    public void OnClick()
    {
        var mutted = SoundManager.OnOffSounds();
        if (isLocalized)
        {
            label.text = mutted ? Language.Get(off) : Language.Get(on);
        }
        else
        {
            label.text = mutted ? off : on;
        }
    }
}
