using UnityEngine;
using Xunit;
using static Round;

public class FallTests
{
    [Fact]
    public void FallingWithASpareLifeIsCarriedBackToTheCenter()
    {
        var c = Start(stay: true)[1];
        var arm = c.GetComponentInChildren<RescueArm>().gameObject;
        Run(1);
        Place(c, 12, 0, Vector3.forward);
        Until(() => c.LifeCount == 0);
        Assert.True(arm.activeSelf);
        Until(() => !arm.activeSelf, 3);
        Assert.True((c.transform.position - new Vector3(0, 4, 0)).magnitude < 0.01f);
        Until(() => Mathf.Abs(c.transform.position.y) < 0.01f);
        Assert.False(c.isDead);
    }

    [Fact]
    public void FallingWithoutALifeDiesAndTheLastHitterGetsTheKill()
    {
        var characters = Start(stay: true);
        var (victim, killer, loner) = (characters[1], characters[2], characters[3]);
        var deaths = 0;
        victim.OnDead += () => deaths++;
        victim.LifeCount = loner.LifeCount = 0;
        Run(1);
        Place(victim, 9, 0, Vector3.forward);
        victim.OnHitByPlayer(Vector3.right * 1000, killer);
        Until(() => victim.isDead);
        Run(0.4f);
        Assert.Equal(1, deaths);
        Assert.Equal(1, killer.killCount);
        Assert.Equal(1.5f, killer.transform.localScale.x, 3);

        Place(loner, -12, 0, Vector3.forward);
        Until(() => loner.isDead);
        Run(0.4f);
        Assert.All(characters, c => Assert.Equal(c == killer ? 1 : 0, c.killCount));
    }

    [Fact]
    public void TouchingCharactersPushApart()
    {
        var characters = Start(stay: true);
        Run(1);
        Place(characters[1], 0, 0, Vector3.forward);
        Place(characters[2], 0.5f, 0, Vector3.forward);
        EngineLoop.Step();
        Assert.True(characters[1].GetComponent<Rigidbody>().velocity.x < 0 && characters[2].GetComponent<Rigidbody>().velocity.x > 0);
    }

    [Fact]
    public void CountDownRevivesAndForgetsTheHitterAndBackReturnsTheBallAndStopsTheNext()
    {
        var characters = Start(stay: true);
        var (victim, killer) = (characters[1], characters[2]);
        victim.LifeCount = 0;
        Run(3.5f);
        victim.OnHitByPlayer(Vector3.zero, killer);
        Place(victim, 12, 0, Vector3.forward);
        Until(() => victim.isDead);
        StateManager.Instance.ChangeState(StateManager.CountDown);
        Assert.False(victim.isDead);
        Assert.Equal(0, killer.killCount);
        Place(victim, 12, 0, Vector3.forward);
        Until(() => victim.isDead);
        Assert.Equal(0, killer.killCount);

        StateManager.Instance.ChangeState(StateManager.InGame);
        var ball = killer.heldBall;
        ball.UpdateSize(5);
        killer.Shoot();
        Run(0.1f);
        var held = characters[3].heldBall;
        StateManager.Instance.ChangeState(StateManager.Back);
        Assert.False(held.gameObject.activeSelf);
        Run(1);
        Assert.Null(characters[3].heldBall);
        Assert.Null(killer.heldBall);
    }
}
