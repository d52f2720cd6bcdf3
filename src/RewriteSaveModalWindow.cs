/*
 * A confirmation dialog shown before starting a level would overwrite the existing save: Yes loads
 * the stored level, No closes it.
 */
using UnityEngine;

public class RewriteSaveModalWindow : ModalWindow
{
    public tk2dUIItem Yes;
    public tk2dUIItem No;

    public static RewriteSaveModalWindow Instance;

    private string _targetLevel;

    public void Awake()
    {
        Instance = this;
    }

    public void Start()
    {
        Yes.OnClick += () =>
        {
            LevelLoader.LoadLevel(this._targetLevel);
        };
        No.OnClick += () =>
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
        // _showedWindow is still the previously shown window at this point; its Escape watch is
        // stopped before base.ShowWindow closes it and records this window as shown.
        _showedWindow.StopBack();
        this._targetLevel = levelName;
        base.ShowWindow(true);
    }
}
