/*
 * Base class for pool entries: Init starts one use, PutBack ends it, and isReady marks an entry
 * that is free.
 */
using UnityEngine;

public abstract class PullerBase : MonoBehaviour 
{
    [HideInInspector]
	public Vector3  pulledPosition;

	
	public abstract void Init();
	
	public abstract void PutBack();
	
	public bool isReady=true;
}
