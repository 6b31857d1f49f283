/*
 * Serializable camera target: Y and Z values plus the time for the lerp.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraLerpData
{
    public float yValue;

    public float zValue;

    public float lerpTime;
}
