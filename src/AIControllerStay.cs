/*
 * Holds the AI still by zeroing its direction each frame, bypassing timer, avoidance and shooting.
 */
using UnityEngine;

public class AIControllerStay : AIControllerRandomWalk {
    public override void Update() {
        input.Direction = Vector3.zero;
    }
}
