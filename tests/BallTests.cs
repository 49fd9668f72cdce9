using UnityEngine;
using Xunit;
using static Round;

public class BallTests
{
    [Fact]
    public void LandedCharacterGetsABallThatGrowsAsItMovesByItsInput()
    {
        var c = Start(stay: true)[1];
        Until(() => Mathf.Abs(c.transform.position.y) < 0.01f);
        Run(0.4f);
        Assert.Null(c.heldBall);
        Run(0.2f);
        var ball = c.heldBall;

        Ai(c).ChangeAI(AIInputWrapper.AiType.RandomWalk);
        Place(c, 0, 0, new Vector3(1, 0, 1));
        Ai(c).Direction = new Vector3(0.6f, 0, 0.6f);
        var start = c.transform.position;
        Run(0.5f);
        var moved = c.transform.position - start;
        Assert.True(moved.magnitude > 1 && Mathf.Abs(moved.x - moved.z) < 0.05f);
        Assert.True(ball.Size > 0.1f && (ball.transform.position - c.transform.position).magnitude < 2);
    }

    [Fact]
    public void NoBallIsMadeInTheTitle()
    {
        var characters = Start(stay: true);
        StateManager.Instance.ChangeState(StateManager.Title);
        Run(2);
        Assert.All(characters, c => Assert.Null(c.heldBall));
    }

    [Fact]
    public void ShootThrowsABigBallForwardAndANewOneComes()
    {
        var c = Start(stay: true)[1];
        Run(3.5f);
        var ball = c.heldBall;
        c.Shoot();
        Assert.Same(ball, c.heldBall);

        ball.UpdateSize(5);
        StateManager.Instance.ChangeState(StateManager.CountDown);
        c.Shoot();
        Assert.Same(ball, c.heldBall);

        StateManager.Instance.ChangeState(StateManager.InGame);
        var (size, forward) = (ball.Size, c.transform.forward);
        c.Shoot();
        Assert.True(ball.HolderAnchor == null && ball.GetComponent<Rigidbody>().useGravity && ball.SizeUpRatio == 0.3f);
        Run(0.6f);
        Assert.True(Vector3.Dot(ball.transform.position - c.transform.position, forward) > 2 && ball.Size > size);
        Assert.True(c.heldBall != null && c.heldBall != ball);
    }

    /// <summary>Throws a ball of about 1 from 2 behind the origin at a character 2 ahead of it.</summary>
    static (BallHolderController, BallHolderController, SnowBall, SnowBall) Throw(Vector3 targetFacing)
    {
        var characters = Start(stay: true);
        var (thrower, target) = (characters[1], characters[2]);
        Run(3.5f);
        Place(thrower, 0, -2, Vector3.forward);
        Place(target, 0, 2, targetFacing);
        var (ball, targetBall) = (thrower.heldBall, target.heldBall);
        ball.UpdateSize(5);
        thrower.Shoot();
        return (thrower, target, ball, targetBall);
    }

    [Fact]
    public void ThrownBallKnocksTheTargetAndBreaksItsBall()
    {
        var (thrower, target, ball, targetBall) = Throw(Vector3.forward);
        var hits = 0;
        thrower.OnHitSnowballToPlayer += () => hits++;
        Until(() => hits == 1, 2);
        EngineLoop.Step();
        Assert.Same(thrower, target.lastBlowPlayer);
        Assert.True(target.GetComponent<Rigidbody>().velocity.z > 5);
        Assert.False(ball.gameObject.activeSelf || targetBall.gameObject.activeSelf);
        Assert.Null(target.heldBall);
        Run(1.6f);
        Assert.NotNull(target.heldBall);
    }

    [Fact]
    public void BallsThatMeetBothBreakAndTheHolderGetsANewOne()
    {
        var (thrower, target, ball, targetBall) = Throw(-Vector3.forward);
        var meets = 0;
        thrower.OnHitSnowballToSnowball += () => meets++;
        Until(() => meets == 1, 2);
        Assert.False(ball.gameObject.activeSelf || targetBall.gameObject.activeSelf);
        Assert.Null(target.lastBlowPlayer);
        Run(0.6f);
        Assert.NotNull(target.heldBall);
    }

    [Fact]
    public void SmallBallOrAnotherBallsCrashLeavesTheHeldBall()
    {
        var characters = Start(stay: true);
        var (thrower, target) = (characters[1], characters[2]);
        Run(3.5f);
        var held = target.heldBall;
        target.OnHitBySnowBall(Vector3.forward * 500, 0.39f, thrower);
        target.OnDestroyOwnsBall(thrower.heldBall);
        Run(0.1f);
        Assert.Same(held, target.heldBall);
        Assert.Null(target.lastBlowPlayer);
        Assert.Equal(Vector3.zero, target.GetComponent<Rigidbody>().velocity);
    }
}
