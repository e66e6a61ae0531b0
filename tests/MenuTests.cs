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
        Run("click TutorialBackButton", "click StartButton", "wait 3");
        Assert.NotNull(GameObject.Find("Banner1Button"));
        Assert.Equal("3", Text("CountDown"));
        Run("click Banner1Button", "wait 3");
        Assert.NotNull(GameObject.Find("Banner2Button"));
        Assert.Equal("3", Text("CountDown"));
        Run("click Banner2Button", "wait 3");
        Assert.True(Spider.isAttacking);
        Assert.Null(GameObject.Find("Banner3Button"));
        Place(g => g.preys[0], -7.8f);
        Run("tap 960 300", "wait 0.5");
        Assert.NotNull(GameObject.Find("Banner3Button"));
        Run("click Banner3Button", "wait 20", "click RestartButton", "wait 3");
        Assert.Null(GameObject.Find("TutorialBanners"));
        Assert.True(Spider.isAttacking);
    }
}
