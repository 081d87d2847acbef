using HyperCasual;

public class SkinManager : SingletonMonoBehaviour<SkinManager> {
    // The skin the player chose, and the one worn now (a skin on trial while trying one).
    public SkinData ChosenSkin;
    public SkinData WornSkin;

    /// <summary>
    /// The worn skin goes back to the chosen one.
    /// </summary>
    public void ResetSkin() {
        WornSkin = ChosenSkin;
    }
}
