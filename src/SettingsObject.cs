using UnityEngine;

namespace HyperCasual {
    /// <summary>
    /// Instance is made once, on first use, and kept for the rest of the run.
    /// </summary>
    public class SettingsObject<T> : ScriptableObject where T : ScriptableObject, new() {
        private static T instance;

        public static T Instance {
            get { return instance != null ? instance : (instance = CreateInstance<T>()); }
        }
    }
}
