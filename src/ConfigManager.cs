using HyperCasual;
using NewLogic.api;
using UnityEngine;

/// <summary>
/// Holds the remote config. The config server cannot be had here: its answer is the RemoteConfig
/// JSON in Resources, read on the manager's first Update as a network answer would come after start.
/// </summary>
public class ConfigManager : SingletonMonoBehaviour<ConfigManager> {
    private RemoteConfig config;

    /// <summary>
    /// Null until the remote config arrives.
    /// </summary>
    public RemoteConfig GetConfig() {
        return config;
    }

    public int GetAiRuleType() {
        return config != null ? config.aiRuleType : 1;
    }

    private void Update() {
        if (config != null) {
            return;
        }
        config = JsonUtility.FromJson<RemoteConfig>(Resources.Load<TextAsset>("RemoteConfig").text);
        TitleUI.Instance.UpdateTournamentButton();
    }
}
