using System;
using UnityEngine;

public class GlobalEvents : MonoBehaviour
{
    public static Action<GameState> OnGameStateChanged;
    public static Action<E_TutorialStep> OnTutorialStep;
    public static Action OnEnemyKilled;

    public static void Initialize()
    {
        OnGameStateChanged += o => { };
        OnTutorialStep += o => { };
        OnEnemyKilled += () => { };
    }

    public static void Destroy()
    {
        OnGameStateChanged -= o => { };
        OnTutorialStep -= o => { };
        OnEnemyKilled -= () => { };
    }
}
