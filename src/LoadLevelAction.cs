/*
 * Loads a named level once the current stage has reached StageToExit, logs progression to
 * analytics, and routes the two chapter intros through a purchase check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class LoadLevelAction : MonoBehaviour, IUniversalAction, IGameAction<StringParameter>
{
    public int StageToExit;

    public void Invoke(ITriggerParameter<StringParameter> parameter)
    {
       Load(parameter.Parameter.Value); 
    }

    /// <summary>
    /// Overloads for other callers; all paths end in Load and its stage check.
    /// </summary>
    public void Invoke(string level)
    {
       Load(level); 
    }

    public void LoadLevel(string level)
    {
        Invoke(level);
    }

    private void Load(string level)
    {
        // Example: StageToExit 3 while on stage 2 makes the call do nothing.
        if (GlobalChanceController.CurrentStage >= StageToExit)
        {
            // Reports the current level complete and the target level started before loading.
            GameAnalyticsSDK.GA_Progression.NewEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusComplete, Application.loadedLevelName);

            GameAnalyticsSDK.GA_Progression.NewEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart, level);
            
            
            string product = string.Empty;

            switch (level)
            {
                case "Intro2":
                    product = "chapter1";
                    break;

                case "Intro3":
                    product = "chapter2";
                    break;

                default:
                    {
                        LevelLoader.LoadLevel(level);
                        return;
                    }
            }

            // Built from a fixed prefix and the chapter suffix chosen above.
            string id = "com.cysanex.horror." + product;

            // With no purchase recorded, the target is stored in TemporaryInformation and the
            // unlock scene is loaded instead.
            if (Unibiller.GetPurchaseCount(id) == 0)
            {
                TemporaryInformation.PostUnlockLevelName = level;

                LevelLoader.LoadLevel("UnlockerScene");
            }
            else
            {
                LevelLoader.LoadLevel(level);
            }
        }
    }

    public Type ActionType
    {
        get
        {
            return typeof(StringParameter);
        }
    }
}
