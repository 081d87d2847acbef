using HyperCasual;
using HyperCasual.User;

namespace NewLogic.tournament {
    public class TournamentUI : SingletonMonoBehaviour<TournamentUI> {
        /// <summary>
        /// Whether the tournament challenge is still cooling down.
        /// </summary>
        public bool isChallengeCD() {
            return Utils.CurrentTimeMillis() < SettingsObject<UserDataManager>.Instance.Data.challengeCDEndTime;
        }
    }
}
