/*
 * The prefabs, built once the way the editor stores them: PresistandData with the managers, every
 * popup, and the level's effects, items and icons. Art is a blank placeholder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PribeNex;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Prefabs
{
    /// <summary>
    /// These stay null until Create runs.
    /// </summary>
    public static GameObject persistent, levelIcon, projectile, collectedIcon, trail;
    public static GamePlayData config;
    /// <summary>
    /// After Create, both dictionaries hold an entry for every FxType value.
    /// </summary>
    public static readonly Dictionary<FxType, GameObject> effects = new Dictionary<FxType, GameObject>(), lowEffects = new Dictionary<FxType, GameObject>();

    public static void Create()
    {
        config = ScriptableObject.CreateInstance<GamePlayData>();
        config.Gem_Big = Go("Gem_Big");
        // Built with Item, exactly like the diamonds placed in a course.
        config.diamond_small = Item("diamond_small", CollectableItemType.blue_diamond, FxType.diamondSmall_collect);
        config.FX_flowerProjectileOnDestroy = Go("FX_flowerProjectileOnDestroy");
        config.FX_groundBlood = new[] { Go("FX_groundBlood_A"), Go("FX_groundBlood_B") };
        config.FX_Slash = Go("FX_Slash");
        config.FX_KeyCollected_UI = Go("FX_KeyCollected_UI");
        config.FX_HitGround = Go("FX_HitGround");
        // Every FxType gets a high and a low effect, for example "jumpFx" and "jumpFx_Low".
        // Calling Create again overwrites the entries.
        foreach (FxType type in Enum.GetValues(typeof(FxType)))
        {
            effects[type] = Effect(type.ToString());
            lowEffects[type] = Effect(type + "_Low");
        }
        projectile = Go("EnemyFlowerProjectile", layer: Layers.Projectile);
        projectile.Add<EnemyFlowerProjectile>();
        Box(projectile, 0.4f, 0.4f, true);
        trail = Go("TrailA");
        trail.Add<TrailRenderer>();
        collectedIcon = Go("CollectedIconFx");
        collectedIcon.Add<CollectedIconFx>(c => { c.icon = Go("Icon", collectedIcon).Add<Image>(); c.particles = new[] { Particles(collectedIcon, "FxA"), Particles(collectedIcon, "FxB") }; });
        // The clip player is added after CollectedIconFx and starts in "Show" on unscaled time.
        Anim(collectedIcon, "Show 0.3 PlayParticleFx LerpAndDestroy", true, "Show");
        LevelIcon();

        // PresistandData is built after config, the effects and the icons, because GameData takes
        // config.
        persistent = Go("PresistandData");
        persistent.Add<DeviceData>();
        var data = persistent.Add<GameData>(g => { g.config = config; g.scenarios = Resources.Load<ScenarioData>("Scenario Data"); });
        data.progressionManager = persistent.Add<ProgressionManager>();
        data.mTimer = persistent.Add<MTimer>();
        Sounds(persistent.Add<SoundManager>());
        persistent.Add<PopupManager>(p =>
        {
            // Popups is a lazy iterator. ToList runs it once here and builds all fifteen popups.
            p.popups = Popups().ToList();
            p.waitingScreenPrefab = Waiting();
            p.tooltopPrefab = Tooltip();
        });
        persistent.Add<IapManager>();
        var chartboost = Go("Chartboost", persistent);
        chartboost.Add<AdsChartboostController>();
        var unityAds = Go("UnityAds", persistent);
        unityAds.Add<AdsUnityAdsController>();
        // The providers are listed Chartboost first, then Unity Ads.
        persistent.Add<AdsManager>(a => { a.rawProviders = new List<GameObject> { chartboost, unityAds }; a.addBalancer = true; });
        persistent.Add<CrossPromotionManager>(c => c.gamesData = Resources.Load<CrossPlatformGamesScriptable>("CrossPlatformGames"));
        persistent.Add<SocialProxy>();
        Engine.RegisterPrefab("PresistandData", persistent);
    }

    static GameObject Effect(string name)
    {
        var fx = Go(name);
        // Each effect has one particle child and a lifetime of 1.
        fx.Add<PulledObject>(p => { p.particles = new[] { Particles(fx, "Particles") }; p.lifeTime = 1f; });
        return fx;
    }

    public static GameObject Item(string name, CollectableItemType type, FxType fx)
    {
        // The item's trigger sits on the Item layer, which by the layer matrix only the Player and
        // PlayerTrigger layers touch.
        var item = Go(name, tag: "Collectable", layer: Layers.Item);
        item.Add<CollectableItem>(c => { c.type = type; c.destroyFx = fx; });
        Box(item, 0.6f, 0.6f, true);
        return item;
    }

    static void Sounds(SoundManager manager)
    {
        var root = Go("Sounds", manager.gameObject);
        // Each sound becomes a child of Sounds named after its enum value, with a clip of the same
        // name.
        AudioSource Source(string name) { return Go(name, root).Add<AudioSource>(a => a.clip = Clip(name)); }
        foreach (Sfx_Single s in Enum.GetValues(typeof(Sfx_Single)))
            manager.sfxSinleSounds.Add(Source(s.ToString()).gameObject.Add<SfxSingle>(x => { x.sfxType = s; x.minPith = x.maxPith = 1f; }));
        foreach (Sfx_Sequence s in Enum.GetValues(typeof(Sfx_Sequence)))
        {
            var source = Source(s.ToString());
            manager.sfxSeqences.Add(source.gameObject.Add<SfxSeqence>(x => { x.seqenceType = s; x.audioSource = source; x.seqenceClips = new[] { source.clip }; x.minPith = x.maxPith = 1f; }));
        }
        foreach (Sfx_Random s in Enum.GetValues(typeof(Sfx_Random)))
        {
            var source = Source(s.ToString());
            manager.sfxRandomSounds.Add(source.gameObject.Add<SfxRandom>(x => { x.sfxRandomType = s; x.audioSource = source; x.clips = new[] { source.clip }; x.minPith = x.maxPith = 1f; }));
        }
        foreach (Sfx_Ambient s in Enum.GetValues(typeof(Sfx_Ambient)))
        {
            var source = Source(s.ToString());
            // Ambients start silent and looping.
            source.volume = 0f;
            source.loop = true;
            manager.sfxAmbients.Add(source.gameObject.Add<SfxAmbient>(x => { x.type = s; x.source = source; }));
        }
        var coins = Go("SfxCoinSequence", root);
        // The coin sources are created under Sounds, not under the coin sequence object.
        manager.coinSequence = coins.Add<SfxCoinSequence>(c => c.sources = new[] { Source("Coin_1"), Source("Coin_2"), Source("Coin_3") });
    }

    static T Popup<T>(PopupType type, Action<T, GameObject> wire = null) where T : BasePopup, new()
    {
        var g = Go(typeof(T).Name);
        // The RectTransform is added before any other component on the popup.
        g.AddComponent<RectTransform>();
        var popup = g.Add<T>(p => p.Type = type);
        // Every popup gets Show and Hide clips on unscaled time and starts in "Show". `wire` runs
        // after that, so its fields can use the finished object.
        Anim(g, "Show 0.3 OnShowed, Hide 0.3 OnHided", true, "Show");
        wire?.Invoke(popup, g);
        return popup;
    }

    static IEnumerable<BasePopup> Popups()
    {
        yield return Popup<Pause_Popup>(PopupType.PausePopup);
        yield return Popup<Result_Popup>(PopupType.ResultPopup, (p, g) =>
        {
            p.levelIdLabel = Label(g, "LevelId");
            p.diamondLabel = Label(g, "Diamonds");
            p.bar = Go("Bar", g).Add<Image>(i => i.fillAmount = 0f);
            p.starAnimators = Enumerable.Range(1, 3).Select(i => Anim(Go("Star " + i, g), "Collected 0.3", true)).ToArray();
            p.fireworksFx = new[] { Particles(g, "FireworksA"), Particles(g, "FireworksB") };
            p.starFxFx = Enumerable.Range(1, 3).Select(i => Particles(g, "StarFx " + i)).ToArray();
        });
        yield return Popup<Settings_Popup>(PopupType.SettingsPopup, (p, g) =>
        {
            p.btn_RestorePurchases = Button(g, "RestorePurchases");
            p.btn_Quit = Button(g, "Quit");
        });
        yield return Popup<Tutorial_Popup>(PopupType.TutorialPopup, (p, g) =>
        {
            p.actionAnimator = Anim(Go("Action", g), "SwipeLeft* 1, SwipeRight* 1, SwipeUp* 1", true);
            p.desceiptionLabel = Label(g, "Description");
        });
        yield return Popup<NoEnergy_Popup>(PopupType.NoEnergy, (p, g) =>
        {
            p.watchAdBtn = Button(g, "WatchAd");
            p.timerLabel = Label(g, "Timer");
        });
        yield return Popup<Unlimited_Popup>(PopupType.Unlimited, (p, g) =>
        {
            p.priceLabel = Label(g, "Price");
            p.buyButton = Button(g, "Buy");
            p.billingNotAvailable = Label(g, "BillingNotAvailable", "Billing not available").gameObject;
        });
        yield return Popup<Dialog_Popup>(PopupType.Dialog, (p, g) =>
        {
            p.textCanvasGroup = Go("Text", g).Add<CanvasGroup>();
            p.scalerLabel = Label(p.textCanvasGroup.gameObject, "Scaler");
            p.mainLabel = Label(p.textCanvasGroup.gameObject, "Main");
            p.nextStepIcon = Go("Next", g);
        });
        yield return Popup<RateUs_Popup>(PopupType.RateUs);
        yield return Popup<GameOver_Popup>(PopupType.GameOver);
        yield return Popup<Secret_Popup>(PopupType.Secret);
        yield return Popup<StarInfoPopup>(PopupType.StarInfo);
        yield return Popup<NotEnoughStarsPopup>(PopupType.NotEnoughStars, (p, g) => p.missingStars = Label(g, "MissingStars"));
        yield return Popup<QuitGame_Popup>(PopupType.QuitPopup);
        yield return Popup<MoreGamesPopup>(PopupType.MoreGames, (p, g) =>
        {
            // The button is a separate root object used as the template for each game entry, not a
            // child of the popup.
            var button = Go("UI_MoreGamesButton");
            button.Add<Button>();
            p.moreGamesBtnPrefab = button.Add<UI_MoreGamesButton>(b => b.banner = Go("Banner", button).Add<Image>());
            p.moreGamesContainer = Go("Games", g).transform;
        });
        yield return Popup<SetLanguagePopup>(PopupType.SetLanguage);
    }

    static WaitingScreen Waiting()
    {
        var g = Go("WaitingScreen");
        return g.Add<WaitingScreen>(w =>
        {
            w.animator = Anim(g, "Hide 0.3 OnHided", true);
            w.label = Label(g, "Label");
            // The close object starts inactive.
            w.allowToDestroy = Go("Close", g, active: false);
        });
    }

    static Tooltip Tooltip()
    {
        var g = Go("Tooltip");
        // A single 1.5-second Show clip, ending with the OnHidded event, plays by default.
        Anim(g, "Show 1.5 OnHidded", true, "Show");
        return g.Add<Tooltip>(t => t.label = Label(g, "Label"));
    }

    /// <summary>A level cell with the children LevelMapIcon looks up by name.</summary>
    static void LevelIcon()
    {
        levelIcon = Go("LevelMapIcon");
        levelIcon.AddComponent<RectTransform>();
        var main = Go("MainBtn", levelIcon);
        main.Add<Button>();
        Label(Go("Locked", main), "LockedLabel", "Locked");
        var playable = Go("Playable", main);
        Label(playable, "levelID");
        Label(playable, "chapter");
        var stars = Go("StarContainer", playable);
        // The stars are named "E_star 1" to "E_star 3".
        for (int i = 1; i <= 3; i++) Go("E_star " + i, stars).Add<Image>();
        var milestone = Go("Milestone", main);
        levelIcon.Add<LevelMapIcon>(l =>
        {
            l.selector = Go("Selector", main);
            l.minestonePanel = milestone;
            l.minestoneLabel = Label(milestone, "Stars");
        });
        // The curve scales the main button from 0.8 at both ends up to 1.2 at 0.5.
        levelIcon.Add<HierarchyScaler>(h => { h.scaledObject = main.transform; h.scaleCurve = new AnimationCurve(new Keyframe(0f, 0.8f), new Keyframe(0.5f, 1.2f), new Keyframe(1f, 0.8f)); });
    }
}

public static class Layers
{
    /// <summary>
    /// Masks such as 1 &lt;&lt; Ground (256) and the layer matrix depend on these numbers.
    /// </summary>
    public const int Ground = 8, Player = 9, Enemy = 10, Zone = 11, Projectile = 12, Item = 13, PlayerTrigger = 14;
}
