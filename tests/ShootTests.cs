/*
 * Shoots webs in started games and checks what follows. This covers a web's direction, speed,
 * lifetime and cost in game length, the points and seconds each prey gives, the explosive spider's
 * blast, and the spider's walk to eat its catches at time out. Prey are placed still, and taps at
 * screen x 960 land at world x -7.8.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShootTests : Play
{
    static WebProjectile Web => GameObject.Find("WebProjectile(Clone)")?.GetComponent<WebProjectile>();

    [Fact]
    public void ATapFiresAWebTowardItAtTheLevelsSpeedForASecondOfTimeOncePerFireRate()
    {
        PlayerPrefs.SetInt("webSpeedMultiplier", 3);
        StartGame();
        Quiet();
        float length = GameLength;
        TapAt(new Vector3(-3.8f, 1));
        TapAt(new Vector3(-3.8f, 1));
        Assert.Single(Engine.Objects, o => o.name == "WebProjectile(Clone)");
        // From the spider at (-7.8, 4) to (-3.8, 1) is 4 across and 3 down, a unit direction of
        // (0.8, -0.6), scaled by 30 × 1.331 with the multiplier set to 3.
        Assert.Equal(0.8f * 30 * 1.331f, Web.velocityVector.x, 2);
        Assert.Equal(-0.6f * 30 * 1.331f, Web.velocityVector.y, 2);
        Assert.Equal(length - 1, GameLength, 3);
        Run("wait 0.5");
        Assert.Null(Web);
        Run("wait 0.5");
        // No tap is made in between, yet a second web is out within the next half second, and it
        // costs a second more.
        Assert.NotNull(Web);
        Assert.Equal(length - 2, GameLength, 3);
        Run("wait 1");
        Spider.projectileVelocity = 1;
        TapAt(new Vector3(-3.8f, 1));
        // At velocity 1 the web lasts between 1.9 and 2.1 s.
        Run("wait 1.9");
        Assert.NotNull(Web);
        Run("wait 0.2");
        Assert.Null(Web);
    }

    [Fact]
    public void OnTheDesktopAClickFiresStraightDown()
    {
        StartGame(desktop: true);
        Program.Tap(100, 100);
        Assert.Equal(new Vector3(0, -33), Web.velocityVector);
    }

    [Theory]
    [InlineData("Porcupine", 100, 2)]
    [InlineData("Hamster", 200, 4)]
    [InlineData("Swan", 300, 6)]
    public void ACaughtPreyGivesItsPointsAndTimeAndStaysWebbedWhileItsPopupFadesAndGoes(string kind, int points, float seconds)
    {
        StartGame();
        GameObject prey = Place(g => g.preys.Append(g.swan).First(p => p.name == kind), -7.8f, -3);
        float length = GameLength;
        Run("tap 960 300", "wait 0.5");
        Assert.Equal("Score: " + points, Text("Score"));
        // The shot costs one second and the catch adds the listed seconds; a swan gives 300 points
        // and 6 s, so the length ends 5 s longer.
        Assert.Equal(length - 1 + seconds, GameLength, 3);
        Assert.Equal("WebAttachment(Clone)", prey.transform.GetChild(0).gameObject.name);
        Assert.NotNull(GameObject.Find("Points(Clone)"));
        Vector3 caught = prey.transform.position;
        Run("wait 1");
        Assert.Equal(caught, prey.transform.position);
        Assert.Null(GameObject.Find("Points(Clone)"));
    }

    [Fact]
    public void TheExplosiveSpiderExplodesOnTheFrontLayerShakesTheCameraAndKillsTheSpider()
    {
        StartGame();
        Place(g => g.explosiveSpider, -7.8f);
        float length = GameLength;
        Run("tap 960 300", "wait 0.5");
        // Catching the explosive spider leaves the game one second longer, yet health reads 0% by
        // 1.1 s.
        Assert.Equal(length + 1, GameLength, 3);
        GameObject explosion = WaitFor(o => o.name == "Explosion(Clone)");
        Transform camera = Camera.main.transform;
        Vector3 still = camera.position;
        Run("wait 0.2");
        Assert.Equal("Front", explosion.GetComponent<Renderer>().sortingLayerName);
        // The camera is off its rest position 0.2 s after the explosion appears and is back by 0.5
        // s, when the spider is not yet killed.
        Assert.NotEqual(still, camera.position);
        Run("wait 0.3");
        Assert.Equal(still, camera.position);
        Assert.False(Spider.IsKilled);
        Run("wait 0.6");
        Assert.Equal("Health: 0%", Text("Timer"));
        Run("wait 2");
        Assert.NotNull(GameObject.Find("RestartButton"));
    }

    [Fact]
    public void KilledOnItsWayToACatchTheSpiderStopsThere()
    {
        StartGame();
        PreyGenerator generator = null;
        GameObject hamster = Place(g => (generator = g).preys[1], -4.6f);
        GameObject explosive = (GameObject)Object.Instantiate(generator.explosiveSpider, new Vector3(-11, -4), Quaternion.identity);
        explosive.GetComponent<PreyBase>().speed = 0;
        TapAt(hamster.transform.position);
        Run("wait 1");
        TapAt(explosive.transform.position);
        Run("wait 0.5");
        // With no time left and walking speed 1, the spider walks out slowly toward its catches,
        // and the blast kills it away from its home at (-7.8, 4).
        Spider.walkingSpeed = 1;
        Spider.AddTimeToTimer(-Spider.timeLapse);
        WaitFor(o => Spider.IsKilled);
        Vector3 killedAt = Spider.transform.position;
        Assert.NotEqual(new Vector3(-7.8f, 4), killedAt);
        Run("wait 0.5");
        Assert.Equal(killedAt, Spider.transform.position);
        WaitForGameOver();
    }

    [Fact]
    public void AtTimeOutTheSpiderWalksToTheCatchesEatsThoseCloseTogetherAtOnceAndWalksBack()
    {
        StartGame();
        PreyBase first = Place(g => g.preys[0], -7.8f).GetComponent<PreyBase>();
        PreyBase near = ((GameObject)Object.Instantiate(first.gameObject, new Vector3(-6.4f, -4), Quaternion.identity)).GetComponent<PreyBase>();
        PreyBase far = ((GameObject)Object.Instantiate(first.gameObject, new Vector3(-4.6f, -4), Quaternion.identity)).GetComponent<PreyBase>();
        // These are three copies of one prey: near is 1.4 from first and far is 3.2, so far is
        // eaten on its own.
        near.speed = far.speed = 0;
        Run("tap 960 300", "wait 1");
        TapAt(near.transform.position);
        Run("wait 1");
        TapAt(far.transform.position);
        Run("wait 0.5");
        Assert.Equal("Score: 300", Text("Score"));
        WaitFor(o => Text("BonusPointsTag") == "Bonus Points: 300");
        WaitFor(o => !first.IsAlive);
        Assert.False(near.IsAlive);
        Assert.True(far.IsAlive);
        // First and near are eaten together while the spider stands 2.9 to 3 from first; far is
        // eaten with the spider 0.3 to its right, and the final 600 is the 300 doubled.
        Assert.InRange(Vector3.Distance(Spider.transform.position, first.transform.position), 2.9f, 3);
        WaitFor(o => !far.IsAlive);
        Assert.Equal(far.transform.position.x + 0.3f, Spider.transform.position.x, 3);
        Assert.Null(GameObject.Find("RestartButton"));
        WaitForGameOver();
        Assert.Equal(new Vector3(-7.8f, 4), Spider.transform.position);
        Assert.Equal("600", Text("GameOverScoreText"));
    }
}
