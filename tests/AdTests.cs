/*
 * Tests the ad controller's interstitial and rewarded-video calls against the stored user data.
 * Each test counts action callbacks in a shared field, and it reads the saved last-interstitial
 * time to tell whether an interstitial was shown. The constructor preloads a reward ad and zeroes
 * that time, so every test starts with a video ready and no recent interstitial.
 */
using HyperCasual;
using HyperCasual.Ads;
using HyperCasual.User;
using NewLogic;
using Xunit;

public class AdTests {
    private readonly Scene scene = new Scene();
    private readonly AdController ads = AdController.Instance;
    /// <summary>
    /// Counts action callbacks. xUnit builds a new instance for each test, so it starts at zero
    /// every time.
    /// </summary>
    private int runs;

    public AdTests() {
        SettingsObject<AdManager>.Instance.preloadRewardAd();
        // With the time at zero, any later value above zero proves that an interstitial was
        // recorded.
        Data.lastShowInterstitialTime = 0;
    }

    private UserData Data => SettingsObject<UserDataManager>.Instance.Data;

    private void Run() => runs++;

    [Fact]
    public void GameEndRunsTheActionAndShowsTheInterstitialWithoutAConfig() {
        // No interstitial condition is set here, and the action still runs once.
        ads.ShowIntersticialWhenGameEnd(Run);
        Assert.Equal(1, runs);
        Assert.True(Data.lastShowInterstitialTime > 0);
    }

    // The dismissal stores its time, so the next lastShowElapsed counts from it.
    [Fact]
    public void GameEndAsksTheConfigConditionOverTheUserDataAndTheMatch() {
        scene.Frames(1);
        // Each term is met below. totalGames 4 and totalWin 2 are set directly, playerOrder 1 is
        // read as a win, and 61000 ms back gives 61 elapsed, which passes >= 60.
        ConfigManager.Instance.GetConfig().interstitialCondition = "totalGames == 4 && totalWin == 2 && win && lastShowElapsed >= 60";
        Data.totalGames = 4;
        Data.totalWin = 2;
        ScoreManager.Instance.playerOrder = 1;
        Data.lastShowInterstitialTime = Utils.CurrentTimeMillis() - 61000;
        ads.ShowIntersticialWhenGameEnd(Run);
        Assert.True(Utils.CurrentTimeMillis() - Data.lastShowInterstitialTime < 1000);

        // Moving the stored time back 30 s leaves about 30 elapsed, below 60. The second call must
        // not show the interstitial, so the time stays put, yet the action still runs and runs
        // reaches 2.
        var shownAt = Data.lastShowInterstitialTime -= 30000;
        ads.ShowIntersticialWhenGameEnd(Run);
        Assert.Equal(shownAt, Data.lastShowInterstitialTime);
        Assert.Equal(2, runs);
    }

    [Fact]
    public void CancelledRewardShowsTheInterstitialOnlyBeforeARewardedVideo() {
        ads.ShowInterstisialWhenCancelRewardInRoulette(Run);
        Assert.True(Data.lastShowInterstitialTime > 0);
        Data.lastShowInterstitialTime = 0;
        // After a rewarded video in the roulette, cancelling no longer shows an interstitial. runs
        // reaches 3: two cancels plus one reward.
        ads.ShowRewardBeforeSpineRoulette(Run, () => { });
        ads.ShowInterstisialWhenCancelRewardInRoulette(Run);
        Assert.Equal(0, Data.lastShowInterstitialTime);
        Assert.Equal(3, runs);
    }

    // The three fixed calls preload the next video; the generic one does not, so then the toast shows.
    [Fact]
    public void RewardCallsSucceedOnCloseAndTheToastShowsWhenNoVideoIsLoaded() {
        ads.ShowRewardWhenGetExtendLife(Run, () => { });
        ads.ShowRewardBeforeSpineRoulette(Run, () => { });
        ads.ShowRewardWhenDoubleExp(Run, () => { });
        ads.ShowRewardAd(Run, () => { }, "Test");
        Assert.Null(scene.Message.text);
        // The generic call before this one used up the preloaded video. This fifth call finds
        // none, so it shows the toast and runs stays at 4.
        ads.ShowRewardAd(Run, () => { }, "Test");
        Assert.Equal(4, runs);
        Assert.True(scene.Message.gameObject.activeSelf);
        Assert.Equal("The video is still loading, please try again later!", scene.Message.text);
    }
}
