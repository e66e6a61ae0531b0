/*
 * Drives one game past the score at which centipedes appear, hits one with a tap, and then lets
 * another come until health hits 0%. It checks the score, the game length, where the hit centipede
 * stops and how late the Restart button shows.
 */
using UnityEngine;
using Xunit;

public class CentipedeTests : Play
{
    [Fact]
    public void PastTwoThousandPointsCentipedesComeAWebKillsOneAndOneThatReachesTheSpiderKillsIt()
    {
        StartGame();
        Quiet();
        Spider.AddTimeToTimer(100);
        Spider.Score = 2100;
        GameObject shot = WaitFor(o => o.name == "Centipede(Clone)");
        Run("wait 0.3");
        float gameLength = GameLength;
        TapAt(shot.transform.position);
        Run("wait 0.5");
        Assert.Equal("Score: 2200", Text("Score"));
        // A tap at prey costs a second of game length in ShootTests, but this hit leaves the
        // length unchanged to three decimals.
        Assert.Equal(gameLength, GameLength, 3);
        Vector3 stopped = shot.transform.position;
        Run("wait 0.5");
        Assert.Equal(stopped, shot.transform.position);
        Assert.True(stopped.y < 2);
        WaitFor(o => o.name == "Centipede(Clone)" && o != shot);
        WaitFor(o => Text("Timer") == "Health: 0%");
        // Health reads 0% before the Restart button exists, and the button appears only about two
        // seconds later.
        Assert.Null(GameObject.Find("RestartButton"));
        Run("wait 2.1");
        Assert.NotNull(GameObject.Find("RestartButton"));
        Assert.Equal("Health: 0%", Text("Timer"));
    }
}
