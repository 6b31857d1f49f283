/*
 * ScriptableObject asset created from the Game Data/Gameplay menu. It holds tunable prefab
 * references plus player movement, camera, enemy, collectable, score and balance values for
 * gameplay code.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Game Play Data", menuName = "Game Data/Gameplay", order = 1)]
public class GamePlayData : ScriptableObject {

	/// <summary>
	/// Header attributes only group fields in the Inspector and have no effect at runtime.
	/// </summary>
	[Header("Prefab references:")]
	public GameObject Gem_Big;
	public GameObject diamond_small;
	public GameObject FX_flowerProjectileOnDestroy;
	public GameObject[] FX_groundBlood;
	public GameObject FX_Slash;
	public GameObject FX_KeyCollected_UI;
	public GameObject FX_HitGround;

	[Header("Player Movement")]
	public float gravityPower = 95f;
	public float maxSpeed = 10;
	public float attackSpeed = 17;
	public float idleJumpSpeed = 4f;
	public float runJumpSpeed = 13;

	public float normalJumpPower = 32.5f;
	public float megaJumpPower = 36f;
	public float ultraJumpPower = 42;

	[Header("Camera Movement State")]
	public float camera_max_X_distance = 6f;
	public float camera_max_Speed = 6f;

	[Header("Player Pet")]
  public float petSpeed = 3f;

	[Header("Enemy Bug")]
	public float bugSpeed = 1f;

	[Header("Enemy Flower")]
	public float flowerInitDelay = 0.5f;
	public float flowerCooldown = 3f;
	public float flowerProjectileSpeed = 8f;

	[Header("Collectable")]
	public float gemLerpSpeed = 11;
	public float gemMinDestroyDistance = 1.1f;

	[Header("OTHER")]
	public float resultScreenCountingTime = 2.5f;
	public float loadingLevelExtraTime = 0.5f;

	public int initBackendRetryCount = 10;

	[Header("SCORE")]
	public int SCORE_DIAMOND = 20;
	public int SCORE_GEM = 80;
	public int SCORE_ENEMY = 100;
	public int SCORE_TIME_BONUS = 5;

	[Header("BALANCE")]
	public int TIME_BONUS = 121;
	public int GEM_CHANCE_FIRSTPLAY = 40;
	public int GEM_CHANCE_OTHERPLAY = 10;
}
