/*
 * Wraps the ad manager with game-specific flows: a conditional interstitial after a match, an
 * interstitial when the player declines a roulette reward, and rewarded videos that call success
 * or failure. Most flows check availability, show the ad under a key, then preload the next ad of
 * that kind. The private ShowReward flag links them: it is set when a reward video closes in the
 * extra-life, result-reward or double-experience flows, and the roulette-cancel flow then skips
 * its interstitial. When no rewarded video can be shown, ShowVideoNotLoadMessage runs and neither
 * callback is invoked.
 */
using System;
using System.Collections.Generic;
using HyperCasual;
using HyperCasual.Ads;
using HyperCasual.User;
using NewLogic;
using NewLogic.ad;
using NewLogic.eval;
using NewLogic.i18n;
using UnityEngine;
using UnityEngine.UI;
using AdManager = HyperCasual.Ads.AdManager;

public class AdController : SingletonMonoBehaviour<AdController>
{
    /*
     * 是否触发过激励视频
     */
    private bool ShowReward { get; set; }

    // Start is called before the first frame update
    void Start()
    {
    
    }

    public void ShowIntersticialWhenGameEnd(Action action)
    {
        var userData = SettingsObject<UserDataManager>.Instance;
        bool isShowAd = true;
        // Without config the ad is always eligible.
        if (ConfigManager.Instance.GetConfig() != null)
        {
            // The configured expression decides from total games, total wins, a win flag true only
            // when the player finished first, and seconds since the last interstitial; for
            // example, 90,000 ms elapsed gives 90.
            isShowAd = EvalUtils.EvalExpression(ConfigManager.Instance.GetConfig().interstitialCondition, new Dictionary<string, object>()
            {
                ["totalGames"] = userData.GetTotalGames(),
                ["totalWin"] = userData.GetTotalWin(),
                ["lastShowElapsed"] = (Utils.CurrentTimeMillis() - userData.GetLastShowInterstitialTime()) / 1000,
                ["win"] = SingletonMonoBehaviour<ScoreManager>.Instance.playerOrder == 1
            });
        }
        // The caller's action runs before and regardless of the ad, so its timing does not depend
        // on the ad closing.
        action.Invoke();
        if (isShowAd)
        {
            if (SettingsObject<AdManager>.Instance.canShowFullScreenAd())
            {
                SettingsObject<AdManager>.Instance.ShowInterstitialWithKey(new AdShowListener()
                {
                    onCloseListener = (string codeId)  =>
                    {
                        SettingsObject<AdManager>.Instance.OnInterstitialDismissed();
                    },
                    onDissmissListener = (string codeId) =>
                    {
                        SettingsObject<AdManager>.Instance.OnInterstitialDismissed();
                    }
                }, "Roulette");
                // Preloading right after the show request readies the next interstitial.
                SettingsObject<AdManager>.Instance.preloadInterstitialAd();
            }
        }
    }

    public void ShowInterstisialWhenCancelRewardInRoulette(Action action)
    {
        // Once a reward has been earned, this interstitial is skipped and the action runs at once.
        if (!ShowReward)
        {
            this.ShowReward = false;

            if (SettingsObject<AdManager>.Instance.canShowFullScreenAd())
            {
                SettingsObject<AdManager>.Instance.ShowInterstitialWithKey(new AdShowListener()
                {
                    onErrorListener = (string codeId, string message) =>
                    {
                        // The action runs from whichever listener fires (error, close or dismiss);
                        // only close and dismiss also report the interstitial as dismissed.
                        action.Invoke();
                    },
                    onCloseListener = (string codeId) =>
                    {
                        action.Invoke();
                        SettingsObject<AdManager>.Instance.OnInterstitialDismissed();
                    },
                    onDissmissListener = (string codeId) =>
                    {
                        action.Invoke();
                        SettingsObject<AdManager>.Instance.OnInterstitialDismissed();
                    }
                }, "CancelRewardInRoulette");
                SettingsObject<AdManager>.Instance.preloadInterstitialAd();
            }
            else
            {
                action.Invoke();
            }
        }
        else
        {
            action.Invoke();
        }
    }

