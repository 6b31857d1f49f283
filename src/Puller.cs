/*
 * Maps each FxType to one SimplePull and hands out pooled effect objects placed at a given
 * position and rotation. GetObject takes the next object from the matching pool, moves and turns
 * it, and calls its Init to start the effect before returning its GameObject. It returns null when
 * that pool's next slot is still in use.
 */
using UnityEngine;

public class Puller : MSingleton<Puller>
{
	public SimplePull pullDiamondFx;
	public SimplePull pullPortalGetIn;
	public SimplePull pullHitGroundBats;
	public SimplePull pullJumpLong;
	public SimplePull pullJumpStart;
	public SimplePull pullJumpFx;
    public SimplePull pullBloodSplashFx;
    public SimplePull pullBloodFountainFx;
    public SimplePull pullHitCellingFx;
    public SimplePull pullKeyCollected;
    public SimplePull pullDestroyPlatform;
    public SimplePull pullGemGreen;


    public override void Awake()
	{
		base.Awake();
	}

	public GameObject GetObject(FxType type,Vector3 position,Quaternion rotation)
	{
		PullerBase pooledObject = null;
		
		// A new FxType needs both a SimplePull field and a case here; a value without a case
		// leaves pooledObject null, so GetObject returns null.
		switch(type)
		{
		case FxType.diamondSmall_collect:
			pooledObject = pullDiamondFx.GetObject();
			break;
		case FxType.portal_GetIn:
			pooledObject = pullPortalGetIn.GetObject();
			break;
		case FxType.hitGroundBats:
			pooledObject = pullHitGroundBats.GetObject();
			break;
		case FxType.jumpLongFx:
			pooledObject = pullJumpLong.GetObject();
			break;
		case FxType.jumpStartFx:
			pooledObject = pullJumpStart.GetObject();
			break;
		case FxType.jumpFx:
			pooledObject = pullJumpFx.GetObject();
			break;
        case FxType.bloodSplashFx:
            pooledObject = pullBloodSplashFx.GetObject();
            break;
        case FxType.bloodFountainFx:
            pooledObject = pullBloodFountainFx.GetObject();
            break;
        case FxType.hitCellingFx:
            pooledObject = pullHitCellingFx.GetObject();
            break;

        case FxType.keyCollectedFx:
            pooledObject = pullKeyCollected.GetObject();
            break;
	    case FxType.destroyPlatform:
	        pooledObject = pullDestroyPlatform.GetObject();
	        break;
        case FxType.gemGreenBig:
            pooledObject = pullGemGreen.GetObject();
            break;
        }
		
		if(pooledObject != null)
		{
			// Position and rotation are set before Init, so the effect starts at the requested
			// spot.
			pooledObject.transform.position = position;
			pooledObject.transform.rotation = rotation;
			pooledObject.Init();
			return pooledObject.gameObject;

		}
		// Callers must handle null, which comes back whenever the pool's next slot is busy.
		return null;

	}


}
