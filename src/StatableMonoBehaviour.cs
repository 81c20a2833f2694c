/*
 * Base component with a three-level state machine stored as ints: a mode, a state within the mode,
 * and a phase within the state. Each setter records the previous value and resets its own timer
 * and the levels below it. Setting Mode clears ModeTime, State and Phase; setting State clears
 * StateTime and Phase; setting Phase clears its time. The timers are only reset here and never
 * advanced, so subclasses must add frame time to them themselves.
 */
using UnityEngine;

public class StatableMonoBehaviour : MonoBehaviour {

    #region "Mode"
    /// <summary>
    /// モード
    /// </summary>
    int mode;
    /// <summary>
    /// モードのプロパティ
    /// </summary>
    public int Mode
    {
        get
        {
            return mode;
        }
        set
        {
			// This runs even when the same value is assigned, so reassigning the current mode
			// still resets everything below it.
			LastMode = mode;
            mode = value;
            ModeTime = 0;
            // The State setter sets Phase to 0 first, and then the next line sets it again. After
            // a Mode change, LastPhase is therefore 0, not the phase that was active before.
            State = 0;
            Phase = 0;
        }
    }

    public void NextMode()
    {
        // This goes through the setter, so it has the full reset effect. There is no upper bound
        // on the value.
        Mode++;
    }
    
    /// <summary>
    /// モードの開始からの時間 = 状態が変わっても継続される
    /// </summary>
    float modeTime;
    /// <summary>
    /// 状態の開始からの時間のプロパティ
    /// </summary>
    public float ModeTime
    {
        get
        {
            return modeTime;
        }
        set
        {
            modeTime = value;
        }
    }

    /// <summary>
    /// 前回の状態
    /// </summary>
    int lastMode;
	/// <summary>
	/// 前回の状態のプロパティ
	/// </summary>
	public int LastMode
	{
		get
		{
			return lastMode;
		}
		private set
		{
			lastMode = value;
		}
	}
    #endregion "Mode"

    #region "State"
    /// <summary>
    /// 状態（遷移シーケンス）
    /// </summary>
    int state;
    /// <summary>
    /// 状態のプロパティ
    /// </summary>
    public int State
    {
        get
        {
            return state;
        }
        set
        {
            // As with Mode, the old value is recorded even if it equals the new one.
            LastState = state;
            state = value;
            StateTime = 0;
            Phase = 0;
        }
    }

    public void NextState()
    {
        State++;
    }
    
    /// <summary>
    /// 状態の開始からの時間
    /// </summary>
    float stateTime;
    /// <summary>
    /// 状態の開始からの時間のプロパティ
    /// </summary>
    public float StateTime
    {
        get
        {
            return stateTime;
        }
        set
        {
            stateTime = value;
        }
    }

    /// <summary>
    /// 前回の状態
    /// </summary>
    int lastState;
    /// <summary>
    /// 前回の状態のプロパティ
    /// </summary>
    public int LastState
    {
        get
        {
            return lastState;
        }
        private set
        {
            lastState = value;
        }
    }
    #endregion

    #region "Phase"
    /// <summary>
    /// フェーズ（フラグ）
    /// </summary>
    int phase;
    /// <summary>
    /// フェーズのプロパティ
    /// </summary>
    public int Phase
    {
        get
        {
            return phase;
        }
        set
        {
            LastPhase = phase;
            phase = value;
            // This writes the field directly, which has the same effect as PhaseTime = 0.
            phaseTime = 0;
        }
    }

    public void NextPhase()
    {
        Phase++;
    }
    
    /// <summary>
    /// フェーズの開始からの時間
    /// </summary>
    float phaseTime;
    /// <summary>
    /// フェーズの開始からの時間のプロパティ
    /// </summary>
    public float PhaseTime
    {
        get
        {
            return phaseTime;
        }
        set
        {
            phaseTime = value;
        }
    }

    /// <summary>
    /// 前回のフェーズ
    /// </summary>
    int lastPhase;
    /// <summary>
    /// 前回のフェーズのプロパティ
    /// </summary>
    public int LastPhase
    {
        get
        {
            return lastPhase;
        }
        private set
        {
            lastPhase = value;
        }
    }
    #endregion
}
