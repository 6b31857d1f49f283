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
		PullerBase pull = null;
		
		// A new FxType needs both a SimplePull field and a case here; a value without a case
		// leaves pull null, so GetObject returns null.
		switch(type)
		{
		case FxType.diamondSmall_collect:
			pull = pullDiamondFx.GetObject();
			break;
		case FxType.portal_GetIn:
			pull = pullPortalGetIn.GetObject();
			break;
		case FxType.hitGroundBats:
			pull = pullHitGroundBats.GetObject();
			break;
		case FxType.jumpLongFx:
			pull = pullJumpLong.GetObject();
			break;
		case FxType.jumpStartFx:
			pull = pullJumpStart.GetObject();
			break;
		case FxType.jumpFx:
			pull = pullJumpFx.GetObject();
			break;
        case FxType.bloodSplashFx:
            pull = pullBloodSplashFx.GetObject();
            break;
        case FxType.bloodFountainFx:
            pull = pullBloodFountainFx.GetObject();
            break;
        case FxType.hitCellingFx:
            pull = pullHitCellingFx.GetObject();
            break;

        case FxType.keyCollectedFx:
            pull = pullKeyCollected.GetObject();
            break;
	    case FxType.destroyPlatform:
	        pull = pullDestroyPlatform.GetObject();
	        break;
        case FxType.gemGreenBig:
            pull = pullGemGreen.GetObject();
            break;
        }
		
		if(pull != null)
		{
			// Position and rotation are set before Init, so the effect starts at the requested
			// spot.
			pull.transform.position = position;
			pull.transform.rotation = rotation;
			pull.Init();
			return pull.gameObject;

		}
		// Callers must handle null, which comes back whenever the pool's next slot is busy.
		return null;

	}


}
