using UnityEngine;

/// <summary>
/// Asks whether to quit; Window.Back opens it when the history is empty.
/// </summary>
public class CloseModalWindow : ModalWindow
{
    public tk2dUIItem Yes;
    public tk2dUIItem No;

    public static CloseModalWindow Instance;

    public void Awake()
    {
        Instance = this;
    }

    public void Start()
    {
        Yes.OnClick += () =>
        {
            Application.Quit();
        };
        No.OnClick += () =>
        {
            this.CloseWindow(true);
        };
    }
}
