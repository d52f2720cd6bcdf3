using System;
using System.IO;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh data folder, an empty level, no purchases, time running. Builds the
/// objects a test needs as a scene holds them: inside Load's builder they wake once it returns.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.SetPersistentDataPath(Directory.CreateTempSubdirectory("game-test").FullName);
        TimeExtension.ForceResume();
        SoundManager.IsMute = false;
        Unibiller.Reset();
        AdColony.VideoAdsRequested = 0;
        GA_iOSWrapper.Events.Clear();
        TemporaryInformation.TimeMode = false;
        TemporaryInformation.LoadSave = false;
        TemporaryInformation.TargetLevelName = string.Empty;
        TemporaryInformation.PostUnlockLevelName = string.Empty;
        PlayerInventory.Inventory.Clear();
        foreach (var item in AllGameObjects.Objects.Items)
        {
            item.Found = false;
        }
        Load(null);
    }

    /// <summary>
    /// Loads the level that build makes and runs its first frame.
    /// </summary>
    protected static void Load(Action build, string name = "Test")
    {
        Host.RegisterLevel(name, build ?? (() => { }));
        Application.LoadLevel(name);
        Host.Frame();
    }

    protected static void Run(float seconds)
    {
        for (var i = 0; i < Mathf.RoundToInt(seconds / 0.02f); i++)
        {
            Host.Frame();
        }
    }

    protected static T Make<T>(string name = null, Vector3 position = default(Vector3)) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    protected static AudioClip Clip(float seconds)
    {
        return AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);
    }

    /// <summary>
    /// Adds a payload of type T to the trigger's actions, handed to the action on target.
    /// </summary>
    protected static T Payload<T>(GameTrigger trigger, Component target) where T : TriggerParameter
    {
        var payload = trigger.gameObject.AddComponent<T>();
        payload.Target = target.gameObject;
        trigger.Actions.Add(payload);
        return payload;
    }

    /// <summary>
    /// A window with its curtain, hidden off screen as the scene holds it.
    /// </summary>
    protected static T MakeWindow<T>(string name = null) where T : Window
    {
        var curtain = Make<tk2dSprite>("Curtain");
        curtain.gameObject.AddComponent<BoxCollider>();
        var window = Make<T>(name, new Vector3(1000, 1000, 0));
        window.curtain = curtain;
        return window;
    }

    /// <summary>
    /// The player as the level holds it: camera child, TapController, joystick, avoid button,
    /// health with its blood overlay and die window.
    /// </summary>
    protected static TapController MakePlayer(Vector3 position = default(Vector3))
    {
        Make<tk2dUIManager>("tk2dUIManager");
        var tap = Make<TapController>("Player", position);
        tap.gameObject.tag = "Player";
        var camera = Make<Camera>("Camera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.parent = tap.transform;
        camera.transform.localPosition = new Vector3(0, 1.6f, 0);
        var joystick = Make<Joystick>("Joystick");
        joystick.uiItem = joystick.gameObject.AddComponent<tk2dUIItem>();
        joystick.joystick = new GameObject("Knob");
        joystick.joystick.transform.parent = joystick.transform;
        joystick.Parent = new GameObject("JoystickBase");
        tap.MoveJoystick = joystick;
        tap.AvoidButton = Make<tk2dUIItem>("AvoidButton");
        tap.AvoidButton.gameObject.SetActive(false);
        var health = tap.gameObject.AddComponent<PlayerHealthController>();
        tap.gameObject.AddComponent<Animator>();
        health.MaxHealth = health.CurrentHealth = 100;
        health.RegenPerSec = 10;
        health.DamageSprite = Make<tk2dSprite>("Blood");
        health.Source = tap.gameObject.AddComponent<MasterAudioSource>();
        health.DieWindow = new GameObject("DieWindow");
        return tap;
    }

    /// <summary>
    /// Touches the screen where the world point shows, as the player's finger would, for one frame.
    /// </summary>
    protected static void Tap(Vector3 world)
    {
        var point = Camera.main.WorldToScreenPoint(world);
        Host.SetTouches(new Touch { fingerId = 5, position = new Vector2(point.x, point.y), phase = TouchPhase.Began });
        Host.Frame();
    }
}
