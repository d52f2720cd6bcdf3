/*
 * Builds a one-room level in code, drives it frame by frame through Host, and prints what the
 * player would see. The registered builder sets up a key whose pickup gives the player the item
 * the door asks for, a locked door whose open trigger acts on the SaveManager object, and a
 * message text that Play samples between frames. Main reads key, door and messages only after
 * loading the level, because the builder is what assigns them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for one small level built from the game's own classes, taps
/// the key and then the locked door as a player would, and prints what happened.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var dataPath = Path.Combine(Path.GetTempPath(), "game-example");
        Directory.CreateDirectory(dataPath);
        // Removing a save from an earlier run means the save printed at the end comes from this
        // run only; File.Delete does nothing when the file is absent.
        File.Delete(Path.Combine(dataPath, "save.sv"));
        Host.SetPersistentDataPath(dataPath);

        GameObject key = null;
        KeyDoorController door = null;
        tk2dTextMesh messages = null;
        Host.RegisterLevel("Cellar", () =>
        {
            var saveManager = new GameObject("SaveManager").AddComponent<SaveManager>();
            var stages = new GameObject("GlobalChanceController").AddComponent<GlobalChanceController>();
            stages.TaskTextPerStage = new[] { "Find the key to the cellar door" };
            messages = new GameObject("Messages").AddComponent<tk2dTextMesh>();
            messages.gameObject.AddComponent<ShowTextAction>();
            new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();

            var player = BuildPlayer();

            key = new GameObject("Key");
            // The camera sits at (0, 1.6, 0), so the key is about 1.33 units away, inside
            // TapController's 3-unit ClickDistance for the raycast a tap makes.
            key.transform.position = new Vector3(-0.4f, 1.2f, 1.2f);
            key.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
            var pickup = key.AddComponent<OnPickupTrigger>();
            pickup.Generate();
            var give = key.AddComponent<StringParameter>();
            // Equal to door.KeyItem below; the two strings are what tie this pickup to the door.
            give.Value = "Key1";
            give.Target = player;
            pickup.Actions.Add(give);
            var found = key.AddComponent<ShowTextMessage>();
            found.Message = "You found a rusty key";
            found.Time = 2;
            found.Target = messages.gameObject;
            pickup.Actions.Add(found);

            door = new GameObject("Door").AddComponent<KeyDoorController>();
            // The door is 2.5 units in front of the camera, and its front face is at 2.4, so a tap
            // also reaches it.
            door.transform.position = new Vector3(0, 1.6f, 2.5f);
            door.gameObject.AddComponent<Animator>();
            door.gameObject.AddComponent<MasterAudioSource>();
            door.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 2, 0.2f);
            door.Locked = true;
            door.KeyItem = "Key1";
            // The clip is 1000 samples at 1000 per second, so it lasts one second; the locked
            // sound's 500 samples last half a second.
            door.KeyUsed = AudioClip.Create("KeyUsed", 1000, 1, 1000, false);
            door.LockedSound = AudioClip.Create("Locked", 500, 1, 1000, false);
            door.Generate();

            var save = door.gameObject.AddComponent<GameTrigger>();
            save.Generate();
            var saveAction = save.gameObject.AddComponent<EmptyParameter>();
            saveAction.Target = saveManager.gameObject;
            save.Actions.Add(saveAction);
            // The trigger's one action targets the SaveManager object; the saved level and save
            // file printed at the end show its effect.
            door.OpenGameTrigger = save;

            var inventory = new GameObject("Inventory").AddComponent<ItemsRenderer>();
            inventory.Description = inventory.gameObject.AddComponent<tk2dTextMesh>();
            inventory.Sprites = new tk2dSprite[0];
            inventory.Items = new string[0];
            inventory.Generate();
        });

        Application.LoadLevel("Cellar");
        Host.Frame();
        var shown = new List<string>();
        // At 0.02 seconds a step, two seconds are about 100 frames.
        Play(2f, messages, shown);

        Console.WriteLine("Tap the key.");
        Tap(key.transform.position);
        Console.WriteLine("  inventory: " + Inventory());

        Console.WriteLine("Tap the door.");
        Tap(door.transform.position);
        Play(2f, messages, shown);
        Console.WriteLine("  inventory: " + Inventory());
        Console.WriteLine("  door: " + (door.IsOpen ? "open" : "closed") + ", " + (door.Locked ? "locked" : "unlocked"));
        // About 300 more frames give later messages time to show and be recorded.
        Play(6f, messages, shown);

        Console.WriteLine("Messages shown: " + string.Join(" | ", shown));
        Console.WriteLine("Saved level: " + PlayerPrefs.GetString("SaveGameLevel", string.Empty));
        Console.WriteLine("Save file " + Path.Combine(dataPath, "save.sv") + ":");
        Console.WriteLine(SaveManager.ReadSave());
    }

    private static GameObject BuildPlayer()
    {
        var player = new GameObject("Player");
        player.tag = "Player";
        player.AddComponent<GiveItemAction>();
        var camera = new GameObject("Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.parent = player.transform;
        camera.transform.localPosition = new Vector3(0, 1.6f, 0);

        var joystick = new GameObject("Joystick").AddComponent<Joystick>();
        // TapController reads this item's touch to skip the finger holding the joystick, so it has
        // to be set.
        joystick.uiItem = joystick.gameObject.AddComponent<tk2dUIItem>();
        joystick.joystick = new GameObject("Knob");
        joystick.joystick.transform.parent = joystick.transform;
        joystick.Parent = joystick.gameObject;

        var tap = player.AddComponent<TapController>();
        tap.MoveJoystick = joystick;
        tap.AvoidButton = new GameObject("AvoidButton").AddComponent<tk2dUIItem>();
        // Hidden at start; TapController.JoystickState is what shows it in place of the joystick.
        tap.AvoidButton.gameObject.SetActive(false);

        player.AddComponent<Animator>();
        var health = player.AddComponent<PlayerHealthController>();
        health.MaxHealth = health.CurrentHealth = 100;
        health.DamageSprite = new GameObject("Blood").AddComponent<tk2dSprite>();
        health.Source = player.AddComponent<MasterAudioSource>();
        health.DieWindow = new GameObject("DieWindow");
        return player;
    }

    /// <summary>
    /// Runs frames for the given seconds, noting each message that comes on screen.
    /// </summary>
    private static void Play(float seconds, tk2dTextMesh messages, List<string> shown)
    {
        for (var t = 0f; t < seconds; t += 0.02f)
        {
            Host.Frame();
            // A text is recorded only while visible, non-empty and different from the last one
            // recorded. For example, "You found a rusty key" staying on screen for 2 seconds is
            // added once, not about 100 times.
            if (messages.color.a > 0 && messages.text != string.Empty && (shown.Count == 0 || shown[shown.Count - 1] != messages.text))
            {
                shown.Add(messages.text);
            }
        }
    }

    /// <summary>
    /// A finger touching the screen where the world point shows, for one frame.
    /// </summary>
    private static void Tap(Vector3 world)
    {
        // TapController turns this screen point back into a ray from the main camera, so the tap
        // lands on whatever the world point shows.
        var point = Camera.main.WorldToScreenPoint(world);
        // A touch in the Began phase is the one TapController treats as a click rather than a
        // turn.
        Host.SetTouches(new Touch { fingerId = 1, position = new Vector2(point.x, point.y), phase = TouchPhase.Began });
        Host.Frame();
    }

    private static string Inventory()
    {
        var items = new List<string>();
        foreach (var item in PlayerInventory.Inventory.Items)
        {
            items.Add(item.Name + " x" + item.Count);
        }
        return items.Count == 0 ? "(empty)" : string.Join(", ", items);
    }
}
