using UnityEngine;

/// <summary>
/// Stationary opponent: it skips the timer, shooting and edge checks and only pins its direction to
/// zero.
/// </summary>
public class AIControllerStay : AIControllerRandomWalk {
    public override void Update() {
        // Vector2.zero converts implicitly to a zero Vector3.
        input.Direction = Vector2.zero;;
    }
}
