/*
 * Instance parses the asset on first read and caches the result in a static field. When no such
 * asset exists, reading .text on null throws.
 */
using System;
using UnityEngine;

namespace NewLogic.config {
    /// <summary>
    /// The build's settings, read once from Resources/AppConfig.
    /// </summary>
    [Serializable]
    public class AppConfig {
        private static AppConfig instance;

        public static AppConfig Instance {
            get { return instance != null ? instance : (instance = JsonUtility.FromJson<AppConfig>(Resources.Load<TextAsset>("AppConfig").text)); }
        }

        public string lang;
        public string logo;
    }
}
