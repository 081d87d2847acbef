/*
 * Tests the opponent AI controllers on the scene's first opponent. Place initialises a controller
 * with the opponent, its ball holder and the field-collider mask, then sets position and heading.
 * Hold gives the opponent a ball of a chosen size. Tests either call Update directly or advance
 * frames, then check the heading, the position, or whether the held ball was released.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AiTests {
    private readonly Scene scene = new Scene();

    private AIInputWrapper Opponent => scene.Opponents[0];

    private BallHolderController Holder => Opponent.GetComponent<BallHolderController>();

    private T Place<T>(T ai, Vector3 position, Vector3 heading) where T : AIControllerRandomWalk {
        ai.Init(Opponent, Holder, LayerMask.GetMask("FieldCollider"));
        Opponent.transform.position = position;
        // Direction and transform forward get the same vector, so the controller starts from one
        // heading.
        Opponent.Direction = Opponent.transform.forward = heading;
        return ai;
    }

    private void Hold(float size) {
        // A new ball replaces whatever the holder had, so earlier Updates can't leak a held ball
        // into the next step.
        Holder.heldBall = new GameObject("SnowBall").AddComponent<SnowBall>();
        Holder.heldBall.Size = size;
    }

    [Fact]
    public void OpponentsMoveFromStartAndKeepToTheFloor() {
        // A fixed seed makes the random walks repeat on every run.
        Random.InitState(7);
        var starts = scene.Opponents.Select(o => o.transform.position).ToArray();
        for (var second = 0; second < 20; second++) {
            scene.Frames(30);
            // The check runs once per 30 frames, 20 times in all. Every opponent must stay within
            // 15 units of the centre on x and z.
            Assert.All(scene.Opponents, o => Assert.True(Mathf.Abs(o.transform.position.x) < 15 && Mathf.Abs(o.transform.position.z) < 15));
        }
        Assert.All(scene.Opponents.Zip(starts), moved => Assert.True((moved.First.transform.position - moved.Second).magnitude > 1));
    }

    // Ground missing ahead turns the heading a quarter; missing on one side turns it away from it.
    [Theory]
    [InlineData(11, 1, 0)]
    [InlineData(13, 0, 1)]
    [InlineData(-13, 0, 1)]
    public void TurnsAwayFromTheEdgeBeforeReachingIt(float x, float headingX, float headingZ) {
        var heading = new Vector3(headingX, 0, headingZ);
        // The sign of x picks the edge being approached. For x = 11 heading (1,0,0), the dot
        // starts at 1 and must fall below 0.95.
        var outward = new Vector3(x > 0 ? 1 : -1, 0, 0);
        Place(new AIControllerRandomWalk(), new Vector3(x, 0, 0), heading).Update();
        Assert.True(Vector3.Dot(Opponent.Direction, outward) < Vector3.Dot(heading, outward) - 0.05f);
    }

    [Fact]
    public void AttackPlayerBacksOffWhileSmallThenChasesAndFires() {
        var ai = Place(new AIControllerAttackPlayer(), new Vector3(2, 0, 0), Vector3.forward);
        Hold(1);
        // A zero interval lets this Update make a decision at once instead of waiting for a tick.
        ai.UpdateIntervalTime = 0;
        ai.Update();
        // A size-1 ball counts as small here. The heading must swing to +x with an x part over
        // 1.5.
        Assert.True(Opponent.Direction.x > 1.5f);

        Place(ai, new Vector3(5, 0, 0), new Vector3(-1, 0, 0));
        // With a size-3 ball facing -x at x = 5, the heading keeps almost exactly to -x and the
        // ball leaves the holder.
        Hold(3);
        ai.UpdateIntervalTime = 0;
        ai.Update();
        Assert.True(Opponent.Direction.x < -0.99f);
        Assert.Null(Holder.heldBall);
    }

    [Fact]
    public void StayStandsStill() {
        scene.Frames(1);
        Opponent.ChangeAI(AIInputWrapper.AiType.Stay);
        var position = Opponent.transform.position;
        // Stay must leave the heading zero and the position unchanged over 60 frames.
        scene.Frames(60);
        Assert.Equal(Vector3.zero, Opponent.Direction);
        Assert.Equal(position, Opponent.transform.position);
    }

    // Between decision ticks only rule type 2 considers shooting.
    [Theory]
    [InlineData(1, false)]
    [InlineData(2, true)]
    public void RuleTypeDecidesWhenShootingIsConsidered(int ruleType, bool shoots) {
        scene.Frames(1);
        ConfigManager.Instance.GetConfig().aiRuleType = ruleType;
        var ai = Place(new AIControllerRandomWalk(), Vector3.zero, Vector3.forward);
        Hold(3);
        ai.Update();
        // A null held ball after a single Update means the opponent shot.
        Assert.Equal(shoots, Holder.heldBall == null);
    }
}
