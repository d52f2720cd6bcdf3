/*
 * Routes level changes through a loader scene, leaving the target level and a load-save flag in
 * TemporaryInformation for that scene to read.
 */
using UnityEngine;

public static class LevelLoader
{
    private static string _loaderScene = "SceneLoader";

    public static string TargetLevel
    {
        get
        {
            return TemporaryInformation.TargetLevelName;
        }
    }

    public static void LoadLevel(string level)
    {
        TemporaryInformation.LoadSave = false;
        TemporaryInformation.TargetLevelName = level;
        Application.LoadLevel(_loaderScene);
    }

    /// <summary>
    /// TargetLevelName is not set here; with LoadSave true, the loader scene reads the saved level
    /// name instead.
    /// </summary>
    public static void LoadSave()
    {
        TemporaryInformation.LoadSave = true;
        Application.LoadLevel(_loaderScene);
    }
}
