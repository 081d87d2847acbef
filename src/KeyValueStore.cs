using UnityEngine;

namespace HyperCasual.Storages {
    /// <summary>
    /// A named store of values on PlayerPrefs, each kept as JSON under "name.key" and saved at once.
    /// </summary>
    public class KeyValueStore {
        private readonly string name;

        private KeyValueStore(string name) {
            this.name = name;
        }

        public static KeyValueStore Get(string name) {
            return new KeyValueStore(name);
        }

        public T Get<T>(string key) {
            var json = PlayerPrefs.GetString(name + "." + key, null);
            return json == null ? default(T) : JsonUtility.FromJson<T>(json);
        }

        public void Set<T>(string key, T value) {
            PlayerPrefs.SetString(name + "." + key, JsonUtility.ToJson(value));
            PlayerPrefs.Save();
        }
    }
}
