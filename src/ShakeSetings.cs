/*
 * Serializable pair of shake decay and base intensity, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public struct ShakeSetings{
	public float shake_decay;
	public float baseShake_intensity;
}
