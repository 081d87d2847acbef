using UnityEngine;

/// <summary>
/// Where a character wants to go; its BallHolderController moves it that way.
/// </summary>
public abstract class ISnowBallInput : MonoBehaviour {
    public Vector3 Direction { get; protected set; }
}
