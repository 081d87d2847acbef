/*
 * Drives an AI opponent that chases the player while holding a large enough ball and fires once it
 * faces them. Otherwise it keeps its distance or walks at random. It reuses the base class timer,
 * which calls UpdateAiStatus on each tick and calls ThoughtShooting as the configured rule type
 * sets.
 */
using HyperCasual;
using UnityEngine;

public class AIControllerAttackPlayer: AIControllerRandomWalk {
    protected override void UpdateAiStatus() {
        // With no ball this is a plain random walk. With a ball, a size below a fresh random
        // threshold of 1.5–2.5 means keep away; otherwise chase.
        if (character.heldBall == null) {
            base.UpdateAiStatus();
            
            return;
        }
        // 如果球大的话去攻击玩家
        if (character.heldBall.Size < UnityEngine.Random.Range(1.5f, 2.5f)) {
            UpdateIntervalTime = UnityEngine.Random.Range(1f, 2.5f);

            // 如果接近玩家，向玩家位置反方向移动
            var path = input.transform.position - GameRuleController.Instance.Player.transform.position;
            // Within 3 units, the AI moves straight away from the player with a small random
            // jitter. The vector is not normalized, so its length stays close to the current
            // distance.
            if (path.magnitude < 3) {
                input.Direction = path + new Vector3( UnityEngine.Random.Range(-0.3f, 0.3f), 0, UnityEngine.Random.Range(-0.3f, 0.3f));
                return;
            }

            // The base call redraws UpdateIntervalTime to 0.7–2.5, replacing the value set above.
            base.UpdateAiStatus();

            return;
        }

        UpdateIntervalTime = UnityEngine.Random.Range(0.1f, 0.7f);
        // 朝玩家移动
        var dir = GameRuleController.Instance.Player.transform.position - input.transform.position;
        // Zeroing y keeps the chase on the ground plane before normalizing to unit length.
        dir.y = 0;
        dir = dir.normalized;
        input.Direction = dir;
    }

    protected override void ThoughtShooting() {
        if ((character != null ? character.heldBall : null) == null) {
            return;
        }
        
        // As in UpdateAiStatus, the size threshold is redrawn on each call, so a ball of size 2
        // may pass on one call and fail on the next.
        if (character.heldBall.Size < UnityEngine.Random.Range(1.5f, 2.5f)) {
            return;
        }

        // 当角度差小于MIN_ATTACK_ANGLE时，发射雪球
        var MIN_ATTACK_ANGLE = ConfigManager.Instance.GetConfig() != null ? ConfigManager.Instance.GetConfig().minAttackAngle : 0.95f;
        var aimDir = (GameRuleController.Instance.Player.transform.position - input.transform.position).normalized;
        // The dot of two unit vectors is the cosine of the angle between them, so 0.95 admits
        // about 18 degrees off forward. aimDir keeps its y component, so a height difference also
        // lowers the dot.
        if (Vector3.Dot(aimDir, input.transform.forward) > MIN_ATTACK_ANGLE) {
            character.Shoot();
        }
        
        // This line is reached only with a large ball, whether or not a shot was fired.
        UpdateIntervalTime = Random.Range(1f, 2.5f);
    }
}
