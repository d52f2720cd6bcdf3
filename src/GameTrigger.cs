/*
 * Fires a list of actions when invoked, gated by an optional cooldown, a one-time flag and a
 * random roll. The roll's chance comes from the trigger's own source (a constant, a constant per
 * stage, or a curve over stage time) multiplied by GlobalChanceController.CurrentMultiplier. That
 * controller is a scene singleton holding the current stage and when it began. Outside time mode,
 * stage-based lookups give 1.0 until its Start enters stage 0. Both classes save their state as
 * JSON through LitJson.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class GameTrigger: MonoBehaviour, IUniversalAction, ISaveable, IGameAction<EmptyParameter>
{
    /// <summary>
    /// Run in list order on each successful firing; the base TriggerParameter.Invoke does nothing,
    /// so only subclasses act.
    /// </summary>
    [SerializeField]
    public List<TriggerParameter> Actions = new List<TriggerParameter>();

    public TriggerType TriggerType;

    /// <summary>
    /// Chance for ConstantChanse when ChancePerStage is off; magnitudes under 0.01 never fire and
    /// skip the roll.
    /// </summary>
    public float TriggerChanceConstant = 1.0f;

    /// <summary>
    /// Makes ConstantChanse read TriggerChanceConstants and the curve mode read
    /// TriggerChanceCurves, both indexed by the current stage.
    /// </summary>
    public bool ChancePerStage;

    /// <summary>
    /// One chance per stage; a stage with no entry rolls against 1.0.
    /// </summary>
    [SerializeField]
    public List<float> TriggerChanceConstants = new List<float>();

    /// <summary>
    /// Defaults to a flat 1.0 curve across 0 to 60 seconds of stage time, so an unedited curve
    /// trigger depends only on the global multiplier.
    /// </summary>
    [SerializeField]
    public TriggerChanceCurve TriggerChanceCurve = new TriggerChanceCurve()
    {
        ChanceCurve = new AnimationCurve(new Keyframe()
        {
            time = 0,
            value = 1.0f
        },
        new Keyframe()
        {
            time = 1,
            value = 1.0f
        }),
        FinishTime = 60
    };

    [SerializeField]
    public List<TriggerChanceCurve> TriggerChanceCurves = new List<TriggerChanceCurve>();

    public bool OneTime;

    /// <summary>
    /// Cooldown is measured from the last successful firing; calls whose roll fails do not restart
    /// it.
    /// </summary>
    public bool NeedCooldown;

    public float Cooldown;

    protected float _triggerTime;

    protected bool _triggered;

    #region Interface implementation

    [SerializeField]
    public string Name;

    [SerializeField, HideInInspector]
    private string _textId;

    private Guid _id;

    /// <summary>
    /// Only a successful roll marks the trigger fired and records the time, so every call that
    /// passes the first two guards rolls again.
    /// </summary>
    public virtual void Invoke()
    {
        // Cooldown applies only when NeedCooldown is set.
        if(NeedCooldown && Time.timeSinceLevelLoad - _triggerTime < Cooldown)
        {
            return;
        }

        if(OneTime && _triggered)
        {
            return;
        }

        if (CanInvokeTrigger())
        {
            // Recorded before the actions run, so an action that invokes this trigger again
            // already meets the updated one-time and cooldown guards.
            _triggered = true;

            _triggerTime = Time.timeSinceLevelLoad;

            foreach (TriggerParameter action in Actions)
            {
                action.Invoke();
            }
        }
    }

    /// <summary>
    /// Rolls a uniform number from 0 to 1 and fires when it falls below the mode's chance times the
    /// global multiplier; a failed roll falls through to the final false.
    /// </summary>
    public bool CanInvokeTrigger()
    {
        if (TriggerType == TriggerType.Always)
        {
            return true;
        }

        if (TriggerType == TriggerType.ConstantChanse)
        {
            if (!ChancePerStage)
            {
                if (Math.Abs(TriggerChanceConstant) < 0.01f)
                {
                    return false;
                }

                float chance = UnityEngine.Random.Range(0.0f, 1.0f);

                // Example: constant 0.5 and multiplier 0.8 give 0.4, so a roll of 0.3 fires and a
                // roll of 0.6 does not.
                if (chance < TriggerChanceConstant*GlobalChanceController.CurrentMultiplier)
                {
                    return true;
                }
            }
            else
            {
                float triggerChanceConstant = 0.0f;
                
                // Time mode ignores stages and reads the first chance, as the curve branch does.
                // Otherwise CurrentStage is -1 until the controller's Start runs, which rolls 1.0
                // as a stage past the list does.
                int stage = TemporaryInformation.TimeMode ? 0 : GlobalChanceController.CurrentStage;
                if(stage < 0 || TriggerChanceConstants.Count <= stage)
                {
                   triggerChanceConstant = 1.0f;
                }
                else
                {
                    triggerChanceConstant = TriggerChanceConstants[stage];
                }

                float chance = UnityEngine.Random.Range(0.0f, 1.0f);

                if (chance < triggerChanceConstant*GlobalChanceController.CurrentMultiplier)
                {
                    return true;
                }
            }
        }

        if (TriggerType == TriggerType.ChanceBetweenCurvesOverTime)
        {
            float chance = GetCurrentCurveChance();

            float globalChance = UnityEngine.Random.Range(0.0f, 1.0f);

            if (globalChance < chance* GlobalChanceController.CurrentMultiplier)
            {
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Outside time mode the curve input is clamped: before StartTime it reads position 0, after
    /// FinishTime position 1, and in between the fraction of the window that has elapsed.
    /// </summary>
    public float GetCurrentCurveChance()
    {
        if (ChancePerStage)
        {
            if (TemporaryInformation.TimeMode)
            {
                // With no curves at all the chance stays at 1.0.
                if (TriggerChanceCurves.Count <= 0)
                {
                    return 1.0f;
                }

                // Here the fraction comes from level time without the clamping used below.
                float t = (GlobalChanceController.CurrentTime - TriggerChanceCurves[0].StartTime)/(TriggerChanceCurves[0].FinishTime - TriggerChanceCurves[0].StartTime );

                return TriggerChanceCurves[0].ChanceCurve.Evaluate(t);
            }

            // Out-of-range stages, -1 included, read 1.0 without evaluating any curve.
            if (GlobalChanceController.CurrentStage < 0 || GlobalChanceController.CurrentStage >= TriggerChanceCurves.Count)
            {
                return 1.0f;
            }

            var controller = TriggerChanceCurves[GlobalChanceController.CurrentStage];

            if (GlobalChanceController.CurrentTime < controller.StartTime)
            {
                return controller.ChanceCurve.Evaluate(0);
            }

            if (GlobalChanceController.CurrentTime > controller.FinishTime)
            {
                return controller.ChanceCurve.Evaluate(1.0f);
            }

            // The fraction is the time into the window; for StartTime 10, FinishTime 30 and time 20
            // it evaluates at 0.5.
            float time = (GlobalChanceController.CurrentTime - controller.StartTime)/( controller.FinishTime - controller.StartTime);

            return controller.ChanceCurve.Evaluate(time);
        }
        else
        {
            // Example with the default curve: at 90 seconds into the stage, past FinishTime 60, it
            // reads position 1.
            if (GlobalChanceController.CurrentTime < TriggerChanceCurve.StartTime)
            {
                return TriggerChanceCurve.ChanceCurve.Evaluate(0);
            }

            if (GlobalChanceController.CurrentTime > TriggerChanceCurve.FinishTime)
            {
                return TriggerChanceCurve.ChanceCurve.Evaluate(1.0f);
            }

            float time = (GlobalChanceController.CurrentTime - TriggerChanceCurve.StartTime) / (TriggerChanceCurve.FinishTime - TriggerChanceCurve.StartTime);

            return TriggerChanceCurve.ChanceCurve.Evaluate(time);
        }
    }
    #endregion

    public void Invoke(ITriggerParameter<EmptyParameter> parameter)
    {
        Invoke();
    }

    public Type ActionType
    {
        get { return typeof (EmptyParameter); }
    }

    public Guid Id 
    {
        get
        {
            if (_id == Guid.Empty &&
                !String.IsNullOrEmpty(_textId))
            {
                _id = new Guid(_textId);
            }

            return _id;
        }
    }

    /// <summary>
    /// Each call replaces the id, and the text copy keeps it across Unity serialization.
    /// </summary>
    public void Generate()
    {
        _id = Guid.NewGuid();

        _textId = Id.ToString();
    }

    /// <summary>
    /// Restores the fired flag and rebuilds the cooldown start from the saved elapsed time; a fired
    /// one-time trigger also disables the component.
    /// </summary>
    public virtual void Deserialize(string node)
    {
       TriggerFormat format = LitJson.JsonMapper.ToObject<TriggerFormat>(node);

        _triggered = format.Invoked;

        // Example: saved 5 seconds after firing and loaded at level time 2, _triggerTime becomes
        // -3, so a 10 second cooldown ends at 7.
        _triggerTime = Time.timeSinceLevelLoad - format.CooldownTime;

        if (_triggered && OneTime)
        {
            enabled = false;
        }
    }

    public virtual string Serialize()
    {
        // CooldownTime is the time elapsed since the last firing, not the time remaining.
        TriggerFormat format = new TriggerFormat()
        {
            Invoked = _triggered,
            CooldownTime = Time.timeSinceLevelLoad -_triggerTime
        };

        string json = LitJson.JsonMapper.ToJson(format);

        return json;
    }

    protected class TriggerFormat
    {
        public bool Invoked { get; set; }
        public float CooldownTime { get; set; }
    }
}

public enum TriggerType
{
    Always,
    ConstantChanse,
    ChanceBetweenCurvesOverTime
}

/// <summary>
/// A chance curve over a time window in seconds of CurrentTime; the curve itself is read over
/// positions 0 to 1.
/// </summary>
[Serializable]
public class TriggerChanceCurve
{
    public AnimationCurve ChanceCurve;

    public float FinishTime;

    public float StartTime;
}

/// <summary>
/// Scene-wide singleton that tracks the current stage and its start time and supplies the global
/// chance multiplier from GlobalChances.
/// </summary>
public class GlobalChanceController: MonoBehaviour, IUniversalAction, ISaveable, IGameAction<IntegerParameter>
{
    /// <summary>
    /// Creates a bare controller on first access if no scene copy has woken yet. That copy has no
    /// chances or task text, so its multiplier is 1.0.
    /// </summary>
    public static GlobalChanceController Instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject("GlobalChanceController");

                _instance = go.AddComponent<GlobalChanceController>();
            }

            return _instance;
        }
    }

    public static float CurrentMultiplier
    {
        get { return Instance.GetCurrentChance(); }
    }

    public static int CurrentStage
    {
        get { return Instance._currentStage; }
    }

    public static float CurrentTime
    {
        // The time spent in the current stage (in time mode, since the level loaded); chance
        // curves evaluate against this value.
        get { return Time.timeSinceLevelLoad - Instance._stageStartTime; }
    }

    public static string CurrentTask
    {
        get
        {
            if (Instance.TaskTextPerStage == null || Instance._currentStage < 0 || Instance.TaskTextPerStage.Length <= Instance._currentStage)
                return string.Empty;
            return Instance.TaskTextPerStage[Instance._currentStage];
        }
    }

    #region Singleton Pattern
    
    private static GlobalChanceController _instance;

    /// <summary>
    /// The first controller to wake keeps the slot; any later one destroys its whole GameObject.
    /// </summary>
    public void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    #endregion

    public int LevelId;

    public string[] TaskTextPerStage;

    /// <summary>
    /// Raises the stored progress to this LevelId and calls Save, then enters stage 0, which
    /// outside time mode also starts the stage clock.
    /// </summary>
    public void Start()
    {
        if (PlayerInformation.SharedInformation.CurrentStage < LevelId)
        {
            PlayerInformation.SharedInformation.CurrentStage = LevelId;
            PlayerInformation.SharedInformation.Save(true);   
        }

        StartStage(0);
    }

    public TriggerChanceCurve[] GlobalChances = new TriggerChanceCurve[0];

    private int _currentStage = -1;

    private float _stageStartTime;

    /// <summary>
    /// Same shape as GameTrigger.GetCurrentCurveChance: time mode reads the first entry, otherwise
    /// it reads the stage's curve with its input clamped to the window.
    /// </summary>
    public float GetCurrentChance()
    {
        if (TemporaryInformation.TimeMode)
        {
            if (GlobalChances.Length <= 0)
            {
                return 1.0f;
            }

            float t = (CurrentTime - GlobalChances[0].StartTime) / (GlobalChances[0].FinishTime - GlobalChances[0].StartTime);

            return GlobalChances[0].ChanceCurve.Evaluate(t);
        }

        if (_currentStage < 0 || _currentStage >= GlobalChances.Length)
        {
            return 1.0f;
        }

        var controller = GlobalChances[_currentStage];

        if (CurrentTime < controller.StartTime)
        {
            return controller.ChanceCurve.Evaluate(0);
        }

        if (CurrentTime > controller.FinishTime)
        {
            return controller.ChanceCurve.Evaluate(1.0f);
        }

        float time = (CurrentTime - controller.StartTime) / (controller.FinishTime - controller.StartTime);

        return controller.ChanceCurve.Evaluate(time);     
    }

    /// <summary>
    /// Stages only move forward: after stage 2, StartStage(1) or StartStage(2) does nothing, and
    /// time mode ignores every call. A new stage restarts CurrentTime and passes its task text to
    /// ShowTextAction.
    /// </summary>
    public void StartStage(int stage, bool forceText = true)
    {
        if(TemporaryInformation.TimeMode)
        {
            return;
        }

        if(_currentStage >= stage)
        {
            return;
        }

        _currentStage = stage;

        _stageStartTime = Time.timeSinceLevelLoad;

        ShowTextAction.Instance.Invoke(CurrentTask, 3.0f, Color.white, forceText);
    }

    #region Interface Implementation

    [HideInInspector]
    [SerializeField]
    private string _textId;

    private Guid _id;

    public void Invoke(ITriggerParameter<IntegerParameter> parameter)
    {
        StartStage(parameter.Parameter.Value);
    }

    public Type ActionType
    {
        get { return typeof (IntegerParameter); }
    }

    public Guid Id
    {
        get
        {
            if(_id == Guid.Empty &&
                !String.IsNullOrEmpty(_textId))
            {
                _id = new Guid(_textId);
            }

            return _id;
        }
    }

    public void Generate()
    {
        _id = Guid.NewGuid();

        _textId = Id.ToString();
    }

    /// <summary>
    /// Goes through StartStage, so a restored stage applies only if it is higher than the current
    /// one, restarts the stage clock at load time and shows its text again.
    /// </summary>
    public virtual void Deserialize(string node)
    {
        StageFormat format = LitJson.JsonMapper.ToObject<StageFormat>(node);

        StartStage(format.Stage);
    }

    public virtual string Serialize()
    {

        StageFormat format = new StageFormat()
        {
            Stage = _currentStage
        };

        string json = LitJson.JsonMapper.ToJson(format);

        return json;
    }

    protected class StageFormat
    {
        public int Stage { get; set; }
    }
    #endregion
}
