// The example host: it plays the engine's part. It builds the objects that the title scene would
// hold, calls each object's Start before its first Update and then Update once a frame, and takes
// the player's clicks as typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using HyperCasual;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Build order stays in the public lists: Opponents[0] is "Opponent 1", so the ai command's number
/// N picks Opponents[N - 1], and PrintStatus lists active widgets in the order Widgets got them.
/// </summary>
public class Scene {
    public readonly BallHolderController Player;
    public readonly List<AIInputWrapper> Opponents = new List<AIInputWrapper>();
    public readonly TitleUI Title;
    public readonly TutorialPanel Tutorial;
    public readonly RectTransform Finger;
    public readonly InputField NameField;
    public readonly Text Message;
    /// <summary>
    /// Keys are the words typed after click. Three of them (setting, previousReward and tournament)
    /// reuse TitleUI's own buttons, and the others are new Button objects made by Wire.
    /// </summary>
    public readonly Dictionary<string, Button> Buttons = new Dictionary<string, Button>();
    /// <summary>
    /// PrintStatus reports the activeSelf of these objects: one per TitleUI serialized field except
    /// the player link, plus the TitleUI, TutorialPanel and MessagePopup objects.
    /// </summary>
    public readonly List<GameObject> Widgets = new List<GameObject>();

    private readonly HashSet<GameObject> started = new HashSet<GameObject>();
    /// <summary>
    /// Holds the balls already reported as shot, so each one prints once and Count totals every
    /// shot seen so far.
    /// </summary>
    private readonly HashSet<SnowBall> shots = new HashSet<SnowBall>();

    public Scene() {
        // Empties the stub's object list, inactive objects included, so a singleton's
        // FindObjectOfType can't find an object left by an earlier Scene.
        foreach (var old in Object.FindObjectsOfType<GameObject>(true)) Object.Destroy(old);
        // A fixed step makes 30 frames one second, so a character at Speed 4 moves 4 / 30 ≈ 0.13
        // units a frame.
        Time.deltaTime = 1 / 30f;
        // These are made before the first frame so that Frames reaches them: on frame 1 their
        // Updates enter Title and load the remote config.
        new GameObject("StateManager").AddComponent<StateManager>();
        new GameObject("ConfigManager").AddComponent<ConfigManager>();

        // The arena: a 30 x 30 floor whose top lies at y = 0.
        var floor = new GameObject("Floor").AddComponent<BoxCollider>();
        // Physics.Raycast counts a box only when its layer bit is in the mask, so the floor
        // answers masks that include FieldCollider (layer 8 in the stub's table).
        floor.gameObject.layer = LayerMask.NameToLayer("FieldCollider");
        floor.center = new Vector3(0, -0.5f, 0);
        floor.size = new Vector3(30, 1, 30);

        Player = new GameObject("Player").AddComponent<BallHolderController>();
        new GameObject("GameRuleController").AddComponent<GameRuleController>().Player = Player;
        foreach (var position in new[] { new Vector3(8, 0, 8), new Vector3(-8, 0, 8), new Vector3(0, 0, -8) }) {
            // The input first, so that each frame the holder moves the way the brain has just chosen.
            var input = new GameObject("Opponent " + (Opponents.Count + 1)).AddComponent<AIInputWrapper>();
            input.gameObject.AddComponent<BallHolderController>().PlayerName = input.name;
            input.transform.position = position;
            Opponents.Add(input);
        }

        // TitleUI and its serialized widgets, one object each, named after the field.
        Title = Widget<TitleUI>("TitleUI");
        // Each non-public instance field marked [SerializeField] gets a value. A
        // BallHolderController field gets Player, a GameObject field gets the new object itself,
        // and any other type gets a component of that type, e.g. an InputField named
        // PlayerNameField.
        foreach (var field in typeof(TitleUI).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.IsDefined(typeof(SerializeField)))) {
            if (field.FieldType == typeof(BallHolderController)) {
                field.SetValue(Title, Player);
                continue;
            }
            var widget = new GameObject(field.Name);
            Widgets.Add(widget);
            field.SetValue(Title, field.FieldType == typeof(GameObject) ? widget : (object)widget.AddComponent(field.FieldType));
        }
        NameField = Serialized<InputField>(Title, "PlayerNameField");
        new GameObject("TournamentText").AddComponent<Text>().transform.parent = Serialized<Button>(Title, "tournamentButton").transform;
        Buttons["setting"] = Serialized<Button>(Title, "OpenSettingButton");
        Buttons["previousReward"] = Serialized<Button>(Title, "PreviousRewardButton");
        Buttons["tournament"] = Serialized<Button>(Title, "tournamentButton");
        // Wire adds to an existing entry, so "tournament" listens on TitleUI's own button. Names
        // not yet in Buttons get a standalone Button that is not in Widgets.
        Wire("start", Title.OnClickStartButton);
        Wire("skin", Title.OnClickSkinButton);
        Wire("tournament", Title.OnClickTournamentButton);
        Wire("adStart", Title.adStart);
        Wire("todayNotPrompt", Title.todayNotPromptClick);

