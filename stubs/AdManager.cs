// Stand-in for the ad network's manager: no ad is shown. It keeps whether an interstitial and a
// rewarded video are loaded (both are at start, as after the start-up preload); a show uses one up
// and a preload loads the next. A video plays to its end at once: complete, then close.
using HyperCasual.User;
using NewLogic;
using NewLogic.ad;
using UnityEngine;

namespace HyperCasual.Ads {
    public class AdManager : SettingsObject<AdManager> {
        private bool interstitialLoaded = true;
        private bool rewardLoaded = true;

        public bool canShowFullScreenAd() { return interstitialLoaded; }

        public bool canShowRewardAd() { return rewardLoaded; }

        public void preloadInterstitialAd() { interstitialLoaded = true; }

        public void preloadRewardAd() { rewardLoaded = true; }

        public void ShowInterstitialWithKey(AdShowListener listener, string key) {
            if (UseUp(ref interstitialLoaded, listener, key)) {
                listener.onCloseListener?.Invoke(key);
            }
        }

        public void ShowRewardBasedVideoWithKey(AdShowListener listener, string key) {
            if (UseUp(ref rewardLoaded, listener, key)) {
                listener.onCompleteListener?.Invoke(key);
                listener.onCloseListener?.Invoke(key);
            }
        }

        // A show uses the loaded ad up; with none loaded the listener hears of the error.
        private static bool UseUp(ref bool loaded, AdShowListener listener, string key) {
            var wasLoaded = loaded;
            loaded = false;
            if (!wasLoaded) listener.onErrorListener?.Invoke(key, "ad not loaded");
            return wasLoaded;
        }

        public void OnInterstitialDismissed() {
            var userData = SettingsObject<UserDataManager>.Instance;
            userData.Data.lastShowInterstitialTime = Utils.CurrentTimeMillis();
            userData.SaveData();
        }

        public void OnRewardedVideoReceivedRewad() {
            Debug.Log("Rewarded video: reward received");
        }
    }
}
