using System;
using System.Reactive;
using System.Reactive.Subjects;
using HyperCasual;

/// <summary>
/// The game's states. They are made anew when the StateManager wakes, so a loaded scene keeps no
/// subscriber of an earlier one; Title is the first.
/// </summary>
public class StateManager : SingletonMonoBehaviour<StateManager>
{
    public class State
    {
        internal readonly Subject<Unit> started = new Subject<Unit>();

        /// <summary>Fires each time the game changes to this state.</summary>
        public IObservable<Unit> OnStart => started;
    }

    public static State Title { get; private set; }
    public static State CountDown { get; private set; }
    public static State InGame { get; private set; }
    public static State SkinUI { get; private set; }
    public static State SettingUI { get; private set; }
    public static State Back { get; private set; }

    private State now;

    protected override void Awake()
    {
        base.Awake();
        Title = new State();
        CountDown = new State();
        InGame = new State();
        SkinUI = new State();
        SettingUI = new State();
        Back = new State();
        now = Title;
    }

    public bool NowStateIs(State state)
    {
        return now == state;
    }

    public void ChangeState(State state)
    {
        now = state;
        state.started.OnNext(Unit.Default);
    }
}