        // The tutorial panel moves its finger; both it and the popup start hidden.
        Tutorial = Widget<TutorialPanel>("TutorialPanel");
        Finger = new GameObject("Finger").AddComponent<RectTransform>();
        Finger.parent = Tutorial.transform;
        Serialize(Tutorial.gameObject.AddComponent<TutorialMovement>(), "Finger", Finger);
        // The panel is hidden before the first frame, so Frames neither starts nor updates it
        // until it is shown.
        Tutorial.gameObject.SetActive(false);
        Wire("close", Tutorial.OnClickClose);
        var popup = Widget<MessagePopup>("MessagePopup");
        Message = popup.gameObject.AddComponent<Text>();
        Serialize(popup, "messageText", Message);
        popup.gameObject.SetActive(false);
    }

    private T Widget<T>(string name) where T : Component {
        var widget = new GameObject(name);
        Widgets.Add(widget);
        return (T)widget.AddComponent(typeof(T));
    }

    private void Wire(string name, UnityEngine.Events.UnityAction call) {
        if (!Buttons.ContainsKey(name)) Buttons[name] = new GameObject(name).AddComponent<Button>();
        Buttons[name].onClick.AddListener(call);
    }

    /// <summary>
    /// GetField searches the runtime type only, so a private field declared in a base class is not
    /// found and SetValue on null throws.
    /// </summary>
    private static void Serialize(object target, string field, object value) {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static T Serialized<T>(object target, string field) {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    public void Frames(int count) {
        for (var i = 0; i < count; i++) {
            // Objects made or shown since the last frame get Start here, before any Update of this
            // frame. ToArray records them all in started before the first Start runs.
            foreach (var go in Object.FindObjectsOfType<GameObject>().Where(started.Add).ToArray()) go.SendMessage("Start");
            // Objects created during this frame's Start calls are not in started, so they wait a
            // frame. activeSelf is checked again because an earlier Update can hide an object.
            foreach (var go in Object.FindObjectsOfType<GameObject>().Where(started.Contains)) {
                if (go.activeSelf) go.SendMessage("Update");
            }
        }
    }

    public void Command(string line) {
        // The line splits at most once, so the argument keeps its inner spaces: name TEXT may hold
        // them, and ai splits its two words itself.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        var argument = words.Length > 1 ? words[1] : "";
        int number;
        AIInputWrapper.AiType type;
        // A command whose guard fails drops to the shared case below and echoes its argument. name
        // has no guard, so even an empty name is set.
        switch (words.Length > 0 ? words[0] : "") {
            case "":
                return;
            case "frames" when int.TryParse(argument, out number) && number >= 0:
                Frames(number);
                PrintOpponents();
                break;
            case "click" when Buttons.ContainsKey(argument):
                Buttons[argument].onClick.Invoke();
                break;
            case "name":
                NameField.text = argument;
                Title.OnChangedName();
                break;
            case "state" when typeof(StateManager).GetProperty(argument, BindingFlags.Public | BindingFlags.Static) != null:
                StateManager.Instance.ShiftTo((StateManager.State)typeof(StateManager).GetProperty(argument).GetValue(null));
                break;
            // Enum.IsDefined is needed because Enum.TryParse also accepts a bare number such as 99
            // that names no member.
            case "ai" when argument.Split(' ').Length == 2 && int.TryParse(argument.Split(' ')[0], out number) && number >= 1 && number <= Opponents.Count
                    && Enum.TryParse(argument.Split(' ')[1], out type) && Enum.IsDefined(type):
                Opponents[number - 1].ChangeAI(type);
                break;
            case "frames": case "click": case "state": case "ai":
                Console.WriteLine("unknown " + words[0] + ": " + argument);
                return;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                return;
        }
        PrintStatus();
    }

    public void PrintStatus() {
        Console.WriteLine("state: " + StateManager.Instance.Current?.Name + " | lives: " + Player.LifeCount + " | name: " + Player.PlayerName + " | message: " + Message.text);
        Console.WriteLine("active: " + string.Join(", ", Widgets.Where(w => w.activeSelf).Select(w => w.name)));
        if (Tutorial.gameObject.activeSelf) Console.WriteLine("finger at " + Finger.localPosition);
    }

    private void PrintOpponents() {
        foreach (var opponent in Opponents) {
            var holder = opponent.GetComponent<BallHolderController>();
            Console.WriteLine(holder.PlayerName + " at " + opponent.transform.position + " heading " + opponent.Direction + " ball " + (holder.heldBall != null ? holder.heldBall.Size.ToString("F2") : "none"));
        }
        // A ball that no one holds has been shot.
        var held = Opponents.Select(o => o.GetComponent<BallHolderController>().heldBall).Append(Player.heldBall);
        // Inactive balls are not found, and shots.Add drops balls already printed, so each shot is
        // reported once, at the first frames command after its launch.
        foreach (var ball in Object.FindObjectsOfType<SnowBall>().Except(held).Where(shots.Add)) {
            Console.WriteLine("shot: ball of size " + ball.Size.ToString("F2") + " now at " + ball.transform.position);
        }
        Console.WriteLine("shots fired: " + shots.Count);
    }
}
