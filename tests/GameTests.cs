/*
 * Plays whole games from launch with the tutorial marked as done. The first test checks the
 * countdown, the music, the health display and prey entering from off screen. The second checks
 * the game-over scores, the bonus and the stored totals across two games.
 */
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void StartButtonPlaysAGameAfterACountdown()
    {
        PlayerPrefs.SetInt("tutorial", 1);
        Program.Launch();
        Run("wait 1.5");
        Assert.Null(GameObject.Find("BeginingTutorial"));
        Run("click StartButton", "wait 0.1");
        // Waits add up from the click: the countdown shows 3 at 0.1 s and 2 at 0.7 s, and the
        // spider is attacking by 2.2 s.
        Assert.Equal("3", Text("CountDown"));
        Assert.Equal("Tap To Shoot, Tilt To Dodge", Text("BeginingTutorial"));
        Assert.Contains("BackgroundMusic plays Intro", Program.Show());
        Assert.False(Spider.isAttacking);
        Run("wait 0.6");
        Assert.Equal("2", Text("CountDown"));
        Run("wait 1.5");
        Assert.True(Spider.isAttacking);
        Assert.Equal("Score: 0", Text("Score"));
        Assert.Matches("^Health: 9[0-9]%$", Text("Timer"));
        Assert.InRange(GameObject.Find("HealthBar").GetComponent<RectTransform>().sizeDelta.x, 1500, 1600);
        // When the attack begins, prey still sit beyond x -18 on the left and x 3 on the right;
        // 0.3 s later none are outside those bounds.
        Assert.Contains(Prey, p => p.transform.position.x < -18);
        Assert.Contains(Prey, p => p.transform.position.x > 3);
        Run("wait 0.3");
        Assert.Equal("", Text("CountDown"));
        Assert.DoesNotContain(Prey, p => p.transform.position.x < -18 || p.transform.position.x > 3);
        Run("wait 2");
        Assert.Contains("BackgroundMusic plays BossLoop", Program.Show());
        Run("wait 2.5");
        Assert.Null(GameObject.Find("BeginingTutorial"));
    }

    [Fact]
    public void GameOverShowsAndStoresTheScoreDoubledByTheBonusAndTheNextGameWithoutACatchAddsNothing()
    {
        StartGame();
        Place(g => g.preys[1], -7.8f);
        Run("tap 960 300", "wait 0.5");
        Assert.Equal("Score: 200", Text("Score"));
        WaitForGameOver();
        Assert.Equal("Bonus Points: 200", Text("BonusPointsTag"));
        // The single 200-point catch returns as a 200-point bonus, so the final score is 400, and
        // the high score and stored total match it.
        Assert.Equal("400", Text("GameOverScoreText"));
        Assert.Equal("400", Text("HighestScoreText"));
        Assert.Equal(400, PlayerPrefs.GetInt("totalScore"));
        Run("wait 1");
        Assert.Contains("BackgroundMusic plays Death", Program.Show());
        Assert.InRange(GameObject.Find("BackgroundRockUp").transform.position.y, 0, 2);
        Run("click RestartButton", "wait 2.1");
        Quiet();
        WaitForGameOver();
        // A second game with no catch scores 0 and leaves both the best score and the stored total
        // at 400.
        Assert.Equal("0", Text("GameOverScoreText"));
        Assert.Equal("400", Text("HighestScoreText"));
        Assert.Equal(400, PlayerPrefs.GetInt("totalScore"));
    }
}
