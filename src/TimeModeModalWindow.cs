/*
 * Modal window offered when arcade mode is unlocked: Story and Time both start the level,
 * differing only in the TimeMode flag they set, and Cancel closes the window. If a save exists,
 * either choice is first confirmed through the overwrite-save window.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class TimeModeModalWindow : ModalWindow
{
    public static TimeModeModalWindow Instance;

    public tk2dUIItem Story;
    public tk2dUIItem Time;
    public tk2dUIItem Cancel;

    private string _targetLevel;

    public void Awake()
    {
        Instance = this;
    }

    public void Start()
    {
        // When a save exists, TargetLevelName briefly holds the saved level, but the overwrite
        // window's Yes calls LevelLoader.LoadLevel, which replaces it with this window's target.
        Story.OnClick += () =>
        {
            TemporaryInformation.TimeMode = false;
            TemporaryInformation.TargetLevelName = PlayerPrefs.GetString("SaveGameLevel", string.Empty);
            if (TemporaryInformation.TargetLevelName == string.Empty)
            {
                LevelLoader.LoadLevel(this._targetLevel);
            }
            else
            {
                RewriteSaveModalWindow.Instance.ShowWindow(this._targetLevel);
            }
        };
        // Same flow as Story, with TimeMode set to true.
        Time.OnClick += () =>
        {
            TemporaryInformation.TimeMode = true;
            TemporaryInformation.TargetLevelName = PlayerPrefs.GetString("SaveGameLevel", string.Empty);
            if (TemporaryInformation.TargetLevelName == string.Empty)
            {
                LevelLoader.LoadLevel(this._targetLevel);
            }
            else
            {
                RewriteSaveModalWindow.Instance.ShowWindow(this._targetLevel);
            }
        };
        Cancel.OnClick += () =>
        {
            this.CloseWindow(true);
        };
    }

    public override void CloseWindow(bool addToStack = true)
    {
        // Restarts the Escape watch on whichever window the shared static field records as shown,
        // then runs the base close.
        _showedWindow.StartBack();
        base.CloseWindow(addToStack);
    }

    public void ShowWindow(string levelName)
    {
        // _showedWindow still holds the previously shown window here, so its Escape watch is
        // stopped before it is closed and replaced.
        _showedWindow.StopBack();
        this._targetLevel = levelName;
        base.ShowWindow(true);
    }
}
