// Stand-in for the engine's UI and event modules (UnityEngine.UI, UnityEngine.Events): plain
// widgets that only hold their values; the host clicks a Button by invoking its onClick.
using System.Collections.Generic;

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke() {
            foreach (var listener in listeners.ToArray()) listener();
        }
    }
}

namespace UnityEngine.UI {
    public class Button : MonoBehaviour {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
    }

    public class InputField : MonoBehaviour {
        public string text { get; set; }
    }

    public class Image : MonoBehaviour {
        public Sprite sprite { get; set; }
    }

    public class Text : MonoBehaviour {
        public string text { get; set; }
        public bool resizeTextForBestFit { get; set; }
    }
}
