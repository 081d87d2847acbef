using HyperCasual;

public class SettingManager : SingletonMonoBehaviour<SettingManager> {
    // Offers the previous-life reward on the title screen when the player has no lives.
    public bool EnablePrevLifeSaverReward = true;
}
