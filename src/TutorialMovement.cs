/*
 * Moves the finger each frame along a figure-eight, with x from a sign-kept squared sine and y at
 * double rate.
 */
using UnityEngine;

public class TutorialMovement : MonoBehaviour
{
    [SerializeField] private RectTransform Finger;
    [SerializeField] private float animationSpeed = 0.01f;
    [SerializeField] private float width = 180.0f;
    [SerializeField] private float height = 80.0f;

    private float t;

    void Update()
    {
        t += animationSpeed;
        if (t > 2 * Mathf.PI) t -= 2 * Mathf.PI;

        float s = Mathf.Sin(t);
        // Squaring with sign kept makes the finger linger at the sides.
        s = s * Mathf.Abs(s);
        Finger.localPosition = new Vector3(s * width, Mathf.Sin(2.0f * t) * height);
    }
}
