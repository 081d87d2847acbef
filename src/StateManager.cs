using System;
using System.Reactive;
using System.Reactive.Subjects;
using HyperCasual;

/// <summary>
/// The game's states. ShiftTo makes a state current and fires its OnStart. The game enters Title on
/// the manager's first Update, after every Start has subscribed.
/// </summary>
public class StateManager : SingletonMonoBehaviour<StateManager> {
    public class State {
        public readonly string Name;
        internal readonly Subject<Unit> started = new Subject<Unit>();

        public State(string name) {
            Name = name;
        }

        public IObservable<Unit> OnStart {
            get { return started; }
        }
    }

    // Held by the scene's manager, so a new scene starts with no subscribers.
    private readonly State title = new State("Title");
    private readonly State matching = new State("Matching");
    private readonly State tournament = new State("Tournament");
    private readonly State countDown = new State("CountDown");
    private readonly State settingUI = new State("SettingUI");
    private readonly State skinUI = new State("SkinUI");
    private readonly State back = new State("Back");

    public static State Title { get { return Instance.title; } }
    public static State Matching { get { return Instance.matching; } }
    public static State Tournament { get { return Instance.tournament; } }
    public static State CountDown { get { return Instance.countDown; } }
    public static State SettingUI { get { return Instance.settingUI; } }
    public static State SkinUI { get { return Instance.skinUI; } }
    public static State Back { get { return Instance.back; } }

    public State Current { get; private set; }

    public void ShiftTo(State state) {
        Current = state;
        state.started.OnNext(Unit.Default);
    }

    private void Update() {
        if (Current == null) {
            ShiftTo(title);
        }
    }
}
