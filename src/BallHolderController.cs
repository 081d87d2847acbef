using UnityEngine;

/// <summary>
/// A character: moves by its input's Direction, faces that way and rolls its held ball bigger with
/// the distance; Shoot launches the ball.
/// </summary>
public class BallHolderController : MonoBehaviour {
    private const float Speed = 4f;
    private const float GrowthPerUnit = 0.1f;

    public string PlayerName { get; set; }

    public int LifeCount { get; set; }

    public SnowBall heldBall;

    private ISnowBallInput input;

    private void Start() {
        input = GetComponent<ISnowBallInput>();
    }

    private void Update() {
        if (input == null || input.Direction.magnitude <= 0) {
            return;
        }

        var step = input.Direction * (Speed * Time.deltaTime);
        transform.position = transform.position + step;
        transform.forward = input.Direction;

        // A new ball starts at size 1 when none is held.
        if (heldBall == null) {
            heldBall = new GameObject("SnowBall").AddComponent<SnowBall>();
            heldBall.Size = 1;
        }
        heldBall.Size += step.magnitude * GrowthPerUnit;
        heldBall.transform.position = transform.position + transform.forward;
    }

    public void Shoot() {
        if (heldBall == null) {
            return;
        }
        heldBall.Launch(transform.forward);
        heldBall = null;
    }
}
