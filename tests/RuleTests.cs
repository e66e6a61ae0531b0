/*
 * Checks game rules during play: the health text derived from time left, prey speed tied to score,
 * and which prey the generators send together.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    [Fact]
    public void TimerShowsTenPercentASecondAThousandAbove99SecondsThenTimeOut()
    {
        StartGame();
        Quiet();
        // Adding the difference sets the time left to 7.45 s; after 0.05 s about 7.4 s remain,
        // shown as 74%, which is ten percent per second.
        Spider.AddTimeToTimer(7.45f - Spider.timeLapse);
        Run("wait 0.05");
        Assert.Equal("Health: 74%", Text("Timer"));
        Spider.AddTimeToTimer(92);
        Run("wait 0.05");
        // With more than 99 s left the text jumps to 1000%, and below zero it reads Time Out.
        Assert.Equal("Health: 1000%", Text("Timer"));
        Spider.AddTimeToTimer(-100);
        Run("wait 0.05");
        Assert.Equal("     Time Out", Text("Timer"));
    }

    [Fact]
    public void PreySpeedFollowsTheScoreOnlyBetween2000And12000PointsAndPreyGoAtTheBounds()
    {
        StartGame();
        PreyBase prey = Place(g => g.preys[0], -12).GetComponent<PreyBase>();
        Spider.Score = 2000;
        Run("wait 0.1");
        Assert.Equal(0, prey.speed);
        Spider.Score = 4000;
        Run("wait 0.1");
        // 4000 points give speed 6 and 11000 give 9.5, and both fit 4 plus score over 2000; 2000
        // and 12000 leave the speed as it was.
        Assert.Equal(6, prey.speed);
        Spider.Score = 11000;
        Run("wait 0.1");
        Assert.Equal(9.5f, prey.speed);
        Spider.Score = 12000;
        Run("wait 1");
        Assert.Equal(9.5f, prey.speed);
        Assert.Contains(prey.gameObject, Engine.Objects);
        Run("wait 1");
        // Moving at 9.5 from x -12, the prey is destroyed between about 1.1 and 2.1 s after
        // reaching that speed.
        Assert.DoesNotContain(prey.gameObject, Engine.Objects);
    }

    [Fact]
    public void EachGeneratorRollSendsAPreyOrAnExplosiveSpiderAndWithTheHighestRollsASwan()
    {
        StartGame();
        Spider.AddTimeToTimer(1000);
        HashSet<GameObject> seen = new HashSet<GameObject>();
        List<string> batches = new List<string>();
        for (int frame = 0; frame < 6000; frame++)
        {
            Engine.Frame();
            GameObject[] fresh = Prey.Where(seen.Add).ToArray();
            foreach (bool left in new[] { true, false })
            {
                // Fresh prey are split by side at x -7.8, so each batch is what one generator sent
                // in one frame, with names sorted.
                string[] names = fresh.Where(p => p.transform.position.x < -7.8f == left).Select(p => p.name).OrderBy(n => n).ToArray();
                if (names.Length > 0)
                {
                    batches.Add(string.Join(" ", names).Replace("(Clone)", ""));
                }
            }
        }
        Assert.All(batches, b => Assert.Contains(b, new[] { "Porcupine", "Hamster", "Porcupine Swan", "Hamster Swan", "ExplosiveSpider Swan" }));
        Assert.Contains("Porcupine", batches);
        Assert.Contains("Hamster", batches);
        Assert.Contains("ExplosiveSpider Swan", batches);
    }
}
