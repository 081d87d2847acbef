using UnityEngine;

/// <summary>
/// A character model: the prefab type of a skin.
/// </summary>
public class Model : MonoBehaviour {
}
