using HyperCasual;

public class SkinUI : SingletonMonoBehaviour<SkinUI> {
    // Whether a skin the player owns has not been worn yet.
    public bool HasUnusedSkin;
}
