/*
 * Shows the global mute state as one of two sprites on an Image. The sprite is read from
 * SoundManager.isMutted each time the object is enabled, and a click on the sibling Button toggles
 * sound and shows the result.
 */
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class Mute_Sprite_Button : MonoBehaviour
{
    public Image image;
    public Sprite on;
    public Sprite off;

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
        image.sprite = SoundManager.isMutted ? off : on;
    }

    public void OnClick()
    {
        var mutted = SoundManager.OnOffSounds();
        image.sprite = mutted ? off : on;
    }
}
