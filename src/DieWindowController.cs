/*
 * Handles the death window's buttons, and both resume time first. Exit loads the menu. Restart
 * reloads the saved game when the save belongs to the current level, and otherwise restarts the
 * level from scratch.
 */
using UnityEngine;

public class DieWindowController : MonoBehaviour
{
    public tk2dUIItem Restrart;
    public tk2dUIItem Exit;

    // Use this for initialization
	void Start ()
	{
	    Exit.OnClick += Exit_OnClick;
	    Restrart.OnClick += Restrart_OnClick;

	}

    void Exit_OnClick()
    {
        TimeExtension.ForceResume();
        LevelLoader.LoadLevel("Menu");
    }

    void Restrart_OnClick()
    {
        TimeExtension.ForceResume();
        if (PlayerPrefs.GetString("SaveGameLevel", string.Empty) == Application.loadedLevelName)
        {
            LevelLoader.LoadSave();
        }
        else
        {
            LevelLoader.LoadLevel(Application.loadedLevelName);
        }        
    }
}
