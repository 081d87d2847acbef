/*
 * Tests the title screen through the scene helper. Shown looks up a widget by name, Click invokes
 * a named button's onClick listeners directly, and Data reads the stored user data. Each test sets
 * lives, the failure streak or the opt-out time, then clicks or advances frames. It then checks
 * which widgets are active and which state the state manager holds.
 */
using HyperCasual;
using HyperCasual.Ads;
using HyperCasual.User;
using NewLogic;
using UnityEngine;
using Xunit;

public class TitleTests {
    private readonly Scene scene = new Scene();

    private UserData Data => SettingsObject<UserDataManager>.Instance.Data;

    /// <summary>
    /// List.Find returns null for an unknown name, so a wrong widget name fails with a null
    /// reference rather than a false.
    /// </summary>
    private bool Shown(string widget) => scene.Widgets.Find(w => w.name == widget).activeSelf;

    private void Click(string button) => scene.Buttons[button].onClick.Invoke();

    [Fact]
    public void TitleShowsOnTheFirstFrameWithTheSavedName() {
        // The tick count makes the name differ on each run, so the check can't pass on a name
        // saved by an earlier run.
        var name = "Ann " + System.Environment.TickCount64;
        scene.Frames(1);
        scene.Command("name " + name);
        // A second Scene must show the saved name after its first frame, which proves the name
        // persisted.
        var next = new Scene();
        next.Frames(1);
        Assert.Equal(name, next.NameField.text);
        Assert.Same(StateManager.Title, StateManager.Instance.Current);
        Assert.False(next.Widgets.Find(w => w.name == "Blind").activeSelf);
        Assert.True(next.Widgets.Find(w => w.name == "TitleScene").activeSelf);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void TitleShowsTheLifeViewerWithLivesElseThePreviousReward(int lives, bool viewer) {
        // Lives are set before the first frame so the title sees them when it first appears.
        scene.Player.LifeCount = lives;
        scene.Frames(1);
        Assert.Equal(viewer, Shown("ExtendLifeViewer"));
        Assert.Equal(!viewer, Shown("PreviousRewardButton"));
    }

    [Fact]
    public void TutorialFingerMovesAndClosingItStartsMatching() {
        scene.Frames(1);
        Click("start");
        // Ten frames give the tutorial finger time to move away from its start.
        scene.Frames(10);
        Assert.NotEqual(Vector3.zero, scene.Finger.localPosition);
        // Closing the tutorial hides both the tutorial and the title and moves the game to
        // Matching.
        Click("close");
        Assert.False(scene.Tutorial.gameObject.activeSelf);
        Assert.False(scene.Title.gameObject.activeSelf);
        Assert.Same(StateManager.Matching, StateManager.Instance.Current);
    }

    // With no lives after two failures in a row the confirm panel asks first, unless opted out today.
    [Theory]
    [InlineData(0, 2, false, true)]
    [InlineData(1, 2, false, false)]
    [InlineData(0, 1, false, false)]
    [InlineData(0, 2, true, false)]
    public void StartAsksFirstOnlyWithoutLivesAfterFailuresAndNoOptOutToday(int lives, int failures, bool optedOut, bool asks) {
        scene.Frames(1);
        scene.Player.LifeCount = lives;
        ScoreManager.Instance.continuousFailTimes = failures;
        // The current time counts as today for the opt-out, and zero means no opt-out.
        Data.startGameNotPromptTime = optedOut ? Utils.CurrentTimeMillis() : 0;
        Click("start");
        // Only the first row asks: no lives, two failures, no opt-out. One life, one failure or an
        // opt-out today each go straight to the tutorial.
        Assert.Equal(asks, Shown("confirmPanel"));
        Assert.Equal(!asks, scene.Tutorial.gameObject.activeSelf);
        Assert.Equal(!asks, Shown("todayNotPromptCheck"));
    }

    [Fact]
    public void TodayNotPromptTogglesTheOptOutAndSavesIt() {
        Data.startGameNotPromptTime = 0;
        Click("todayNotPrompt");
        Assert.True(Utils.isSameDay(Data.startGameNotPromptTime));
        // Toggling on stores today's time and writes it into the saved "UserData" string. The next
        // click clears it back to zero.
        Assert.Contains(Data.startGameNotPromptTime.ToString(), PlayerPrefs.GetString("UserData"));
        Click("todayNotPrompt");
        Assert.Equal(0, Data.startGameNotPromptTime);
        Assert.False(Shown("todayNotPromptCheck"));
    }

    [Fact]
    public void RewardedVideosForLivesAddALife() {
        // The preload makes a rewarded video ready for both clicks below.
        SettingsObject<AdManager>.Instance.preloadRewardAd();
        scene.Frames(1);
        // The previous-reward video raises lives from 0 to 1, and the title swaps that button for
        // the life viewer.
        Click("previousReward");
        Assert.Equal(1, scene.Player.LifeCount);
        Assert.True(Shown("ExtendLifeViewer"));
        Assert.False(Shown("PreviousRewardButton"));
        // The adStart video adds a second life and goes straight on to the tutorial.
        Click("adStart");
        Assert.Equal(2, scene.Player.LifeCount);
        Assert.True(scene.Tutorial.gameObject.activeSelf);
    }

    [Fact]
    public void TournamentButtonShowsOnlyWhileTheRemoteConfigTurnsTournamentsOn() {
        scene.Frames(1);
        Assert.True(Shown("tournamentButton"));
        ConfigManager.Instance.GetConfig().tournamentOn = false;
        // The button is refreshed by this explicit call after the flag is turned off.
        scene.Title.UpdateTournamentButton();
        Assert.False(Shown("tournamentButton"));
    }
}
