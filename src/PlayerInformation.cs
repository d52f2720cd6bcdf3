using UnityEngine;

/// <summary>
/// The player's lasting progress and settings, read from PlayerPrefs on first use.
/// </summary>
public class PlayerInformation
{
    private const string CurrentStageKey = "CurrentStage";
    private const string ControlTypeKey = "ControlType";
    private const string LookSensKey = "LookSens";
    private const string InvertLookKey = "InvertLook";
    private const string LaunchedKey = "Launched";

    private static PlayerInformation _sharedInformation;

    public static PlayerInformation SharedInformation
    {
        get
        {
            if (_sharedInformation == null)
            {
                _sharedInformation = new PlayerInformation();
            }

            return _sharedInformation;
        }
    }

    public int CurrentStage { get; set; }
    public int ControlType { get; set; }

    /// <summary>
    /// From 1 to 3.
    /// </summary>
    public float LookSens { get; set; }
    public bool InvertLook { get; set; }

    /// <summary>
    /// True only during the first run of the game on this device.
    /// </summary>
    public bool FirstLaunch { get; private set; }

    private PlayerInformation()
    {
        CurrentStage = PlayerPrefs.GetInt(CurrentStageKey, 0);
        ControlType = PlayerPrefs.GetInt(ControlTypeKey, 0);
        LookSens = PlayerPrefs.GetFloat(LookSensKey, 2f);
        InvertLook = PlayerPrefs.GetInt(InvertLookKey, 0) == 1;

        // The flag is stored on the first run, so every later run finds it.
        FirstLaunch = !PlayerPrefs.HasKey(LaunchedKey);
        if (FirstLaunch)
        {
            PlayerPrefs.SetInt(LaunchedKey, 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Writes the values to PlayerPrefs; with flush, also writes PlayerPrefs to disk now.
    /// </summary>
    public void Save(bool flush)
    {
        PlayerPrefs.SetInt(CurrentStageKey, CurrentStage);
        PlayerPrefs.SetInt(ControlTypeKey, ControlType);
        PlayerPrefs.SetFloat(LookSensKey, LookSens);
        PlayerPrefs.SetInt(InvertLookKey, InvertLook ? 1 : 0);
        if (flush)
        {
            PlayerPrefs.Save();
        }
    }
}
