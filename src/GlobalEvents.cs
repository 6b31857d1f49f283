/*
 * Static event hub for game state changes, tutorial steps and enemy kills. Initialize adds a no-op
 * handler to each delegate, so invoking one with no other subscribers does not hit a null
 * delegate. Destroy removes those handlers again, and GameData calls both.
 */
using System;
using UnityEngine;

public class GlobalEvents : MonoBehaviour
{
    public static Action<GameState> OnGameStateChanged;
    public static Action<E_TutorialStep> OnTutorialStep;
    public static Action OnEnemyKilled;

    public static void Initialize()
    {
        OnGameStateChanged += Ignore;
        OnTutorialStep += Ignore;
        OnEnemyKilled += Ignore;
    }

    public static void Destroy()
    {
        OnGameStateChanged -= Ignore;
        OnTutorialStep -= Ignore;
        OnEnemyKilled -= Ignore;
    }

    /// <summary>
    /// A generic no-op that fits the one-argument delegates; the parameterless overload serves
    /// OnEnemyKilled.
    /// </summary>
    static void Ignore<T>(T o) { }

    static void Ignore() { }
}
