using UnityEngine;
using Xunit;

public class ComponentTests : Play
{
    [Fact]
    public void ButtonFaderNudgesAButtonBackAndSlidesItRightAndLeftWithAClick()
    {
        Program.Launch();
        ButtonFader fader = GameObject.Find("UI_GameScene").GetComponent<ButtonFader>();
        GameObject button = GameObject.Find("StatsButton");
        RectTransform rect = button.GetComponent<RectTransform>();
        Assert.DoesNotContain("plays Click", Program.Show());
        fader.FadeButtonComeBack(button);
        Run("wait 0.5");
        Assert.InRange(rect.anchoredPosition.x, 19.9f, 20);
        Assert.Contains("UI_GameScene plays Click", Program.Show());
        fader.FadeButtonToRight(button);
        Run("wait 0.5");
        Assert.InRange(rect.anchoredPosition.x, 1519.9f, 1520);
        fader.FadeButtonToLeft(button);
        Run("wait 0.5");
        Assert.InRange(rect.anchoredPosition.x, 519.9f, 520.1f);
    }
}
