using System;

namespace NewLogic.api {
    /// <summary>
    /// The remote config, as the config server answers it.
    /// </summary>
    [Serializable]
    public class RemoteConfig {
        // AI fires when the cosine between its facing and the player is above this.
        public float minAttackAngle;
        // Expression over totalGames, totalWin, lastShowElapsed (seconds) and win.
        public string interstitialCondition;
        public bool tournamentOn;
        // 1: AI considers shooting on its decision ticks; 2: every frame.
        public int aiRuleType;
    }
}
