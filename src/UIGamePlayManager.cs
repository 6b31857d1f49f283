using System.Linq;
using MUI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton controller for the gameplay UI. Awake registers the instance, fades the screen out and
/// shows the default panel. It then caches the in-game HUD panel. FadeIn and FadeOut forward to the
/// shared fade controller.
/// </summary>
public class UIGamePlayManager : MController<UIGamePlayManagerType>
{
    public FadeScreenController fade;
    
    public static UIGamePlayManager Instance;
    [HideInInspector]
    public UIPanelGamePlay gameplayPanel;
    public override void Awake()
    {
        // The static Instance is set before base.Awake runs panel setup.
        InitializeSingleton();
        
        base.Awake();
        fade.FadeOut(null);
        ShowDefaultPanel();
        
        // SingleOrDefault returns null if no InGame panel exists and throws if more than one does;
        // the cast also gives null if the panel is not a UIPanelGamePlay.
        gameplayPanel = panels.SingleOrDefault(o => o.Type == UIGamePlayManagerType.InGame) as UIPanelGamePlay;
    }

    private void InitializeSingleton()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Debug.LogError("Instance of UIGamePlayManager already exist");
            // Destroy(this) removes only this component; its GameObject and other components
            // remain.
            Destroy(this);
        }
    }

    public void FadeIn(UnityEngine.Events.UnityAction onDone)
    {
        fade.FadeIn(onDone);
    }

    public void FadeOut(UnityEngine.Events.UnityAction onDone)
    {
        fade.FadeOut(onDone);
    }

    public override void SwitchPanel(UIGamePlayManagerType panelToOpen)
    {
        base.SwitchPanel(panelToOpen);
    }
}
