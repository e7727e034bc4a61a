/*
 * Implements a small state machine driven by callbacks. Each fState holds optional Enter, Run and
 * Exit callbacks and skips any that are null. FuncStateMachine maps keys to states. ChangeState
 * exits the current state, then enters the state registered for the new key, and UpdateState runs
 * the current state's Run, typically once per frame.
 */
using System.Collections.Generic;

public delegate void fDelegate();

public class fState
{
    fDelegate _Enter;
    fDelegate _Run;
    fDelegate _Exit;

    private fState() { }

    public fState( fDelegate run )
    {
        this._Run = run;
    }

    public fState( fDelegate enter, fDelegate run, fDelegate exit )
    {
        this._Enter = enter;
        this._Run = run;
        this._Exit = exit;
    }

    public void Enter() { if (_Enter != null) _Enter(); }
    public void Run() { if ( _Run != null ) _Run(); }
    public void Exit() { if ( _Exit != null ) _Exit(); }
}

public class FuncStateMachine<T_STATE>
{
    private fState mkCurrentState;
    private T_STATE mkCurrentKey = default(T_STATE);

    private Dictionary<T_STATE, fState> mkStates = new Dictionary<T_STATE, fState>();

    public FuncStateMachine()
    {
    }

    public void AddState( T_STATE aKey, fState akState )
    {
        // Dictionary.Add throws when the key is already registered, so each key can be added only
        // once.
        mkStates.Add( aKey, akState );
    }

    public void AddState( T_STATE eState, fDelegate enter, fDelegate run, fDelegate exit )
    {
        this.mkStates.Add( eState, new fState(enter, run, exit) );
    }

    public void ChangeState( T_STATE inputeState )
    {
        // The key is stored before the lookup, so for an unregistered key GetCurrentState still
        // reports it even though no state is active.
        mkCurrentKey = inputeState;
        if (mkCurrentState != null)
        {
            // Changing to the same key still runs Exit and then Enter again.
            mkCurrentState.Exit();
            mkCurrentState = null;
        }
        fState newState = null;

        mkStates.TryGetValue( inputeState, out newState );
        if ( newState != null )
        {
            mkCurrentState = newState;
            mkCurrentState.Enter();
        }
    }

    public T_STATE GetCurrentState()
    {
        return mkCurrentKey;
    }

    public void UpdateState()
    {
        if ( mkCurrentState != null)
        {
            mkCurrentState.Run();
        }
    }
}
