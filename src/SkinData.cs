/*
 * Unity asset, creatable from the editor's Create menu, holding a Model reference and three
 * boolean flags.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SkinData", menuName = "Snowballio/Create SkinData")]
public class SkinData : ScriptableObject
{
    public Model SkinPrefab;
    public bool CanChangeColor;
    public bool CanTry;
    public bool Tournament;
}
