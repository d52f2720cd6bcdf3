/*
 * Checks that SaveManager writes the state of a level and restores it on the next load of that
 * same level. Id gives saveable objects fixed ids, so the objects built by a second run of the
 * same build action match the saved ones. A trigger starts the save, the test polls the save until
 * it names the door's id, and TemporaryInformation.LoadSave makes the next Load restore it. The
 * second test covers how the stored level name behaves inside and outside a loaded session.
 */
using System;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
    // The saved identity that the scene holds for the object, the same on every load of the level.
    private static T Id<T>(T saveable, int n) where T : ISaveable
    {
        for (var t = saveable.GetType(); t != null; t = t.BaseType)
        {
            // Each class up the hierarchy is tried, and GetField returns null on a type that lacks
            // the field, which the ?. skips. For n = 2, every load writes the same Guid string, so
            // the door keeps one id across loads.
            t.GetField("_textId", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(saveable, new Guid(n, 0, 0, new byte[8]).ToString());
        }
        return saveable;
    }

    [Fact]
    public void SavedLevelComesBackThreeFramesInUnderACover()
    {
        SaveManager saves = null;
        DoorController door = null;
        OnPickupTrigger key = null;
        GameObject lamp = null;
        TransformSaver box = null;
        TransformSaver stray = null;
        var loaded = 0;
        // The build action runs for both loads, so the second scene gets new objects that carry
        // the same ids.
        Action build = () =>
        {
            saves = Make<SaveManager>();
            saves.OnLoadComplete += () => loaded++;
            Make<tk2dTextMesh>().gameObject.AddComponent<ShowTextAction>();
            Id(Make<GlobalChanceController>(), 1);
            door = Id(Make<Animator>("Door").gameObject.AddComponent<DoorController>(), 2);
            door.gameObject.AddComponent<MasterAudioSource>();
            key = Id(Make<OnPickupTrigger>("Key"), 3);
            Payload<StringParameter>(key, Make<GiveItemAction>()).Value = "Key1";
            lamp = new GameObject("Lamp");
            Id(Make<StateSaver>(), 4).GameObjects = new[] { new StateSaverObject { GameObject = lamp, Id = "lamp" } };
            box = Id(Make<TransformSaver>("Box"), 5);
            // stray gets no fixed id, so its moved position is not expected back.
            stray = Make<TransformSaver>("Unsaved");
            Id(Make<ItemsRenderer>(), 6).Sprites = new tk2dSprite[0];
        };
        Load(build, "Cellar");
        Assert.Equal(1, loaded);
        Run(1.3f);
        door.Click();
        key.Click();
        GlobalChanceController.Instance.StartStage(2);
        lamp.SetActive(false);
        box.transform.position = new Vector3(1, 2, 3);
        box.transform.eulerAngles = new Vector3(0, 90, 0);
        stray.transform.position = Vector3.one;
        var save = Make<GameTrigger>();
        Payload<EmptyParameter>(save, saves);
        save.Invoke();
        Run(0.1f);
        // The save is polled for up to 2 seconds instead of read once, because the write may
        // finish after Invoke returns.
        Assert.True(SpinWait.SpinUntil(() => SaveManager.ReadSave().Contains(door.Id.ToString()), 2000));
        Assert.Equal("Cellar", PlayerPrefs.GetString("SaveGameLevel", string.Empty));

        TemporaryInformation.LoadSave = true;
        loaded = 0;
        Load(build, "Cellar");
        // On the first restore frame nothing is applied yet and one texture, the cover, is drawn.
        // The second frame completes the load and applies each saved state, and the third removes
        // the cover.
        Host.Frame();
        Assert.False(door.IsOpen);
        Assert.Equal(1, GUI.drawTextureCount);
        Host.Frame();
        Assert.Equal(1, loaded);
        Assert.True(door.IsOpen);
        Assert.False(key.gameObject.activeSelf);
        Assert.Equal(1, PlayerInventory.Inventory.ItemCount("Key1"));
        Assert.Equal(2, GlobalChanceController.CurrentStage);
        Assert.False(lamp.activeSelf);
        Assert.Equal(new Vector3(1, 2, 3), box.transform.position);
        Assert.Equal(90, box.transform.eulerAngles.y, 2);
        Assert.Equal(Vector3.zero, stray.transform.position);
        Host.Frame();
        Assert.Equal(0, GUI.drawTextureCount);
    }

    [Fact]
    public void LevelNameIsKeptOnlyBySavesOutsideALoadedSession()
    {
        PlayerPrefs.SetString("SaveGameLevel", "Cellar");
        TemporaryInformation.LoadSave = true;
        var loaded = false;
        Load(() => Make<SaveManager>().OnLoadComplete += () => loaded = true, "Attic");
        // With a Cellar save but Attic loaded, the load completes within 0.06 seconds and draws no
        // cover.
        Run(0.06f);
        Assert.True(loaded);
        Assert.Equal(0, GUI.drawTextureCount);
        // A save made inside this loaded session leaves the stored level name as Cellar.
        SaveManager.Instance.Save();
        Assert.Equal("Cellar", PlayerPrefs.GetString("SaveGameLevel", string.Empty));

        TemporaryInformation.LoadSave = false;
        Load(() => Make<SaveManager>(), "Attic");
        // Without LoadSave, loading the level leaves HaveSavedLevel false.
        Assert.False(SaveManager.HaveSavedLevel);
    }
}
