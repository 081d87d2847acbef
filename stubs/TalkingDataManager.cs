// Stand-in for the analytics service: trackEvent logs the event instead of sending it.
using UnityEngine;

namespace NewLogic {
    public class TalkingDataManager {
        public static readonly TalkingDataManager Instance = new TalkingDataManager();

        public void trackEvent(string eventName) {
            Debug.Log("trackEvent: " + eventName);
        }
    }
}
