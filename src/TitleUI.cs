/*
 * Runs the title screen. On Start it loads the saved player name and the language-specific logo,
 * then subscribes to StateManager state starts so the title panel, life viewer, reward button and
 * try-skin button follow the game between Title, Matching, CountDown, SkinUI, Tournament and Back.
 * The start button sends the player through a confirm panel, the tutorial or an ad before
 * Matching. Player.LifeCount is shared state: Title start reads it, and ad rewards raise it. The
 * "not today" choice is a millisecond timestamp in UserDataManager data, checked with a same-day
 * test.
 */
using System;
using DG.Tweening;
using HyperCasual;
using HyperCasual.Storages;
using HyperCasual.User;
using NewLogic;
using NewLogic.api;
using NewLogic.config;
using NewLogic.tournament;
using NewLogic.ui;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using UserDataManager = HyperCasual.User.UserDataManager;
using Button = UnityEngine.UI.Button;
using Image = UnityEngine.UI.Image;

public class TitleUI : SingletonMonoBehaviour<TitleUI>
{
    [SerializeField] BallHolderController Player;
    [SerializeField] InputField PlayerNameField;
    [SerializeField] Image Blind;
    [SerializeField] GameObject TitleScene;
    [SerializeField] GameObject hasNewSkinIcon;
    [SerializeField] Button OpenSettingButton;
    [SerializeField] Button PreviousRewardButton;
    [SerializeField] GameObject ExtendLifeViewer;
    [SerializeField] GameObject confirmPanel;
    [SerializeField] GameObject todayNotPromptCheck;
    [SerializeField] Image logoImage;
    [SerializeField] Button tournamentButton;

    KeyValueStore dataStore;

    [SerializeField] GameObject tournamentRedPoint;
    [SerializeField] NewLogic.ui.TryNewSkinButton _tryNewSkinButton;

    [SerializeField] NewSkinPopup newSkinPopup;

    void Start()
    {
        Blind.gameObject.SetActive(true);
        TitleScene.SetActive(true);
        // OnChangedName writes through dataStore, so it depends on Start having run first.
        dataStore = KeyValueStore.Get("DefaultKVS");
        Player.PlayerName = dataStore.Get<string>("PlayerName");
        PlayerNameField.text = Player.PlayerName;
        // The button starts hidden, and only UpdateTournamentButton turns it on.
        tournamentButton.gameObject.SetActive(false);
        // For English only, the tournament label may shrink to fit its box.
        if ("en".Equals(AppConfig.Instance.lang))
            tournamentButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
        logoImage.sprite = Resources.Load<Sprite>("Lang/logo/" + AppConfig.Instance.logo);

        StateManager.Title.OnStart.Subscribe(_ =>
        {
            confirmPanel.SetActive(false);
            TitleScene.SetActive(true);
            Blind.gameObject.SetActive(false);
            gameObject.SetActive(true);
            hasNewSkinIcon.SetActive(SkinUI.Instance.HasUnusedSkin);
            // A held life shows the life viewer in place of the previous-reward button. The button
            // also needs the setting flag.
            bool useExtendLifeViewer = Player.LifeCount > 0;
            PreviousRewardButton.gameObject.SetActive(!useExtendLifeViewer &&
                                                      SettingManager.Instance.EnablePrevLifeSaverReward);
            ExtendLifeViewer.SetActive(useExtendLifeViewer);
            if (useExtendLifeViewer)
            {
                var position = ExtendLifeViewer.transform.position;
                // The viewer is lifted one unit, then tweened back to its old y over 1.2 s with an
                // elastic ease, so it drops into place.
                ExtendLifeViewer.transform.position = position + Vector3.up * 1f;
                ExtendLifeViewer.transform.DOMoveY(position.y, 1.2f).SetEase(Ease.OutElastic);
            }
            
            _tryNewSkinButton.gameObject.SetActive(true);
            _tryNewSkinButton.startAnimation();
            
            // While the tournament flag is set, reaching Title passes straight on to Tournament.
            if (GameRuleController.Instance.isTournament)
            {
                StateManager.Instance.ShiftTo(StateManager.Tournament);
            }
        });
        StateManager.Matching.OnStart.Subscribe(_ => { gameObject.SetActive(false); });
        StateManager.Tournament.OnStart.Subscribe(_ =>
        {
            
        });
        StateManager.CountDown.OnStart.Subscribe(_ => { TitleScene.SetActive(false); });

        OpenSettingButton.onClick.AddListener(() => { StateManager.Instance.ShiftTo(StateManager.SettingUI); });

        PreviousRewardButton.onClick.AddListener(() =>
        {
            Debug.Log("Abc");
            AdController.Instance.ShowRewardWhenGetExtendLife(() =>
                {
                    // A life is granted only while the player has none, so repeated reward
                    // callbacks cannot stack lives.
                    if (Player.LifeCount != 0) return;
                    var position = ExtendLifeViewer.transform.position;
                    ExtendLifeViewer.transform.position = position + Vector3.up * 1f;
                    ExtendLifeViewer.SetActive(true);
                    ExtendLifeViewer.transform.DOMoveY(position.y, 1.2f).SetEase(Ease.OutElastic);
                    Player.LifeCount++;
                    PreviousRewardButton.gameObject.SetActive(false);
                },
                () => { });
        });

        StateManager.SkinUI.OnStart.Subscribe(unit => { 
            _tryNewSkinButton.stopAnimation();
            _tryNewSkinButton.gameObject.SetActive(false);
        });
        StateManager.Tournament.OnStart.Subscribe(unit => { 
            _tryNewSkinButton.stopAnimation();
            _tryNewSkinButton.gameObject.SetActive(false);
        });

        StateManager.Back.OnStart.Subscribe(unit => { SkinManager.Instance.ResetSkin(); });
    }

