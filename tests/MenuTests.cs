/*
 * Covers how the app starts and the ways out of a game. The launch test checks the logo, the menu
 * buttons and the idle spider, and the tutorial test walks through its three banners. Other tests
 * restart, go back to the menu, read opened links from the console, and load each start-menu
 * scene.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void LaunchShowsTheMenuWhileTheLogoFadesOutAndTheSpiderIdles()
    {
        Program.Launch();
        Run("wait 0.5");
        Assert.NotNull(GameObject.Find("StudioLogo"));
        // Neither the tap nor the Space key at 1.5 s starts anything: the logo is gone, the menu
        // shows, and no sound, countdown or web exists yet.
        Run("wait 1", "tap 960 300", "key Space");
        Assert.Null(GameObject.Find("StudioLogo"));
        Assert.NotNull(GameObject.Find("Title"));
        Assert.All(new[] { "StartButton", "StatsButton", "RateButton", "tutorialButton" }, b => Assert.True(Interactable(b)));
        Assert.All(new[] { "FacebookShare", "TwitterShare", "GooglePlusShare" }, b => Assert.NotNull(GameObject.Find(b)));
        Assert.Equal("", Text("Score"));
        Assert.Equal("", Text("Timer"));
        Assert.Contains("  Title at", Program.Show());
        Assert.DoesNotContain("CountDown", Program.Show());
        Assert.DoesNotContain("WebProjectile", Program.Show());
        Assert.DoesNotContain(" plays ", Program.Show());
        Assert.False(Spider.enabled);
    }

    [Fact]
    public void TutorialBannersPauseTheFirstGameUntilDismissedAndEndOnceTried()
    {
        Program.Launch();
        Run("wait 1", "click tutorialButton");
        Assert.NotNull(GameObject.Find("TutorialBackButton"));
        Assert.Null(GameObject.Find("StartButton"));
        // Back returns to the menu, and the first Start then shows Banner1; after it is dismissed,
        // the game waits three seconds on Banner2 with the countdown held at 3.
        Run("click TutorialBackButton", "wait 0.1", "click StartButton", "click Banner1Button", "wait 3");
        Assert.NotNull(GameObject.Find("Banner2Button"));
        Assert.Equal("3", Text("CountDown"));
        Run("click Banner2Button", "wait 3");
        Assert.True(Spider.isAttacking);
        // Banner3 appears only after a catch, made here by tapping at screen x 960, which is world
        // x -7.8, where the prey is placed.
        Assert.Null(GameObject.Find("Banner3Button"));
        Place(g => g.preys[0], -7.8f);
        Run("tap 960 300", "wait 0.5");
        Assert.NotNull(GameObject.Find("Banner3Button"));
        // The 20 s wait lets the game end; after Restart the banners are gone and the spider
        // attacks, so the tutorial runs only for the first game.
        Run("click Banner3Button", "wait 20", "click RestartButton", "wait 3");
        Assert.Null(GameObject.Find("TutorialBanners"));
        Assert.True(Spider.isAttacking);
    }

    [Fact]
    public void RestartPlaysAgainAndMenuSlidesItsButtonAwayThenLoadsTheStartMenu()
    {
        StartGame();
        Quiet();
        WaitForGameOver();
        Run("click RestartButton", "wait 2.1");
        Assert.True(Spider.isAttacking);
        // After a restart the Start button stays non-interactable, unlike in the menu.
        Assert.False(Interactable("StartButton"));
        Quiet();
        WaitForGameOver();
        Run("click MenuButton", "wait 0.1");
        // Menu first slides its own button, whose x is between 1000 and 1500 at 0.1 s after the
        // click; by 0.2 s the StartMenu scene is loaded.
        Assert.InRange(GameObject.Find("MenuButton").GetComponent<RectTransform>().anchoredPosition.x, 1000, 1500);
        Run("wait 0.1");
        Assert.Equal("StartMenu", Engine.SceneName);
    }

    [Fact]
    public void LinksOpenTheStorePageOnAndroidTheItchPageElsewhereAndTheSharePagesAndBSharesAndReloads()
    {
        TextWriter screen = System.Console.Out;
        StringWriter browser = new StringWriter();
        // Opened links are read from standard output, which is swapped for a string writer here
        // and restored before the checks.
        System.Console.SetOut(browser);
        Program.Launch(android: true);
        Run("wait 0.5", "click RateButton", "click MoreGamesButton");
        Program.Launch();
        Run("wait 0.5", "click RateButton", "click MoreGamesButton", "click FacebookShare", "click TwitterShare", "click GooglePlusShare", "key B");
        System.Console.SetOut(screen);
        string[] urls = browser.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
        // The eight links come in order: the Android rate and more-games pages; one non-Android
        // page for both buttons; the three share pages, each carrying the escaped Android store
        // link; and B repeating the first share.
        Assert.Equal(8, urls.Length);
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", urls[0]);
        Assert.StartsWith("https://play.google.com/store/apps/developer?id=", urls[1]);
        Assert.Matches(@"^http://\w+\.itch\.io/$", urls[2]);
        Assert.Equal(urls[2], urls[3]);
        Assert.Equal("https://www.facebook.com/sharer/sharer.php?u=" + System.Uri.EscapeDataString(urls[0]), urls[4]);
        Assert.Equal("http://twitter.com/home?status=" + System.Uri.EscapeDataString(urls[0]), urls[5]);
        Assert.Equal("https://plus.google.com/share?url=" + System.Uri.EscapeDataString(urls[0]), urls[6]);
        Assert.Equal(urls[4], urls[7]);
        Run("wait 0.1");
        Assert.False(Interactable("StartButton"));
    }

    [Fact]
    public void StartMenuButtonsLoadTheirScenesWhileGreyHamstersAndSwansCross()
    {
        StartGame();
        Quiet();
        WaitForGameOver();
        Run("click MenuButton", "wait 0.3");
        foreach (string prey in new[] { "Hamster(Clone)", "Swan(Clone)" })
        {
            GameObject crossing = WaitFor(o => o.name == prey);
            // Prey crossing the start menu are tinted grey and move right.
            Assert.Equal(Color.grey, crossing.GetComponent<Renderer>().material.color);
            float x = crossing.transform.position.x;
            Run("wait 0.1");
            Assert.True(crossing.transform.position.x > x);
        }
        foreach (string button in new[] { "PlayButton", "StatsButton", "HelpButton", "AboutButton" })
        {
            Application.LoadLevel("StartMenu");
            Run("wait 0.1", "click " + button, "wait 0.1");
            // PlayButton loads GameScene, and every other button loads the scene named by swapping
            // Button for Scene, for example StatsButton to StatsScene.
            Assert.Equal(button == "PlayButton" ? "GameScene" : button.Replace("Button", "Scene"), Engine.SceneName);
        }
        // The last loop pass leaves AboutScene loaded, so this PlayButton is clicked in that
        // scene.
        Run("click PlayButton", "wait 0.1");
        Assert.Equal("GameScene", Engine.SceneName);
    }
}
