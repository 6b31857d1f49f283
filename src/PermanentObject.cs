/*
 * Marks its object in Awake so it survives scene loads.
 */
using UnityEngine;

public class PermanentObject : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
