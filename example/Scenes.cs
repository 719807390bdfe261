// The host's scene and prefab builders: what the scripts look up or bind, named and tagged as the
// code uses them, with blank textures and every Inspector field a script reads set.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public static partial class Scenes
{
    /// <summary>
    /// Name of the first scene Boot loads.
    /// </summary>
    public const string BootScene = "Boot";

    /// <summary>
    /// Playarea builds map 1 alone and main builds maps 2 and 3 into one scene; each builder is
    /// stored under its scene name.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(BootScene, BuildBoot);
        Engine.RegisterScene("Splash", BuildSplash);
        Engine.RegisterScene("Loading", BuildLoading);
        Engine.RegisterScene("Playarea", () => BuildLevel(1));
        Engine.RegisterScene("main", () => BuildLevel(2, 3));
    }

    // ------------------------------------------------------------ helpers

    static GameObject Make(string name, GameObject parent = null, Vector3 at = default(Vector3))
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        // Set after parenting, so at is relative to the parent and for a root object is a world
        // position; Box overrides it afterwards with a world position.
        go.transform.localPosition = at;
        return go;
    }

    /// <summary>
    /// Every component gets its own new object.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel l = Add<UILabel>(name, parent);
        l.text = text;
        return l;
    }

    /// <summary>
    /// Blank textures carry only a name, which Look prints for a RawImage.
    /// </summary>
    static Texture Tex(string name) { return new Texture2D(name); }
    static Texture[] Texs(params string[] names) { return names.Select(Tex).ToArray(); }

    static T Off<T>(T c) where T : Component { c.gameObject.SetActive(false); return c; }

    // ------------------------------------------------------------ boot

    static void BuildBoot()
    {
        GameObject sound = Make("forSound");
        // Five audio sources, each on its own child of forSound, with the listener on the parent.
        BGSound bg = sound.AddComponent<BGSound>();
        sound.AddComponent<AudioListener>();
        bg.BackGroundSound = Add<AudioSource>("BackGroundSound", sound);
        bg.BTSound = Add<AudioSource>("BTSound", sound);
        bg.Playarea = Add<AudioSource>("PlayareaSound", sound);
        bg.Horn = Add<AudioSource>("Horn", sound);
        bg.WinSound = Add<AudioSource>("WinSound", sound);

        GameObject add = Make("Add");
        add.AddComponent<GoogleMobileAdsDemoScript>();
        Animation tryAgain = Add<Animation>("TryAgain", add);
        // Try-again panel clips of half a second each.
        tryAgain.AddClip("NoNetOpen", 0.5f);
        tryAgain.AddClip("NoNetClose", 0.5f);

        Make("LoadingSpash").AddComponent<LoadingSpash>();
    }

    // ------------------------------------------------------------ loading

    static void BuildLoading()
    {
        GameObject canvas = Make("LoadingCanvas");
        canvas.AddComponent<Canvas>();
        Loading loading = Make("Loading", canvas).AddComponent<Loading>();
        loading.LevelSCR = Add<Image>("LoadingBar", canvas);
        // The loading bar starts empty.
        loading.LevelSCR.fillAmount = 0;
        loading.LevelText = Add<Text>("LoadingText", canvas);
    }

    // ------------------------------------------------------------ main menu

    static void BuildSplash()
    {
        GameObject ui = Make("UIRoot");
        GameObject menu = Make("Splash");
        Splash s = menu.AddComponent<Splash>();
        // A 2 s clip named MainCamera on the menu object.
        menu.AddComponent<Animation>().AddClip("MainCamera", 2f);

        s.XPTxt = Label("XPTxt", ui);
        s.HRTxt = Label("HRTxt", ui);
        s.KMTxt = Label("KMTxt", ui);
        s.LevelNoTxt = Label("LevelNoTxt", ui);
        s.TransmissionTxt = Label("TransmissionTxt", ui);
        s.TransmissionTxt.gameObject.AddComponent<Localize>();
        s.LanguageTxt = Label("LanguageTxt", ui);
        s.HPPowerTxt = Label("HPPowerTxt", ui);
        s.TorqueTxt = Label("TorqueTxt", ui);
        s.PassengerTxt = Label("PassengerTxt", ui);
        s.BusXPTxt = Label("BusXPTxt", ui);
        s.ChooseBusTaxi = Label("ChooseBusTaxi", ui);
        s.ChooseBusTaxi.gameObject.AddComponent<Localize>();

        s.SplashAnim = Add<Animation>("SplashPanels", ui);
        // Ten half-second panel clips on one Animation.
        foreach (string clip in new[] { "BusOpen", "BusClose", "SettingOpen", "SettingClose", "Nointopen", "nointclose",
                                        "EnoughClose", "MapClose", "WeatherClose", "WeatherSelect" })
            s.SplashAnim.AddClip(clip, 0.5f);
        GameObject exit = Make("ExitPanel", ui);
        RectTransform exitRect = exit.AddComponent<RectTransform>();
        // The exit panel starts with its pivot at the top.
        exitRect.pivot = new Vector2(0.5f, 1f);
        s.ExitAnim = exit.AddComponent<Animation>();
        // Each clip's action moves the pivot: opening centres it at (0.5, 0.5), closing puts it
        // back at the top, matching the start state.
        s.ExitAnim.AddClip("ExitOpen", 0.5f, () => exitRect.pivot = new Vector2(0.5f, 0.5f));
        s.ExitAnim.AddClip("ExitClose", 0.5f, () => exitRect.pivot = new Vector2(0.5f, 1f));
        GameObject stats = Make("StatsPanel", ui);
        s.LeaderRect = stats.AddComponent<RectTransform>();
        // The stats panel starts collapsed to zero height; StatsOpen restores full scale and
        // StatsClose collapses it again.
        s.LeaderRect.localScale = new Vector3(1, 0, 1);
        s.StatsAnim = stats.AddComponent<Animation>();
        // Copied into a local so the closures hold this RectTransform itself rather than reading
        // s.LeaderRect when they run.
        RectTransform leader = s.LeaderRect;
        s.StatsAnim.AddClip("StatsOpen", 0.5f, () => leader.localScale = Vector3.one);
        s.StatsAnim.AddClip("StatsClose", 0.5f, () => leader.localScale = new Vector3(1, 0, 1));

        s.ControllersTxt = new[] { Add<Text>("SteeringTxt", ui), Add<Text>("ArrowTxt", ui), Add<Text>("TiltTxt", ui) };
        s.Arrow_Button = Add<UISprite>("Arrow_Button", ui);
        s.Sterring_Button = Add<UISprite>("Sterring_Button", ui);
        s.Tilt_Button = Add<UISprite>("Tilt_Button", ui);
        s.ArrowT = Texs("arrow", "arrow_select");
        s.SterringT = Texs("steering", "steering_select");
        s.TiltT = Texs("tilt", "tilt_select");
        s.Sound = Add<UISprite>("SoundOn", ui);
        s.M_OnOff = Add<UISprite>("SoundOff", ui);
        s.SoundT = Texs("bt_select", "bt_blank");
        // The two pairs hold the same textures in opposite order.
        s.M_OnoffT = Texs("bt_blank", "bt_select");
        s.KMHimg = Add<UISprite>("KMHimg", ui);
        s.KMHimg.spriteName = "kmh";
        s.MPHimg = Add<UISprite>("MPHimg", ui);
        s.MPHimg.spriteName = "mph";
        s.AutoStartImg = Add<UISprite>("AutoStartImg", ui);
        s.AutoStartImg.spriteName = "tick";
        s.SoundOn_Off = new[] { Add<RawImage>("MusicIcon", ui), Add<RawImage>("EffectsIcon", ui) };
        s.UnlockBus = Make("UnlockBus", ui);
        s.FBShareUnlock = Make("FBShareUnlock", ui);
        s.Buy = Make("Buy", ui);
        s.SelectB = Make("SelectBus", ui);
        s.TaxiSelect = Make("TaxiSelect", ui);
        s.AllUnlockB = Make("UnlockAll", ui);
        s.BusDetail = Make("BusDetail", ui);

        // Three maps with five route locks each; RoutesLocks[m - 1].Locks[r - 1] is the lock of
        // map m route r, and MapNo is one-based.
        s.RoutesLocks = new Splash.RouteLocks[3];
        for (int m = 1; m <= 3; m++)
        {
            GameObject button = Make("Map" + m, ui);
            button.AddComponent<UIButton>();
            button.AddComponent<ChooseMap>().MapNo = m;
            GameObject panel = Make("Panel", button);
            s.RoutesLocks[m - 1] = new Splash.RouteLocks { Locks = new UISprite[5] };
            for (int r = 1; r <= 5; r++)
            {
                UISprite lockSprite = Add<UISprite>("Lock", Make("Route" + r, panel));
                // Every lock starts showing the lock sprite.
                lockSprite.spriteName = "lock";
                s.RoutesLocks[m - 1].Locks[r - 1] = lockSprite;
            }
        }
        s.LockT = Texs("lock", "unlock");
        s.mainSlider = Add<Slider>("SensitivitySlider", ui);
        s.ScrollMap = Make("MapStrip", ui).AddComponent<RectTransform>();
        s.LanguageNames = new[] { "English", "Chinese", "Korean", "Spanish", "Russian", "Japanese", "Arabic" };

        GameObject showroom = Make("Showroom");
        // Four bus displays and two taxi displays; the taxis start hidden.
        s.Bus = Enumerable.Range(1, 4).Select(i => Display("Bus" + i, showroom)).ToArray();
        s.Taxi = Enumerable.Range(1, 2).Select(i => Display("Taxi" + i, showroom)).ToArray();
        foreach (GameObject taxi in s.Taxi) taxi.SetActive(false);
        // Per-bus stats, four entries each and indexed like Bus: the first bus needs 0 XP, the
        // fourth 15000.
        s.HPPower = new[] { 250, 300, 350, 420 };
        s.Torque = new[] { 900, 1100, 1300, 1600 };
        s.TotalPassenger = new[] { 30, 40, 45, 55 };
        s.BusXP = new[] { 0, 5000, 10000, 15000 };
        s.FreeButton = Add<Button>("FreeButton", ui);
        s.wether = Tweener<TweenScale>("WeatherPanel", ui);
        s.Map = Tweener<TweenScale>("MapPanel", ui);
        s.EnoughCoin = Tweener<TweenScale>("EnoughCoin", ui);

        // Mode 0 on the free-mode button and 1 on the career-mode button.
        Add<ChooseMode>("FreeModeButton", ui).Mode = 0;
        Add<ChooseMode>("CareerModeButton", ui).Mode = 1;

        GameObject screen = Make("Screen", ui);
        RectTransform screenRect = screen.AddComponent<RectTransform>();
        // A 1280 x 720 screen given to the play button as its parentsize, with the button's real
        // size set to 200 x 80.
        screenRect.sizeDelta = new Vector2(1280, 720);
        BTScale play = Make("PlayButton", screen).AddComponent<BTScale>();
        play.gameObject.AddComponent<RectTransform>();
        play.parentsize = screenRect;
        play.realwidth = 200;
        play.realheight = 80;
        Add<RawImage>("TapToStart", ui).gameObject.AddComponent<Pingpong>();
        // The fader gets a blank texture named fade.
        Make("Fader").AddComponent<Fading>().fadeOutTexture = new Texture2D("fade");
        // The logo sits at (0, 200) with its sprite disabled; its slide tween runs from x = -800
        // to 0 at the same height.
        GameObject logo = Make("Logo", ui, new Vector3(0, 200, 0));
        logo.AddComponent<UISprite>().enabled = false;
        TweenPosition slide = logo.AddComponent<TweenPosition>();
        slide.from = new Vector3(-800, 200, 0);
        slide.to = new Vector3(0, 200, 0);
        logo.AddComponent<Tween>().Back = Make("Back", ui);
        // The Back object starts hidden.
        logo.GetComponent<Tween>().Back.SetActive(false);
    }

    static GameObject Display(string name, GameObject parent)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Rotation_CarChoose>();
        return go;
    }

    /// <summary>
    /// Half-second tweener; a TweenScale also starts at zero scale, its from value, and grows to
    /// one.
    /// </summary>
    static T Tweener<T>(string name, GameObject parent) where T : UITweener
    {
        T t = Add<T>(name, parent);
        t.duration = 0.5f;
        if (t is TweenScale s) { s.from = new Vector3(0, 0, 0); s.to = Vector3.one; s.transform.localScale = s.from; }
        return t;
    }
}
