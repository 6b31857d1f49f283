/*
 * The scenes as the editor would hold them: Init, Prolog, Menu and a level scene for every levelID
 * of the Scenario Data (see Level.cs). Each builder sets every field before any Awake runs.
 */
using System.Collections.Generic;
using System.Linq;
using EnhancedUI.EnhancedScroller;
using PribeNex;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class Scenes
{
    /// <summary>
    /// Registers each builder under its scene name; a level scene is named by its scenario's
    /// levelID, and the Scenario Data list is read only once, here, so later changes to it add no
    /// scenes.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Init", Init);
        Engine.RegisterScene("Prolog", Prolog);
        Engine.RegisterScene("Menu", Menu);
        // In C# each pass of foreach has its own scenario variable, so every level builder
        // captures its own scenario rather than the last one in the list.
        foreach (var scenario in Resources.Load<ScenarioData>("Scenario Data").availableCampaignScenarios)
            Engine.RegisterScene(scenario.levelID, () => Level.Create(scenario));
    }

    static void Init()
    {
        Object.Instantiate(Prefabs.persistent).name = "PresistandData";
        Canvas();
        var g = Go("InitScene");
        g.Add<InitScene>(s => s.introAnimation = Anim(g, "Intro 2 OnIntroDone", true, "Intro"));
    }

    static void Prolog()
    {
        // The canvas is kept because the fade is made on it inside PrologScene's setup below.
        var canvas = Canvas();
        var g = Go("PrologScene", canvas);
        // Image and Text are created before PrologScene is added so that its setup can take their
        // components.
        var image = Go("Image", g);
        var text = Go("Text", g);
        g.Add<PrologScene>(p =>
        {
            p.fade = Fade(canvas);
            p.mainImage = image.Add<Image>();
            p.canv_Image = image.Add<CanvasGroup>();
            p.mainLabel = text.Add<Text>();
            p.canv_Text = text.Add<CanvasGroup>();
            p.counter = Label(g, "Counter");
            // Slides and label keys pair by index, so both lists must keep the same length, three
            // here.
            p.sprites = new List<Sprite> { Sprite("Slide1"), Sprite("Slide2"), Sprite("Slide3") };
            p.labels = new List<string> { "_PROLOG_01", "_PROLOG_02", "_PROLOG_03" };
        });
    }

    /// <summary>
    /// Objects are built in dependency order: scrollbar before scroller, scroller helper before the
    /// level list, list and sky controller before the menu manager, and the manager before the
    /// buttons that call its methods.
    /// </summary>
    static void Menu()
    {
        var canvas = Canvas();
        var map = Go("MapManager", canvas);
        var view = Go("UiPanelLevelList", map);
        view.AddComponent<RectTransform>().rect = new Rect(0f, 0f, 800f, 400f);
        view.Add<CanvasGroup>();
        var scroll = Go("LevelScroll", view, -400f);
        // The scroller reads this width as its viewport, so with cells totalling 1000 wide its
        // furthest scroll position is 1000 - 800 = 200, and with 800 or less it cannot scroll at
        // all.
        scroll.AddComponent<RectTransform>().rect = new Rect(0f, 0f, 800f, 200f);
        var scrollbar = Go("Scrollbar", view).Add<Scrollbar>();
        var scroller = scroll.Add<EnhancedScroller>(s => s.scrollbar = scrollbar);
        var helper = scroll.Add<ScrollHelper>(s => s.prefab = Prefabs.levelIcon.GetComponent<LevelMapIcon>());
        var list = view.Add<UiPanelLevelList>(l => l.scrollController = helper);
        var handle = Go("Handle", view);
        // AnimationCurve.Linear maps 0 to 0 and 1 to 20 in a straight line, so a value of 0.5
        // evaluates to 10.
        var handler = handle.Add<CustomScrollBarHandler>(h => { h.scrollbar = scrollbar; h.handler = handle.AddComponent<RectTransform>(); h.yPosCurve = AnimationCurve.Linear(0f, 0f, 1f, 20f); });
        // The handle is moved from the scrollbar's change event, so it follows whenever the
        // scrollbar's value changes.
        scrollbar.onValueChanged.AddListener(v => handler.UpdateHandletPosition());

        var sky = Go("Sky", canvas);
        // The three bolts start inactive.
        for (int i = 0; i < 3; i++) Anim(Go("Bolt " + i, sky, active: false), "Flash 0.3 Disable", play: "Flash").gameObject.Add<Fx_Bolt>();
        var skyController = sky.Add<Fx_SkyController>(s => s.cloudLayout = Anim(Go("Clouds", sky)));
        Anim(sky, "0 0.4 SpawnBolt, 1 0.4 SpawnBolt, 2 0.4 SpawnBolt");
        var lightings = Go("SkyLightings", sky);
        lightings.Add<SkyLightings>();
        Anim(lightings, "LightingBolt 0.3 PlayLightingSound");
        // Both clouds share spawn, target and speed and differ only in the numbers passed to Go.
        for (int i = 0; i < 2; i++) Go("Cloud " + i, sky, i * 6f, 3f).Add<Fx_Cloud>(c => { c.spawnX = 12f; c.targetX = -12f; c.speed = 0.5f; });

        var manager = map.Add<UiMenuManager>(u =>
        {
            u.fade = Fade(canvas);
            u.FxSkyController = skyController;
            u.starLabel = Label(map, "StarLabel");
            u.energyContainer = Go("Energy", map);
            u.energyAmount = Label(u.energyContainer, "EnergyAmount");
            u.energTimer = Label(u.energyContainer, "EnergyTimer");
            // The level list is the only view the manager holds, matching its default panel.
            u.ViewReferences = new MUI.MBaseView[] { list };
            u.defaultPanel = UiMenuManagerType.LevelList;
        });
        map.Add<MapManager>(m => m._campaignScroll = list);
        // The buttons come after the manager because their clicks are its methods bound to that
        // instance; only the shop button is stored back on it.
        manager.shopButton = MenuButton(map, "ShopButton", manager.OnButtonShop);
        MenuButton(map, "SettingsButton", manager.OnButtonSettings);
        MenuButton(manager.energyContainer, "EnergyButton", manager.OnButtonEnergy);
        MenuButton(map, "StarsButton", manager.OnButtonStars);
        MenuButton(map, "MoreGamesButton", manager.OnButtonMoreGames);

        // Only Thai has its own font entry, ThaiFont at size 30.
        Go("Title", canvas).Add<Text>().gameObject.Add<LocalizedLabel>(l => { l.id = "_MAP_TITLE"; l.data = new List<LabelLocalizedData> { new LabelLocalizedData { language = LanguageCode.TH, font = new Font { name = "ThaiFont" }, fontSize = 30 } }; });
        Go("Sign", sky).Add<TextMesh>().gameObject.Add<LocalizedTextMesh>(l => l.keyValue = "_MAP_SIGN");
        var muteSprite = Button(canvas, "MuteSprite");
        muteSprite.Add<Mute_Sprite_Button>(m => { m.image = muteSprite.Add<Image>(); m.on = Sprite("SoundOn"); m.off = Sprite("SoundOff"); });
        var muteText = Button(canvas, "MuteText");
        muteText.Add<Mute_Text_Button>(m => { m.label = Label(muteText, "Label"); m.on = "_SOUND_ON"; m.off = "_SOUND_OFF"; m.isLocalized = true; });
        Go("ScreenShoot", canvas).Add<ScreenShoot>(s => { s.key = KeyCode.F12; s.scale = 1; });
    }

    /// <summary>
    /// All five menu buttons share these feedback settings, so a change here applies to each of
    /// them.
    /// </summary>
    static GameObject MenuButton(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        var g = Button(parent, name, onClick);
        g.Add<UI_Button_Feedback>(f => { f.hapticImpactType = ImpactFeedback.Light; f.clickSfxEnabled = true; f.onClickSfx = Sfx_Single.Tap; });
        return g;
    }
}
