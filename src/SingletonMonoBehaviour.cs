using UnityEngine;

namespace HyperCasual {
    /// <summary>
    /// Instance is the one in the scene, inactive or not; when there is none, one is made on a new
    /// GameObject.
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
        public static T Instance {
            get {
                var instance = FindObjectOfType<T>(true);
                return instance != null ? instance : new GameObject(typeof(T).Name).AddComponent<T>();
            }
        }
    }
}
