/*
 * Singleton that sets the encrypted prefs keys, loads the pro flag and sets up shared systems at
 * startup. The first instance runs Awake, then Initialize, which keeps the object across scene
 * loads and initializes global events, progression and the life timer. Start subscribes to
 * purchases, so buying the unlock item calls UnlockProVersion. UnlockProVersion saves the flag and
 * notifies onProStatusChanged.
 */
using System;
using PribeNex;
using UnityEngine;

public class GameData : MSingleton<GameData>
{

	private const string PRO_KEY = "PRO";

	/// <summary>
	/// Holds 1 once the pro version is unlocked and 0 otherwise; it is static so it can be read
	/// without the instance.
	/// </summary>
	public static int IS_PRO = 0;
	public Action onProStatusChanged;
	public const string PRIVACY_POLICY_URL = "https://studio.example/privacy-policy/";
	public const string APPSTORE_URL = "https://itunes.apple.com/us/app/game/id0000000000?ls=1&mt=8";
	public const string PLAYSTORE_URL = "https://play.google.com/store/apps/details?id=com.example.game";

	public GamePlayData config;
	public ScenarioData scenarios;
	public ProgressionManager progressionManager;
	public MTimer mTimer;


	public override void Awake()
	{
		// A second copy returns early and skips the keys, base Awake and Initialize.
		if (Instance != null)
		{
			Debug.LogError("Persistent Data Exists");
			return;
		}
		// The keys are set before the first GetInt, so the pro flag is read using them.
		EncryptedPlayerPrefs.keys = new string[]{
			"KEY_PLACEHOLDER_1",
			"KEY_PLACEHOLDER_2",
			"KEY_PLACEHOLDER_3",
			"KEY_PLACEHOLDER_4",
			"KEY_PLACEHOLDER_5"
		};

		// Defaults to 0 when no flag has been saved.
		IS_PRO = EncryptedPlayerPrefs.GetInt(PRO_KEY, 0);
		base.Awake();
		Initialize();
	}

	private void Start()
	{
		IapManager.Instance.onPurchased += OnIapPurchased;
	}

	private void Initialize()
	{
		DontDestroyOnLoad(gameObject);
		GlobalEvents.Initialize();
		
		progressionManager.Initialize();
		mTimer.Initialize();
	}

	private void OnIapPurchased(string item)
	{
		if (item == "item_unlock")
		{
			UnlockProVersion();
		}
	}

	public void UnlockProVersion()
	{
		EncryptedPlayerPrefs.SetInt(PRO_KEY, 1);
		// Both the saved value and the static copy are updated before listeners run, so handlers
		// already see IS_PRO == 1.
		IS_PRO = 1;
		if (onProStatusChanged != null)
		{
			onProStatusChanged();
		}
	}

	void OnDestroy()
	{
		GlobalEvents.Destroy();
		IapManager.Instance.onPurchased -= OnIapPurchased;
	}
}