    public void OnClickStartButton()
    {
        UserDataManager udm = SettingsObject<UserDataManager>.Instance;
        // The confirm panel appears only when all three hold. For example, LifeCount 0, two
        // straight failures and a mark set yesterday show the panel. A mark set today starts the
        // game directly.
        if (Player.LifeCount <= 0 && ScoreManager.Instance.continuousFailTimes >= 2 &&
            !NewLogic.Utils.isSameDay(udm.Data.startGameNotPromptTime))
        {
            _tryNewSkinButton.stopAnimation();
            // The mark is not from today at this point, so the checkbox starts unchecked.
            todayNotPromptCheck.SetActive(false); 
            confirmPanel.SetActive(true);
            return;
        }

        startGame();
    }

    /**
     * 显示游戏教程
     */
    public void startGame()
    {
        startGame(false);
    }

    /**
     * 继续游戏
     */
    public void startGame(bool skipTutorial)
    {
        // With false, only the tutorial panel opens. Only the true path hides the confirm panel,
        // clears the tournament flag and enters Matching.
        if (!skipTutorial)
        {
            TutorialPanel.Instance.Show();
            return;
        }

        confirmPanel.SetActive(false);
        GameRuleController.Instance.isTournament = false;
        StateManager.Instance.ShiftTo(StateManager.Matching);
    }

    public void adStart()
    {
        // A rewarded ad adds one life before startGame(), which opens the tutorial. The empty
        // failure callback leaves the screen as it is.
        AdController.Instance.ShowRewardAd(() =>
        {
            Player.LifeCount++;
            startGame();
        }, () => { }, "HomePromptLife");
    }

    public void todayNotPromptClick()
    {
        UserDataManager udm = SettingsObject<UserDataManager>.Instance;
        // Toggles the mark. If it was set today, it is cleared to 0 and unchecked. Otherwise it is
        // stamped with the current time and checked. The data is saved either way.
        if (NewLogic.Utils.isSameDay(udm.Data.startGameNotPromptTime))
        {
            todayNotPromptCheck.SetActive(false);
            udm.Data.startGameNotPromptTime = 0;
        }
        else
        {
            todayNotPromptCheck.SetActive(true);
            udm.Data.startGameNotPromptTime = NewLogic.Utils.CurrentTimeMillis();
        }

        udm.SaveData();
    }

    public void OnChangedName()
    {
        Player.PlayerName = PlayerNameField.text;
        dataStore.Set("PlayerName", Player.PlayerName);
    }

    public void OnClickSkinButton()
    {
        StateManager.Instance.ShiftTo(StateManager.SkinUI);
    }

    public void OnClickTournamentButton()
    {
        StateManager.Instance.ShiftTo(StateManager.Tournament);
    }

    private void Update()
    {
        // Checked every frame. The red point shows whenever the tournament challenge is not on
        // cooldown.
        tournamentRedPoint.SetActive(!TournamentUI.Instance.isChallengeCD());
    }
    
    public void UpdateTournamentButton()
    {
        // A missing config counts as tournaments off.
        if (ConfigManager.Instance.GetConfig() != null && ConfigManager.Instance.GetConfig().tournamentOn)
            tournamentButton.gameObject.SetActive(true);
        else
            tournamentButton.gameObject.SetActive(false);
    }
}
