/*
 * The getters all read through Data, so the first call triggers the parse. Edits made through Data
 * stay in memory until SaveData serialises the whole object and flushes PlayerPrefs.
 */
using System;
using UnityEngine;

namespace HyperCasual.User {
    /// <summary>
    /// The player's saved data, read from PlayerPrefs on first use; SaveData writes it back.
    /// </summary>
    public class UserDataManager : SettingsObject<UserDataManager> {
        private const string Key = "UserData";

        private UserData data;

        public UserData Data {
            // With nothing saved, the "{}" default parses into a UserData whose numbers are all
            // zero. A stored string that is not valid JSON makes the parse throw.
            get { return data != null ? data : (data = JsonUtility.FromJson<UserData>(PlayerPrefs.GetString(Key, "{}"))); }
        }

        public int GetTotalGames() {
            return Data.totalGames;
        }

        public int GetTotalWin() {
            return Data.totalWin;
        }

        public long GetLastShowInterstitialTime() {
            return Data.lastShowInterstitialTime;
        }

        public void SaveData() {
            PlayerPrefs.SetString(Key, JsonUtility.ToJson(Data));
            PlayerPrefs.Save();
        }
    }

    [Serializable]
    public class UserData {
        // Times are Unix milliseconds.
        public long startGameNotPromptTime;
        public int totalGames;
        public int totalWin;
        public long lastShowInterstitialTime;
        public long challengeCDEndTime;
    }
}
