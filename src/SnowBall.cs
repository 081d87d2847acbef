using UnityEngine;

/// <summary>
/// A rolled ball; once launched it flies on each Update.
/// </summary>
public class SnowBall : MonoBehaviour {
    private const float FlySpeed = 10f;

    public float Size { get; set; }

    private Vector3 velocity;

    public void Launch(Vector3 direction) {
        velocity = direction.normalized * FlySpeed;
    }

    private void Update() {
        transform.position = transform.position + velocity * Time.deltaTime;
    }
}
