/*
 * A menu entry for one level. It shows how many of its collectables are stored as collected, locks
 * the entry unless its in-app purchase group is owned or it is free, and on click opens the unlock
 * screen or starts the level. After a purchase of its group it hides the lock and calls Back on
 * the unlock screen. Starting goes through the time-mode window when arcade mode is unlocked, else
 * through the overwrite-save window when a save exists, else straight to the level loader.
 */
using UnityEngine;
using System;
using GameAnalyticsSDK;

public class MenuLevelItem : MonoBehaviour
{
    public string TargetLevel;

    private tk2dUIItem _uiItem;

    public tk2dTextMesh LevelProgress;
    public string[] CollectableItemsId;
    public string IAPGroup;
    public int StageUnlock;
    public GameObject LockedObject;
    public UnlockController UnlockController;

    public bool FreeLevel;

    public bool ArcadeAvaliable;


    public void Start()
    {
        Unibiller.onPurchaseComplete += new Action<PurchasableItem>(Unibiller_onPurchaseComplete);

        this._uiItem = GetComponent<tk2dUIItem>();

        Init();

        int collectedObjects = 0;
        int cObjectsLen = CollectableItemsId.Length;
        for (int i = 0; i < cObjectsLen; i++)
        {
            if (PlayerPrefs.GetInt("CollectableItem_" + CollectableItemsId[i], 0) == 1)
            {
                collectedObjects++;
            }
        }
        // Example: three ids with two stored as 1 shows "2/3".
        LevelProgress.text = collectedObjects + "/" + cObjectsLen;
    }

    private void OnDestroy()
    {
        // Removing a newly built delegate still works because delegates with the same target and
        // method compare equal.
        Unibiller.onPurchaseComplete -= new Action<PurchasableItem>(Unibiller_onPurchaseComplete);
    }

    void Unibiller_onPurchaseComplete(PurchasableItem obj)
    {
        if (obj.Id == "com.cysanex.horror." + IAPGroup)
        {
            LockedObject.SetActive(false);
            UnlockController.Back();
        }
    }

    private void Init()
    {
        if (Unibiller.GetPurchaseCount("com.cysanex.horror." + IAPGroup) == 0
            && !FreeLevel)
        {
            LockedObject.SetActive(true);
            // The purchase is checked again on every click, so a purchase made after Start lets
            // later clicks reach the game windows while this handler stays attached.
            this._uiItem.OnClick += () =>
            {
                if (Unibiller.GetPurchaseCount("com.cysanex.horror." + IAPGroup) == 0 && !FreeLevel)
                {
                    UnlockController.Show(IAPGroup);
                }
                else
                {
                    ShowGameWindows();
                }
            };
        }
        else
        {
            LockedObject.SetActive(false);
            this._uiItem.OnClick += () =>
            {
                ShowGameWindows();
            };
        }
    }

    private void ShowGameWindows()
    {
        // Strictly greater: with StageUnlock 2, CurrentStage must be at least 3 before the
        // time-mode window is offered.
        if (PlayerInformation.SharedInformation.CurrentStage > StageUnlock && ArcadeAvaliable)
        {
            TimeModeModalWindow.Instance.ShowWindow(TargetLevel);
        }
        else
        {
            TemporaryInformation.TimeMode = false;
            // A non-empty saved level name means a save exists, so the player is asked before it
            // is overwritten.
            TemporaryInformation.TargetLevelName = PlayerPrefs.GetString("SaveGameLevel", string.Empty);
            if (TemporaryInformation.TargetLevelName == string.Empty)
            {
                GA_Progression.NewEvent(GA_Progression.GAProgressionStatus.GAProgressionStatusStart, TargetLevel);
                LevelLoader.LoadLevel(TargetLevel);
            }
            else
            {
                RewriteSaveModalWindow.Instance.ShowWindow(TargetLevel);
            }
        }
    }
}