    public void ShowRewardWhenGetExtendLife(Action success, Action failure)
    {
        Debug.Log("Abc1");
        string from = "ClickReward_HomeLife";
        // The click is tracked before the availability check, so it is counted even when no video
        // can be shown.
        TalkingDataManager.Instance.trackEvent(from);
        if (SettingsObject<AdManager>.Instance.canShowRewardAd())
        {
            SettingsObject<AdManager>.Instance.ShowRewardBasedVideoWithKey(new AdShowListener()
            {
                onCompleteListener = (string codeId) =>
                {
                    // Completion alone grants nothing; the reward comes only through the close
                    // listener.
                    return;
                },
                onErrorListener = (string codeId, string message) =>
                {
                    failure.Invoke();
                },
                onDissmissListener = (string codeId) =>
                {
                    // A dismiss event goes to failure, the same as an error.
                    failure.Invoke();
                },
                onCloseListener = (string codeId) =>
                {
                    // Sets the flag, tells the ad manager a reward was received, then calls
                    // success, in that order.
                    this.ShowReward = true;
                    SettingsObject<AdManager>.Instance.OnRewardedVideoReceivedRewad();
                    success.Invoke();
                }
            }, from);
            SettingsObject<AdManager>.Instance.preloadRewardAd();
        }
        else
        {
            ShowVideoNotLoadMessage();
        }
    }

    public void ShowRewardBeforeSpineRoulette(Action success, Action failure)
    {
        string from = "ClickReward_ResultReward";
        TalkingDataManager.Instance.trackEvent(from);
        if (SettingsObject<AdManager>.Instance.canShowRewardAd())
        {
            // Same flow as the extra-life reward, tracked and shown under the result-reward key.
            SettingsObject<AdManager>.Instance.ShowRewardBasedVideoWithKey(new AdShowListener()
            {
                onCompleteListener = (string codeId) =>
                {
                    return;
                },
                onErrorListener = (string codeId, string message) =>
                {
                    failure.Invoke();
                },
                onDissmissListener = (string codeId) =>
                {
                    failure.Invoke();
                },
                onCloseListener = (string codeId) =>
                {
                    ShowReward = true;
                    SettingsObject<AdManager>.Instance.OnRewardedVideoReceivedRewad();
                    success.Invoke();
                }
            }, from);
            SettingsObject<AdManager>.Instance.preloadRewardAd();
        }
        else
        {
            ShowVideoNotLoadMessage();
        }
    }

    public void ShowRewardWhenDoubleExp(Action success, Action failure)
    {
        var from = "ClickReward_DoubleExp";
        TalkingDataManager.Instance.trackEvent(from);
        if (SettingsObject<AdManager>.Instance.canShowRewardAd())
        {
            // Same flow again, under the double-experience key.
            SettingsObject<AdManager>.Instance.ShowRewardBasedVideoWithKey(new AdShowListener()
            {
                onCompleteListener = (string codeId) =>
                {
                    return;
                },
                onErrorListener = (string codeId, string message) =>
                {
                    failure.Invoke();
                },
                onDissmissListener = (string codeId) =>
                {
                    failure.Invoke();
                },
                onCloseListener = (string codeId) =>
                {
                    this.ShowReward = true;
                    SettingsObject<AdManager>.Instance.OnRewardedVideoReceivedRewad();
                    success.Invoke();
                }
            }, from);
            SettingsObject<AdManager>.Instance.preloadRewardAd();
        }
        else
        {
            ShowVideoNotLoadMessage();
        }
    }

    public void ShowRewardAd(Action success, Action failure, string from)
    {
        // The event and ad key come from the caller's label: for example, "Shop" gives
        // "ClickReward_Shop".
        var reason = "ClickReward_" + from;
        TalkingDataManager.Instance.trackEvent(reason);
        if (SettingsObject<AdManager>.Instance.canShowRewardAd())
        {
            SettingsObject<AdManager>.Instance.ShowRewardBasedVideoWithKey(new AdShowListener()
            {
                onCompleteListener = (string codeId) =>
                {
                    return;
                },
                onErrorListener = (string codeId, string message) =>
                {
                    failure.Invoke();
                },
                onDissmissListener = (string codeId) =>
                {
                    failure.Invoke();
                },
                onCloseListener = (string codeId) =>
                {
                    // Unlike the fixed-key flows, close only calls success: ShowReward keeps its
                    // value, the manager is not told of a reward, and no rewarded ad is preloaded.
                    success.Invoke();
                }
            }, reason);
        }
        else
        {
            ShowVideoNotLoadMessage();
        }
    }

    public void ShowVideoNotLoadMessage()
    {
        TalkingDataManager.Instance.trackEvent("ClickReward_NotAvailable");
        // Logs the unavailable event and shows a translated popup that tells the player the video
        // is still loading and to try again later.
        SingletonMonoBehaviour<MessagePopup>.Instance.ShowMessage(Lang.Instance.translate("视频加载中，请稍后再试哦!"));
    }
}
