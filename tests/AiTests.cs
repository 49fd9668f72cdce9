using UnityEngine;
using Xunit;
using static Round;

public class AiTests
{
    [Fact]
    public void ComputerCharactersWalkTheField()
    {
        var characters = Start();
        var starts = characters.ConvertAll(c => c.transform.position);
        Run(4);
        for (var i = 1; i < characters.Count; i++)
        {
            Assert.True((characters[i].transform.position - starts[i]).magnitude > 1);
        }
    }

    [Fact]
    public void HeadingForTheEdgeTurnsAway()
    {
        var c = Start()[1];
        Run(1);
        Ai(c).ChangeAI(AIInputWrapper.AiType.RandomWalk);

        // No ground ahead: a quarter turn.
        Place(c, 0, 6, Vector3.forward);
        Ai(c).Direction = Vector3.forward;
        EngineLoop.Step();
        Assert.True(Mathf.Abs(Ai(c).Direction.z) < 0.01f && Mathf.Abs(Ai(c).Direction.x) > 0.99f);

        // Ground ahead and on the left only: a turn toward the left, away from the edge.
        Place(c, 8.5f, 0, Vector3.forward);
        Ai(c).Direction = Vector3.forward;
        EngineLoop.Step();
        Assert.True(Ai(c).Direction.x < 0);
    }

    [Fact]
    public void AttackerFleesWithASmallBallAndChasesAndThrowsWithABigOne()
    {
        var characters = Start(stay: true);
        var (player, c) = (characters[0], characters[1]);
        Run(3.5f);
        Place(player, 0, 0, Vector3.forward);
        Place(c, 2, 0, Vector3.forward);
        Ai(c).ChangeAI(AIInputWrapper.AiType.AttackPlayer);
        Ai(c).Direction = Vector3.zero;
        Until(() => Ai(c).Direction.magnitude > 0);
        Assert.True(Ai(c).Direction.x > 0);

        Place(player, 7, 7, Vector3.forward);
        Place(c, -7, -7, Vector3.forward);
        var ball = c.heldBall;
        ball.UpdateSize(15);
        Ai(c).Direction = Vector3.zero;
        Until(() => Ai(c).Direction.magnitude > 0);
        Assert.True(Vector3.Dot(Ai(c).Direction, new Vector3(1, 0, 1).normalized) > 0.99f);
        Until(() => ball.HolderAnchor == null);
        Assert.True(Vector3.Dot(ball.AccelDirection, (player.transform.position - c.transform.position).normalized) > 0.9f);
    }

    [Fact]
    public void RandomWalkerThrowsABigBallAndStayerStandsStill()
    {
        var characters = Start(stay: true);
        var (walker, stayer) = (characters[1], characters[2]);
        Run(3.5f);
        var ball = walker.heldBall;
        ball.UpdateSize(15);
        Ai(walker).ChangeAI(AIInputWrapper.AiType.RandomWalk);
        Until(() => ball.HolderAnchor == null);

        var position = stayer.transform.position;
        Run(3);
        Assert.Equal(Vector3.zero, Ai(stayer).Direction);
        Assert.True((stayer.transform.position - position).magnitude < 0.01f);
    }
}
