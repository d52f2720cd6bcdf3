/*
 * Exercises the menu screens and level flow: windows, chapter buttons, purchases through
 * Unibiller, the scene loader, the die window, the pause menu and nested pauses in TimeExtension.
 * A window counts as shown at local position zero and hidden at Away. Level changes are read from
 * Application.loadedLevelName after frames run, because loading passes through SceneLoader first.
 * The constructor registers empty levels plus a SceneLoader level that stores its loading text in
 * the static _loading, so tests can read it. Menu builds the whole menu scene and waits out its
 * 1.1-second opening. Escape presses the key for one frame.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The spot where hidden windows sit. MakeWindow places new windows at the same point.
    /// </summary>
    private static readonly Vector3 Away = new Vector3(1000, 1000, 0);
    /// <summary>
    /// Replaced each time the SceneLoader level is built, so it always refers to the newest
    /// loader's text.
    /// </summary>
    private static tk2dTextMesh _loading;
    /// <summary>
    /// The menu's main window, kept so a test can check that it is shown again after an unlock
    /// closes.
    /// </summary>
    private Window _main;

    public MenuTests()
    {
        foreach (var level in new[] { "Menu", "Chapter1", "Intro1", "Intro2" })
        {
            Host.RegisterLevel(level, () => { });
        }
        // Wires a TargetSceneLoader to a fresh text mesh, the one whose text the loader test
        // reads.
        Host.RegisterLevel("SceneLoader", () => Make<TargetSceneLoader>().text = _loading = Make<tk2dTextMesh>());
    }

    private static tk2dUIItem Button()
    {
        return Make<tk2dUIItem>();
    }

    private static tk2dTextMesh Text()
    {
        return Make<tk2dTextMesh>();
    }

    private static tk2dUIUpDownButton UpDown()
    {
        var button = Make<tk2dUIUpDownButton>();
        button.uiItem = button.gameObject.AddComponent<tk2dUIItem>();
        return button;
    }

    private static PurchasableItem Product(string chapter, string price = "$1.99")
    {
        // The Id is the shared prefix plus the chapter, so Product("chapter1") matches the button
        // whose IAPGroup is chapter1. The title is an underscore plus the chapter.
        return new PurchasableItem { Id = "com.cysanex.horror." + chapter, localizedPriceString = price, localizedPrice = 1.99m, priceInLocalCurrency = 1.99m, isoCurrencySymbol = "USD", localizedTitle = "_" + chapter };
    }

    /// <summary>
    /// The menu with its windows and one chapter button (StageUnlock 2), its main window shown.
    /// </summary>
    private MenuLevelItem Menu(bool free, int stage = 0)
    {
        // The stage is set before Load so the chapter button reads it as it wakes. With 0 a free
        // chapter click loads straight away. With 3 it first offers the time mode window.
        PlayerInformation.SharedInformation.CurrentStage = stage;
        MenuLevelItem item = null;
        Load(() =>
        {
            _main = MakeWindow<Window>("Main");
            var unlock = MakeWindow<UnlockController>();
            unlock.Button = Button();
            unlock.Price = Text();
            unlock.Header = Text();
            unlock.Description = Text();
            unlock.NotInitialized = Text();
            unlock.Photo = Make<tk2dSprite>();
            var time = MakeWindow<TimeModeModalWindow>();
            time.Story = Button();
            time.Time = Button();
            time.Cancel = Button();
            var rewrite = MakeWindow<RewriteSaveModalWindow>();
            rewrite.Yes = Button();
            rewrite.No = Button();
            var close = MakeWindow<CloseModalWindow>();
            close.Yes = Button();
            close.No = Button();
            item = Button().gameObject.AddComponent<MenuLevelItem>();
            item.TargetLevel = "Chapter1";
            item.LevelProgress = Text();
            // Two collectable ids. The progress text counts the ones stored as found out of these
            // two.
            item.CollectableItemsId = new[] { "a", "b" };
            item.IAPGroup = "chapter1";
            item.StageUnlock = 2;
            item.LockedObject = new GameObject("Locked");
            item.UnlockController = unlock;
            item.FreeLevel = free;
            item.ArcadeAvaliable = true;
        });
        // Runs 1.1 seconds so the main window's opening has finished before the test acts.
        _main.ShowWindow();
        Run(1.1f);
        return item;
    }

    private static void Escape()
    {
        Run(0.1f);
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
    }

    [Fact]
    public void FreeChapterShowsItsDollsAndLoadsItsLevelWhenNoSaveIsStored()
    {
        // Marks collectable b as found before the menu wakes, so the progress reads 1/2.
        PlayerPrefs.SetInt("CollectableItem_b", 1);
        var item = Menu(true);
        Assert.Equal("1/2", item.LevelProgress.text);
        Assert.False(item.LockedObject.activeSelf);

        // No SaveGameLevel is stored, so the click loads at once. One frame reaches SceneLoader,
        // 0.1 seconds more reaches Chapter1, and LoadSave stays false.
        item.GetComponent<tk2dUIItem>().Click();
        Host.Frame();
        Assert.Equal("SceneLoader", Application.loadedLevelName);
        Run(0.1f);
        Assert.Equal("Chapter1", Application.loadedLevelName);
        Assert.False(TemporaryInformation.LoadSave);
    }

    [Fact]
    public void TimeModeWindowSetsTheModeAsksBeforeOverwritingAndCancelCloses()
    {
        // CurrentStage 3 is past StageUnlock 2, so the click opens the time mode window at zero
        // instead of loading. Cancel sends the window back to Away.
        var item = Menu(true, 3);
        var window = TimeModeModalWindow.Instance;
        item.GetComponent<tk2dUIItem>().Click();
        Assert.Equal(Vector3.zero, window.transform.localPosition);
        window.Cancel.Click();
        Assert.Equal(Away, window.transform.localPosition);

        // A stored save and TimeMode true. Choosing Story clears TimeMode and raises the rewrite
        // prompt, since the save would be overwritten.
        PlayerPrefs.SetString("SaveGameLevel", "Intro2");
        TemporaryInformation.TimeMode = true;
        item.GetComponent<tk2dUIItem>().Click();
        window.Story.Click();
        Assert.False(TemporaryInformation.TimeMode);
        Assert.Equal(Vector3.zero, RewriteSaveModalWindow.Instance.transform.localPosition);

        // With no save left, Time sets TimeMode and loads Chapter1 without asking.
        PlayerPrefs.DeleteKey("SaveGameLevel");
        window.Time.Click();
        Run(0.1f);
        Assert.True(TemporaryInformation.TimeMode);
        Assert.Equal("Chapter1", Application.loadedLevelName);
    }

    [Fact]
    public void RewriteSaveYesLoadsTheChapterAndNoGivesEscapeBackToTheWindowBelow()
    {
        PlayerPrefs.SetString("SaveGameLevel", "Intro2");
        var item = Menu(true);
        var rewrite = RewriteSaveModalWindow.Instance;
        var close = CloseModalWindow.Instance;
        item.GetComponent<tk2dUIItem>().Click();
        // Stage 0 with a save stored, so the click goes straight to the rewrite prompt.
        Assert.Equal(Vector3.zero, rewrite.transform.localPosition);
        // Escape on the open prompt only closes it, and the quit window stays hidden.
        Escape();
        Assert.Equal(Away, rewrite.transform.localPosition);
        Assert.Equal(Away, close.transform.localPosition);

        item.GetComponent<tk2dUIItem>().Click();
        rewrite.No.Click();
        Assert.Equal(Away, rewrite.transform.localPosition);
        // Once No has closed the prompt, Escape reaches the main window. Its history is empty, so
        // the quit window opens.
        Escape();
        Assert.Equal(Vector3.zero, close.transform.localPosition);

        item.GetComponent<tk2dUIItem>().Click();
        // Yes starts the chapter fresh: Chapter1 loads with LoadSave false.
        rewrite.Yes.Click();
        Run(0.1f);
        Assert.Equal("Chapter1", Application.loadedLevelName);
        Assert.False(TemporaryInformation.LoadSave);
    }

    [Fact]
    public void ShowWindowKeepsHistoryAndBackWithEmptyHistoryAsksToQuit()
    {
        Window a = null;
        Window b = null;
        CloseModalWindow close = null;
        Load(() =>
        {
            a = MakeWindow<Window>("A");
            b = MakeWindow<Window>("B");
            b.backButton = Button();
            close = MakeWindow<CloseModalWindow>();
            close.Yes = Button();
            close.No = Button();
        });
        a.ShowWindow();
        Run(1.1f);
        // At once, B's curtain is opaque and its collider enabled while B itself is still away.
        // After 1.1 seconds, B sits at zero, the curtain is clear with its collider off, and A has
        // moved away.
        b.ShowWindow();
        Assert.Equal(1f, b.curtain.color.a);
        Assert.True(b.curtain.GetComponent<BoxCollider>().enabled);
        Assert.Equal(Away, b.transform.localPosition);
        Run(1.1f);
        Assert.Equal(Vector3.zero, b.transform.localPosition);
        Assert.Equal(0f, b.curtain.color.a);
        Assert.False(b.curtain.GetComponent<BoxCollider>().enabled);
        Assert.Equal(Away, a.transform.localPosition);

        // B's back button returns to A, the window shown before it.
        b.backButton.Click();
        Run(1.1f);
        Assert.Equal(Vector3.zero, a.transform.localPosition);
        Assert.Equal(Away, b.transform.localPosition);

        // History is now empty, so Escape leaves A shown and opens the quit window over it.
        Escape();
        Assert.Equal(Vector3.zero, a.transform.localPosition);
        Assert.Equal(Vector3.zero, close.transform.localPosition);
        close.No.Click();
        Assert.Equal(Away, close.transform.localPosition);
        var closes = 0;
        // The callback given to ShowWindow runs on the close that follows. The second pair, opened
        // with ShowWindow(true), adds no call, so closes ends at 1.
        close.ShowWindow(() => closes++);
        close.CloseWindow();
        close.ShowWindow(true);
        close.CloseWindow();
        Assert.Equal(1, closes);
        Escape();
        Assert.Equal(Vector3.zero, close.transform.localPosition);

        var quits = 0;
        System.Action quit = () => quits++;
        // A handler on Application.quitting counts the quit that Yes causes. It is removed again
        // before the assert.
        Application.quitting += quit;
        close.Yes.Click();
        Application.quitting -= quit;
        Assert.Equal(1, quits);
    }

    [Fact]
    public void SettingsShowTheStoredChoicesAndStoreChanges()
    {
        var info = PlayerInformation.SharedInformation;
        // The stored choices are control 1, sensitivity 2, no invert and sound muted. The window
        // is expected to show sensitivity 2 as scrollbar value 0.5 and the sound toggle off.
        info.ControlType = 1;
        info.LookSens = 2;
        info.InvertLook = false;
        SoundManager.IsMute = true;
        SettingsController settings = null;
        Load(() =>
        {
            settings = MakeWindow<SettingsController>();
            settings.ControllType = Make<tk2dUIToggleButtonGroup>();
            settings.Sensitivity = Make<tk2dUIScrollbar>();
            settings.Invert = Make<tk2dUIToggleButton>();
            settings.Sound = Make<tk2dUIToggleButton>();
            settings.purchaseRestore = Button();
        });
        Assert.Equal(1, settings.ControllType.SelectedIndex);
        Assert.Equal(0.5f, settings.Sensitivity.Value);
        Assert.False(settings.Sound.IsOn);

        settings.Sound.IsOn = true;
        settings.ControllType.SelectedIndex = 2;
        // A scrollbar value of 1 is stored as sensitivity 3. Together with 0.5 showing for 2
        // above, that shows how the two scales line up.
        settings.Sensitivity.Value = 1;
        settings.Invert.IsOn = true;
        Host.SetPersistentDataPath(Application.persistentDataPath);
        Assert.Equal(2, PlayerPrefs.GetInt("ControlType"));
        Assert.Equal(3f, PlayerPrefs.GetFloat("LookSens"));
        Assert.Equal(1, PlayerPrefs.GetInt("InvertLook"));
        Assert.False(SoundManager.IsMute);

        // Restore is ignored until Unibiller is initialised. After that, one click asks for
        // exactly one restore.
        settings.purchaseRestore.Click();
        Assert.Equal(0, Unibiller.RestoresRequested);
        Unibiller.Initialise();
        settings.purchaseRestore.Click();
        Assert.Equal(1, Unibiller.RestoresRequested);
    }

    [Fact]
    public void PaidChapterStaysLockedUntilItsOwnPurchaseCompletes()
    {
        // Both chapters are in the store, so the unlock window gets a price and a working buy
        // button.
        Unibiller.Initialise(Product("chapter1"), Product("chapter2"));
        var item = Menu(false);
        var unlock = item.UnlockController;
        Assert.True(item.LockedObject.activeSelf);
        item.GetComponent<tk2dUIItem>().Click();
        Run(1.1f);
        Assert.Equal(Vector3.zero, unlock.transform.localPosition);
        Assert.Equal("$1.99", unlock.Price.text);
        // Header and photo come from the button's chapter: _mansion and the chapter1 sprite.
        Assert.Equal("_mansion", unlock.Header.text);
        Assert.Equal("chapter1", unlock.Photo.CurrentSprite.name);
        unlock.Button.Click();
        Assert.Equal("com.cysanex.horror.chapter1", Unibiller.PendingPurchase);

        // Completing the other chapter's purchase leaves this button locked. Only chapter1's
        // completion unlocks it, and 1.1 seconds later the unlock window has closed back to _main.
        Unibiller.CompletePurchase("com.cysanex.horror.chapter2");
        Assert.True(item.LockedObject.activeSelf);
        Unibiller.CompletePurchase("com.cysanex.horror.chapter1");
        Assert.False(item.LockedObject.activeSelf);
        Run(1.1f);
        Assert.Equal(Vector3.zero, _main.transform.localPosition);
        Assert.Equal(Away, unlock.transform.localPosition);

        // Now unlocked, the same click loads Chapter1 instead of opening the offer.
        item.GetComponent<tk2dUIItem>().Click();
        Run(0.1f);
        Assert.Equal("Chapter1", Application.loadedLevelName);
    }

    [Fact]
    public void UnlockOffersWithoutAStoreHideTheBuyButton()
    {
        var item = Menu(false);
        var unlock = item.UnlockController;
        item.GetComponent<tk2dUIItem>().Click();
        // Unibiller is never initialised here. The window shows NotInitialized and hides the buy
        // button, yet still records the product id. Nothing becomes pending and the chapter stays
        // locked.
        Assert.True(unlock.NotInitialized.gameObject.activeSelf);
        Assert.False(unlock.Button.gameObject.activeSelf);
        Assert.Equal("com.cysanex.horror.chapter1", unlock.iapId);
        Assert.Null(Unibiller.PendingPurchase);
        Assert.True(item.LockedObject.activeSelf);
    }

    [Fact]
    public void UnlockerSceneLoadsTheHeldLevelOnlyForItsOwnProduct()
    {
        // The price strings are null. The scene is expected to show the decimal 1.99 as ToString
        // renders it, and the offer to show 1.99 USD.
        Unibiller.Initialise(Product("chapter1", null), Product("chapter2", null));
        // The level the unlocker scene should load once its own product is bought.
        TemporaryInformation.PostUnlockLevelName = "Intro2";
        UnlockerSceneController scene = null;
        UnlockableObjectController offer = null;
        System.Action build = () =>
        {
            scene = MakeWindow<UnlockerSceneController>();
            scene.Button = Button();
            scene.Price = Text();
            scene.Header = Text();
            scene.Description = Text();
            scene.NotInitialized = Text();
            scene.Photo = Make<tk2dSprite>();
            offer = Make<UnlockableObjectController>();
            offer.Button = Button();
            offer.Price = Text();
            offer.Description = Text();
        };
        Load(build, "UnlockerScene");
        Assert.Equal(1.99m.ToString(), scene.Price.text);
        Assert.Equal("_mansionDescription", scene.Description.text);
        offer.Init("chapter2");
        Assert.Equal("1.99 USD", offer.Price.text);
        Assert.Equal("_chapter2", offer.Description.text);
        // Each buy button sets its own product as pending, and the later click replaces the
        // earlier one.
        offer.Button.Click();
        Assert.Equal("com.cysanex.horror.chapter2", Unibiller.PendingPurchase);
        scene.Button.Click();
        Assert.Equal("com.cysanex.horror.chapter1", Unibiller.PendingPurchase);

        // The scene ignores chapter2's completion and stays where it is. Chapter1's completion
        // loads the held Intro2.
        Unibiller.CompletePurchase("com.cysanex.horror.chapter2");
        Run(0.1f);
        Assert.Equal("UnlockerScene", Application.loadedLevelName);
        Unibiller.CompletePurchase("com.cysanex.horror.chapter1");
        Run(0.1f);
        Assert.Equal("Intro2", Application.loadedLevelName);

        // After the reload, with chapter1 already bought in this test, the held name Level is not
        // followed and Menu loads instead.
        TemporaryInformation.PostUnlockLevelName = "Level";
        Load(build, "UnlockerScene");
        Run(0.1f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void SceneLoaderLoadsTheTargetAndAsksForAnAdOnlyWhenNoChapterIsOwned()
    {
        // FirstLaunch is set through reflection. The finally block puts it back to true because
        // SharedInformation outlives the test.
        var firstLaunch = typeof(PlayerInformation).GetProperty("FirstLaunch");
        try
        {
            // No ad is asked for on first launch, nor afterwards when the target is Chapter1.
            firstLaunch.SetValue(PlayerInformation.SharedInformation, true);
            LevelLoader.LoadLevel("Intro2");
            Run(0.1f);
            firstLaunch.SetValue(PlayerInformation.SharedInformation, false);
            LevelLoader.LoadLevel("Chapter1");
            Run(0.1f);
            Assert.Equal(0, AdColony.VideoAdsRequested);

            // Intro1, after first launch and with no chapter owned, asks for one ad while
            // SceneLoader shows its loading text. Intro1 follows 0.1 seconds later.
            LevelLoader.LoadLevel("Intro1");
            Host.Frame();
            Assert.Equal("SceneLoader", Application.loadedLevelName);
            Assert.Equal("Loading.", _loading.text);
            Assert.Equal(1, AdColony.VideoAdsRequested);
            Run(0.1f);
            Assert.Equal("Intro1", Application.loadedLevelName);

            // With no save stored, LoadSave goes to Menu.
            LevelLoader.LoadSave();
            Run(0.1f);
            Assert.Equal("Menu", Application.loadedLevelName);

            // With a save stored and chapter2 owned, LoadSave loads the saved level and sets
            // LoadSave true. The ad count stays at 1.
            PlayerPrefs.SetString("SaveGameLevel", "Intro2");
            Unibiller.Initialise(Product("chapter2"));
            Unibiller.CompletePurchase("com.cysanex.horror.chapter2");
            LevelLoader.LoadSave();
            Run(0.1f);
            Assert.Equal("Intro2", Application.loadedLevelName);
            Assert.True(TemporaryInformation.LoadSave);
            Assert.Equal(1, AdColony.VideoAdsRequested);
        }
        finally
        {
            firstLaunch.SetValue(PlayerInformation.SharedInformation, true);
        }
    }

    [Fact]
    public void DieWindowRestartsFromThisLevelsSaveElseReloadsAndExitGoesToMenu()
    {
        DieWindowController die = null;
        Load(() =>
        {
            die = Make<DieWindowController>();
            die.Restrart = Button();
            die.Exit = Button();
        }, "Level");
        // The save names another level, so Restart resumes time at once and reloads the current
        // Level fresh, with LoadSave false.
        PlayerPrefs.SetString("SaveGameLevel", "Intro2");
        TimeExtension.Pause();
        die.Restrart.Click();
        Assert.Equal(1f, Time.timeScale);
        Run(0.1f);
        Assert.Equal("Level", Application.loadedLevelName);
        Assert.False(TemporaryInformation.LoadSave);

        // When the save names this level, Restart loads from it, with LoadSave true.
        PlayerPrefs.SetString("SaveGameLevel", "Level");
        die.Restrart.Click();
        Run(0.1f);
        Assert.Equal("Level", Application.loadedLevelName);
        Assert.True(TemporaryInformation.LoadSave);

        // Exit clears two nested pauses at once, then loads Menu.
        TimeExtension.Pause();
        TimeExtension.Pause();
        die.Exit.Click();
        Assert.False(TimeExtension.Paused);
        Run(0.1f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void PauseMenuShowsTaskDollsAndItemsAndPausesTimeAndSound()
    {
        // d1 is stored as found before Load, so the count reads 1/3.
        PlayerPrefs.SetInt("CollectableItem_d1", 1);
        GameplayPauseController menu = null;
        OnPickupTrigger doll = null;
        Load(() =>
        {
            MakePlayer();
            doll = Make<BoxCollider>("Doll", new Vector3(0, 1.6f, 2)).gameObject.AddComponent<OnPickupTrigger>();
            Make<ShowTextAction>().gameObject.AddComponent<tk2dTextMesh>();
            Make<GlobalChanceController>().TaskTextPerStage = new[] { "_findKey" };
            menu = Make<GameplayPauseController>();
            menu.Pause = UpDown();
            menu.Resume = UpDown();
            menu.Exit = UpDown();
            menu.Header = Text();
            menu.CollectableCount = Text();
            menu.CollectableItemsId = new[] { "d1", "d2", "d3" };
            menu.Renderer = Make<ItemsRenderer>();
            menu.Renderer.Description = Text();
            menu.Renderer.Sprites = new[] { Button().gameObject.AddComponent<tk2dSprite>() };
            menu.Renderer.Items = new[] { "Key1" };
        });
        PlayerInventory.Inventory.AddItem("Key1");
        // Pausing shows the menu at zero, fills the header, count and item slot, and stops both
        // time and sound.
        menu.Pause.uiItem.Click();
        Assert.Equal(Vector3.zero, menu.transform.localPosition);
        Assert.Equal("_findKey", menu.Header.text);
        Assert.Equal("1/3", menu.CollectableCount.text);
        Assert.Equal("key1", menu.Renderer.Sprites[0].CurrentSprite.name);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        // While paused, a tap does not pick up the doll and a drag does not turn the camera.
        Tap(doll.transform.position);
        Host.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(10, 5) });
        Host.Frame();
        Assert.True(doll.gameObject.activeSelf && Camera.main.transform.eulerAngles == Vector3.zero);
        menu.Resume.uiItem.Click();
        Assert.True(menu.Hidden);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        // After Resume, the same tap picks the doll up.
        Tap(doll.transform.position);
        Assert.False(doll.gameObject.activeSelf);

        // Escape toggles the menu: the first press pauses and the second resumes. A third press
        // pauses again, and Exit then clears that pause before Menu loads.
        Escape();
        Assert.False(menu.Hidden);
        Assert.True(TimeExtension.Paused);
        Escape();
        Assert.True(menu.Hidden);
        Escape();
        menu.Exit.uiItem.Click();
        Assert.False(TimeExtension.Paused);
        Run(0.1f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void NestedPausesNeedAsManyResumesAndForceResumeClearsThem()
    {
        // Two pauses need two resumes. After only one, time stays at 0 and audio stays paused.
        TimeExtension.Pause();
        TimeExtension.Pause();
        TimeExtension.Resume();
        Assert.Equal(0f, Time.timeScale);
        Assert.True(AudioListener.pause);
        TimeExtension.Resume();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);

        // An unmatched Resume leaves nothing in reserve, so one Pause after it still pauses.
        TimeExtension.Resume();
        TimeExtension.Pause();
        Assert.True(TimeExtension.Paused);
        TimeExtension.Pause();
        // ForceResume clears both open pauses at once and restores a time scale of 1.
        TimeExtension.ForceResume();
        Assert.False(TimeExtension.Paused);
        Assert.Equal(1f, Time.timeScale);
    }
}
