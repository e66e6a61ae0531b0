/*
 * Builds each scene of the game in code: every builder creates its objects, tags, components and
 * button listeners, and BuildOrder pairs these builders with the names Engine loads and reports.
 * Engine runs a builder with its building flag set and only afterwards calls Awake on the scene's
 * objects, so fields and listeners set here are in place before any script's Awake. Template
 * objects are finished first and then handed to Engine.Prefab, which lifts them and their children
 * out of the scene's object list, so they get no Awake, Update or trigger checks. The helpers at
 * the end make plain, sprite, UI, label, button, collider and audio objects.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes Unity would load, built as the design lists them: objects, names, tags, components,
/// prefabs and button wiring. The art isn't here: a blank SpriteRenderer stands for each picture.
/// </summary>
public static class Scenes
{
    /// <summary>The spider fires straight down (the example's --desktop).</summary>
    public static bool Desktop;

    /// <summary>
    /// Boot loads entry 0, so GameScene comes up first; Engine.IndexOf looks scenes up by these
    /// names and SceneName prints them, so renaming one changes what a load by name finds.
    /// </summary>
    public static readonly (string, System.Action)[] BuildOrder =
    {
        ("GameScene", Game), ("StatsScene", Stats), ("StartMenu", StartMenu), ("HelpScene", Help), ("AboutScene", About),
    };

    static void Game()
    {
        MainCamera();
        // x of -7.8 matches the camera's x, so the spider sits on the screen's vertical middle; y
        // 4 lies inside the camera's view of -6 to 6.
        GameObject spider = Sprite("SpiderBoss", null, -7.8f, 4, "Player");
        spider.AddComponent<Animator>();
        AudioSource shot = Audio(spider, "Shot");
        Collider(spider, 0.8f, true);
        spider.AddComponent<Rigidbody2D>().isKinematic = true;
        // The controller's fields are filled here, before Engine calls its Awake once the build
        // ends.
        SpiderBossController controller = spider.AddComponent<SpiderBossController>();
        controller.projPrefab = WebProjectile();
        controller.desktopGame = Desktop;
        controller.shootingAudio = shot;
        Make("Shooter", spider.transform, 0, -0.5f);
        // An inner trigger circle of radius 0.6 on a child at the spider's own position, tagged so
        // other scripts can tell it from the spider's 0.8 circle.
        Collider(Make("SpiderCollider", spider.transform, 0, 0, "SpiderCollider"), 0.6f, true);

        // This PlayerStatsMain also backs the tutorial's back button and the stats panel built
        // below.
        PlayerStatsMain stats = Make("StatsManager").AddComponent<PlayerStatsMain>();
        GameObject managerObject = Make("GameManager", null, 0, 0, "GameManager");
        GameManager manager = managerObject.AddComponent<GameManager>();
        managerObject.AddComponent<PlayerStatsGameScene>();
        managerObject.AddComponent<Stats>();

        Transform ui = Ui("UI_GameScene", null).transform;
        Transform start = Ui("GameStartUI", ui).transform;
        // The start and restart buttons both call ReloadGame.
        Button("StartButton", start, manager.ReloadGame);
        Sprite("Title", start);
        Button("StatsButton", ui, manager.LoadStats);
        Button("RateButton", ui, manager.RateButton);
        Button("tutorialButton", ui, manager.LoadTutorial);
        Button("MoreGamesButton", ui, manager.MoreGames);
        Button("FacebookShare", ui, manager.ShareGameOnFacebook);
        Button("TwitterShare", ui, manager.ShareGameOnTwitter);
        Button("GooglePlusShare", ui, manager.ShareGameOnGooglePlus);
        Transform restart = Ui("GameRestartUI", ui).transform;
        Button("RestartButton", restart, manager.ReloadGame);
        ButtonFader fader = ui.gameObject.AddComponent<ButtonFader>();
        fader.buttonClickAudio = Audio(ui.gameObject, "Click");
        GameObject menuButton = null;
        // menuButton is declared first because the lambda captures the variable, not its value: by
        // the time a click runs, it holds this button. Listeners run in the order given, so the
        // fade starts before BackToMainMenu.
        menuButton = Button("MenuButton", restart, () => fader.FadeButtonToRight(menuButton), manager.BackToMainMenu);
        Label("GameOverScoreText", restart);
        Label("HighestScoreText", restart);
        Label("Score", ui);
        Label("Timer", ui).AddComponent<Timer>();
        Label("CountDown", ui);
        Ui("HealthBar", ui).AddComponent<CanvasRenderer>();
        Label("BonusPointsTag", ui);
        Label("BeginingTutorial", Ui("HintPanel", ui).transform);
        GameObject logo = Ui("StudioLogo", ui);
        logo.AddComponent<CanvasRenderer>();
        logo.AddComponent<GameLogoFadeOut>();

        Button("TutorialBackButton", Ui("UI_Tutorial", null).transform, stats.BackToGameScene);
        StatsPanel(stats).AddComponent<StatsUI>();

        GameObject banners = Make("TutorialBanners");
        TutorialUI tutorial = banners.AddComponent<TutorialUI>();
        GameObject banner1 = Ui("1", banners.transform), banner2 = Ui("2", banners.transform), banner3 = Ui("3", banners.transform);
        // Banner 1's button hides its own banner and then shows banner 2; banner 3's button hides
        // itself and then calls TriedTutorial.
        Button("Banner1Button", banner1.transform, () => tutorial.DisableSelf(banner1), () => tutorial.enableNextTutorialBanner(banner2));
        Button("Banner2Button", banner2.transform, () => tutorial.DisableSelf(banner2));
        Button("Banner3Button", banner3.transform, () => tutorial.DisableSelf(banner3), tutorial.TriedTutorial);

        Sprite("BackgroundRockUp", null, 0, 12);
        Sprite("BackgroundRockDown", null, 0, -12);
        GameObject music = Make("BackgroundMusic");
        Audio(music, "Intro");
        AudioControl audioControl = music.AddComponent<AudioControl>();
        audioControl.deathAudio = new AudioClip("Death");
        audioControl.spiderBossLoopAudio = new AudioClip("BossLoop");
        Make("Swipe").AddComponent<Swipe>();

        // The web attachment is only a template: shared by all four prey prefabs below and never
        // in the scene itself.
        GameObject web = Engine.Prefab(Sprite("WebAttachment"));
        GameObject points = Points();
        GameObject[] preys = { Prey<Porcupine>("Porcupine", web, points), Prey<Hamster>("Hamster", web, points) };
        GameObject swan = Prey<Swan>("Swan", web, points);
        GameObject explosiveSpider = Prey<ExplosiveSpider>("ExplosiveSpider", web, points);
        GameObject explosion = Make("Explosion");
        explosion.AddComponent<ParticleSystem>();
        explosion.AddComponent<Renderer>();
        explosion.AddComponent<ParticleSortLayerScript>();
        // The explosion prefab can be attached after its spider became a prefab, since the field
        // holds a reference to the object.
        explosiveSpider.GetComponent<ExplosiveSpider>().explosion = Engine.Prefab(explosion);
        // Two generators, 11.7 units left and 12.3 units right of the camera's x of -7.8, share
        // the same prey prefabs.
        foreach (bool left in new[] { true, false })
        {
            PreyGenerator generator = Make(left ? "LeftGenerator" : "RightGenerator", null, left ? -19.5f : 4.5f, -4).AddComponent<PreyGenerator>();
            generator.IsLeftGenerator = left;
            generator.preys = preys;
            generator.swan = swan;
            generator.explosiveSpider = explosiveSpider;
        }

        GameObject centipede = Sprite("Centipede", null, 0, 0, "Centipede");
        Centipede centipedeScript = centipede.AddComponent<Centipede>();
        centipede.AddComponent<Animator>();
        Collider(centipede, 0.5f, true);
        centipede.AddComponent<Rigidbody2D>().isKinematic = true;
        // Each splatter fades out over 2 s and is then destroyed.
        centipedeScript.bloodSplatters = new[] { Fading("BloodSplatter1", 2), Fading("BloodSplatter2", 2), Fading("BloodSplatter3", 2) };
        Make("CentipedeGenerator", null, -7.8f, -9).AddComponent<CentipedeGenerator>().centipede = Engine.Prefab(centipede);
    }

    static void Stats()
    {
        MainCamera();
        StatsPanel(Make("StatsManager").AddComponent<PlayerStatsMain>());
    }

    static void StartMenu()
    {
        MainCamera();
        // With its controller disabled, the spider still gets Awake, but Engine's Start and Update
        // passes skip it because they check enabled.
        Make("SpiderBoss", null, -7.8f, 4, "Player").AddComponent<SpiderBossController>().enabled = false;
        GameObject menuObject = Ui("MainMenu", null);
        MainMenu menu = menuObject.AddComponent<MainMenu>();
        Button("PlayButton", menuObject.transform, menu.LoadGame);
        Button("StatsButton", menuObject.transform, menu.LoadStats);
        Button("HelpButton", menuObject.transform, menu.LoadHelp);
        Button("AboutButton", menuObject.transform, menu.LoadAbout);
        GameObject points = Points();
        // Starts at the left generator's spot; its hamster and swan have no web attachment.
        MainMenuAnimation animation = Make("MainMenuAnimation", null, -19.5f, -4).AddComponent<MainMenuAnimation>();
        animation.hamster = Prey<Hamster>("Hamster", null, points);
        animation.swan = Prey<Swan>("Swan", null, points);
    }

    /// <summary>
    /// Help and About build the same scene: only a menu with a Play button.
    /// </summary>
    static void Help() => PlayOnly();

    static void About() => PlayOnly();

    static void PlayOnly()
    {
        GameObject menuObject = Ui("MainMenu", null);
        Button("PlayButton", menuObject.transform, menuObject.AddComponent<MainMenu>().LoadGame);
    }

    static void MainCamera()
    {
        // The tag is what Camera.main looks for, so a camera without it is not found.
        GameObject camera = Make("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(-7.8f, 0, -10);
        // An orthographic size of 6 shows 12 world units of height; ScreenToWorldPoint maps pixels
        // through it.
        camera.AddComponent<Camera>().orthographicSize = 6;
        camera.AddComponent<CameraShake>();
    }

    /// <summary>
    /// Shared by GameScene and StatsScene; every button calls into the PlayerStatsMain it is given.
    /// </summary>
    static GameObject StatsPanel(PlayerStatsMain stats)
    {
        GameObject panel = Ui("UI_Stats", null);
        Transform t = panel.transform;
        Label("Stats", t);
        Label("description", t);
        Label("WebSpeedText", t);
        Label("WebSpeedMultiplier", t);
        Button("UpgradeButton", t, stats.IncrementWebSpeed);
        Button("DeleteButton", t, stats.EnableDeleteStatsPanel);
        Transform delete = Ui("DeleteStatsPanel", t).transform;
        Button("YesButton", delete, stats.DeleteAllStats);
        Button("NoButton", delete, stats.GoBackToStatsScene);
        Button("StatsBackButton", t, stats.BackToGameScene);
        return panel;
    }

    static GameObject WebProjectile()
    {
        GameObject web = Sprite("WebProjectile");
        web.AddComponent<WebProjectile>();
        // A radius of 0.3 against a prey's 0.8 sets off OnTriggerEnter2D when their centres come
        // closer than 1.1.
        Collider(web, 0.3f, true);
        return Engine.Prefab(web);
    }

    static GameObject Points() => Fading("Points", 1);

    /// <summary>A prefab that fades out and goes after the given seconds.</summary>
    static GameObject Fading(string name, float duration)
    {
        GameObject go = Sprite(name);
        AlphaFade fade = go.AddComponent<AlphaFade>();
        fade.FadeOut = true;
        fade.DestroyAfterDuration = true;
        // Points last 1 s and blood splatters 2 s before they are destroyed.
        fade.duration = duration;
        return Engine.Prefab(go);
    }

    static GameObject Prey<T>(string name, GameObject web, GameObject points) where T : PreyBase, new()
    {
        GameObject go = Sprite(name, null, 0, 0, "Prey");
        T prey = go.AddComponent<T>();
        prey.Web = web;
        prey.Points = points;
        go.AddComponent<Animator>();
        // Prey circles are not triggers, and Engine reports only pairs with at least one trigger,
        // so two prey never set each other off.
        Collider(go, 0.8f, false);
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        return Engine.Prefab(go);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        // Set after the parent, so x and y count from the parent's position; Shooter sits 0.5
        // below the spider.
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static GameObject Sprite(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject go = Make(name, parent, x, y, tag);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GameObject Ui(string name, Transform parent)
    {
        // UI objects get a RectTransform, no tag and no position.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        return go;
    }

    static GameObject Label(string name, Transform parent)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<Text>();
        return go;
    }

    static GameObject Button(string name, Transform parent, params System.Action[] onClick)
    {
        GameObject go = Ui(name, parent);
        Button button = go.AddComponent<Button>();
        // Listeners are added in argument order, which is the order a click runs them.
        foreach (System.Action call in onClick)
        {
            button.onClick.AddListener(call);
        }
        return go;
    }

    static void Collider(GameObject go, float radius, bool isTrigger)
    {
        // Engine treats it as a circle: two overlap when the distance between centres is below the
        // sum of the radii.
        Collider2D collider = go.AddComponent<Collider2D>();
        collider.radius = radius;
        collider.isTrigger = isTrigger;
    }

    static AudioSource Audio(GameObject go, string clip)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        // Show prints this clip's name while the source plays.
        source.clip = new AudioClip(clip);
        return source;
    }
}
