/*
 * Each test seeds PlayerPrefs keys, launches the game, drives it with scripted clicks and waits
 * through Run, then checks displayed text and stored values. The first covers upgrade spending and
 * delete confirmation, the second the upgrade ceiling, and the third the high-score components
 * called directly.
 */
using UnityEngine;
using Xunit;

public class StatsTests : Play
{
    [Fact]
    public void StatsPanelShowsTheScoresAndUpgradesWithEnoughPointsAndDeleteAsksFirst()
    {
        PlayerPrefs.SetInt("highScore", 5000);
        PlayerPrefs.SetInt("totalScore", 30000);
        Program.Launch();
        Run("wait 0.5", "click StatsButton");
        Assert.Equal("Top Score: 5000\n  Total Score: 30000", Text("Stats"));
        Assert.Equal("1", Text("WebSpeedMultiplier"));
        // With multiplier 1 and a total of 30000, the next level is expected to cost 20000, which
        // leaves 30000 - 20000 = 10000 after the click.
        Assert.Equal("Points For Next Level: 20000", Text("WebSpeedText"));
        Run("click UpgradeButton");
        Assert.Equal("Top Score: 5000\n  Total Score: 10000", Text("Stats"));
        Assert.Equal("2", Text("WebSpeedMultiplier"));
        Assert.Equal("Points For Next Level: 80000", Text("WebSpeedText"));
        // At level 2 the cost is 80000 but only 10000 remain, so the multiplier and total must
        // stay unchanged.
        Run("click UpgradeButton");
        Assert.Equal("2", Text("WebSpeedMultiplier"));
        Assert.Equal(10000, PlayerPrefs.GetInt("totalScore"));
        // Answering No must close the confirmation prompt and keep the stored total.
        Run("click DeleteButton", "click NoButton");
        Assert.Null(GameObject.Find("YesButton"));
        Assert.Equal(10000, PlayerPrefs.GetInt("totalScore"));
        Run("click DeleteButton", "click YesButton");
        Assert.Equal("Top Score: 0\n  Total Score: 0", Text("Stats"));
        Assert.Equal("1", Text("WebSpeedMultiplier"));
        Run("click StatsBackButton", "wait 0.1");
        Assert.True(Interactable("StartButton"));
        Assert.Null(GameObject.Find("UpgradeButton"));
    }

    [Fact]
    public void TheLastUpgradeMaximizesTheWebSpeedAndTheNextSpendsNothing()
    {
        PlayerPrefs.SetInt("webSpeedMultiplier", 5);
        PlayerPrefs.SetInt("totalScore", 1000000);
        Program.Launch();
        Application.LoadLevel("StatsScene");
        // From 5, the first click reaches 6 and spends 500000 of 1000000. The second click at the
        // maximum must leave the total at 500000.
        Run("wait 0.1", "click UpgradeButton", "click UpgradeButton");
        Assert.Equal("6", Text("WebSpeedMultiplier"));
        Assert.Equal("     Web Speed is Maximized", Text("description"));
        Assert.Equal(500000, PlayerPrefs.GetInt("totalScore"));
    }

    [Fact]
    public void StatsComponentsStoreOnlyAHigherScoreAndStatsDeletesAll()
    {
        PlayerPrefs.SetInt("highScore", 300);
        StartGame();
        Stats stats = GameObject.Find("GameManager").GetComponent<Stats>();
        Spider.Score = 200;
        stats.UpdateHighScore();
        Assert.Equal(300, PlayerPrefs.GetInt("highScore"));
        Spider.Score = 500;
        stats.UpdateHighScore();
        Assert.Equal(500, PlayerPrefs.GetInt("highScore"));
        stats.DeleteAllStats();
        Assert.False(PlayerPrefs.HasKey("highScore"));
        PlayerStatsGameScene gameScene = GameObject.Find("GameManager").GetComponent<PlayerStatsGameScene>();
        // The key was deleted above, so 400 is stored. The lower 350 must not replace it.
        gameScene.UpdateHighScore(400);
        gameScene.UpdateHighScore(350);
        Assert.Equal(400, PlayerPrefs.GetInt("highScore"));
    }
}
