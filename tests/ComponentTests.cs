/*
 * Calls two components directly instead of reaching them through play. The button fader's three
 * slides are checked along with the click sound, and the alpha fade on a fresh sprite and on a
 * prey's points popup.
 */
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
        // Each slide finishes within half a second and may stop slightly short: back to 20, then
        // 1500 further right to 1520, then 1000 back left to 520.
        Assert.InRange(rect.anchoredPosition.x, 19.9f, 20);
        Assert.Contains("UI_GameScene plays Click", Program.Show());
        fader.FadeButtonToRight(button);
        Run("wait 0.5");
        Assert.InRange(rect.anchoredPosition.x, 1519.9f, 1520);
        fader.FadeButtonToLeft(button);
        Run("wait 0.5");
        Assert.InRange(rect.anchoredPosition.x, 519.9f, 520.1f);
    }

    [Fact]
    public void AlphaFadeFadesInOverItsDurationOrFadesOutAndGoesAfterIt()
    {
        Program.Launch();
        SpriteRenderer fadingIn = new GameObject("FadingIn").AddComponent<SpriteRenderer>();
        fadingIn.gameObject.AddComponent<AlphaFade>().duration = 1;
        PreyBase prefab = GameObject.Find("LeftGenerator").GetComponent<PreyGenerator>().swan.GetComponent<PreyBase>();
        SpriteRenderer popup = ((GameObject)Object.Instantiate(prefab.Points)).GetComponent<SpriteRenderer>();
        Run("wait 0.25");
        // A quarter of the way into the one-second duration, the fade-in is between 0.1 and 0.2,
        // while the popup has already lost 0.1 to 0.2 of its alpha.
        Assert.InRange(fadingIn.color.a, 0.1f, 0.2f);
        Assert.InRange(popup.color.a, 0.8f, 0.9f);
        Run("wait 0.85");
        Assert.Equal(1, fadingIn.color.a);
        Assert.Contains(fadingIn.gameObject, Engine.Objects);
        Assert.DoesNotContain(popup.gameObject, Engine.Objects);
    }
}
