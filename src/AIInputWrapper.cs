/*
 * Feeds AI-chosen movement into the snowball input on the same object. Start caches the ball
 * holder and the FieldCollider layer mask, then picks a controller, and each Update advances that
 * controller.
 */
using UnityEngine;

/// <summary>
/// AI输入包装器
/// </summary>
public class AIInputWrapper : ISnowBallInput {

    public new Vector3 Direction { get { return base.Direction; } set { base.Direction = value; } }
    
    private int layerMask;
    
    public enum AiType
    {
        Random,
        Stay,
        RandomWalk,
        AttackPlayer,
    }

    private AIControllerRandomWalk ai;

    private BallHolderController character;

    private void Start() {
        character = GetComponent<BallHolderController>();

        layerMask = LayerMask.GetMask("FieldCollider");
        ChangeAI();
    }

    private void Update() {
        ai.Update();
    }

    public void ChangeAI(AiType type = AiType.Random)
    {
        // 当随机时，需要时AI交互类型
        if (type == AiType.Random)
        {
            // Random maps to AttackPlayer, so the switch needs no Random case.
            type = AiType.AttackPlayer;
        }

        switch (type) {
            case AiType.RandomWalk:
                ai = new AIControllerRandomWalk();
                break;
            case AiType.AttackPlayer:
                ai = new AIControllerAttackPlayer();
                break;
            case AiType.Stay:
                ai = new AIControllerStay();
                break;
        }

        // Init receives the holder and mask cached in Start, so a call to ChangeAI before Start
        // passes unset values.
        ai.Init(this, character, layerMask);
    }
}
