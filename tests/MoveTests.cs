/*
 * Moves the spider from its start at x -7.8 with keys, swipes and tilt. It checks steps of 0.5,
 * jumps of 4, and the edges at -11.8 and near -3.8.
 */
using Xunit;

public class MoveTests : Play
{
    static float X => Spider.transform.position.x;

    [Fact]
    public void KeysAndTiltStepWithinTheEdgesWhileLAndSwipesJumpFour()
    {
        StartGame();
        Run("key A");
        Assert.Equal(-8.3f, X, 3);
        Run("hold A 1");
        Assert.Equal(-11.8f, X, 3);
        Run("hold RightArrow 1");
        Assert.Equal(-3.8f, X, 3);
        Run("key L");
        Assert.Equal(-7.8f, X, 3);
        Run("swipe 500 500 900 500");
        Assert.Equal(-3.8f, X, 3);
        Run("swipe 900 500 500 600", "swipe 900 500 500 600");
        Assert.Equal(-11.8f, X, 3);
        // Neither a 200-pixel swipe nor a vertical one moves the spider.
        Run("swipe 500 500 700 500", "swipe 500 300 500 800");
        Assert.Equal(-11.8f, X, 3);
        Run("tilt 0.5", "wait 1");
        float edge = X;
        Assert.InRange(edge, -3.95f, -3.2f);
        Run("tilt -0.05", "wait 1");
        Assert.Equal(edge, X, 3);
    }
}
