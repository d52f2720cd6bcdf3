/*
 * Exercises game scripts end to end in the test harness: each test builds a small scene in a Load
 * lambda, drives it with Run, Host.Frame, Click or Invoke, and then reads back text, colours,
 * prefs, analytics events, material values and object states. The scripts covered are queued
 * on-screen messages, time-mode setup with respawning dolls, collectable dolls kept in
 * PlayerPrefs, level exits gated by stage and chapter purchase, fire and wind shading, flickering
 * lights, the analytics bridge and the vector helpers. Static state such as TemporaryInformation,
 * PlayerPrefs and GA_iOSWrapper.Events is set and read directly, so later asserts in a test depend
 * on earlier calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameAnalyticsSDK;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EffectsTests : GameTest
{
    private static tk2dTextMesh MakeText()
    {
        var text = Make<tk2dTextMesh>("Text");
        text.gameObject.AddComponent<ShowTextAction>();
        return text;
    }

    // Frames in each dark spell over 11 s.
    private static List<int> DarkSpells(Func<bool> dark)
    {
        // Starting with one zero entry lets the first dark frame be counted with no special case.
        // A bright frame opens a new entry only when the current run is non-zero, so gaps never
        // stack zeros, and a trailing zero is dropped at the end. Example: dark, dark, bright,
        // bright, dark gives [2, 1].
        var spells = new List<int> { 0 };
        for (var i = 0; i < 550; i++)
        {
            Host.Frame();
            if (dark())
            {
                spells[spells.Count - 1]++;
            }
            else if (spells.Last() > 0)
            {
                spells.Add(0);
            }
        }
        return spells.Where(s => s > 0).ToList();
    }

    [Fact]
    public void MessagesFadeInHoldAndFadeOutInTurnAndAForcedOneDropsTheQueue()
    {
        tk2dTextMesh text = null;
        GameTrigger trigger = null;
        Load(() =>
        {
            text = MakeText();
            trigger = Make<GameTrigger>();
            // The forced message is only set up here; it fires later, when trigger.Invoke runs.
            var forced = Payload<ShowTextMessage>(trigger, text);
            forced.Message = "Forced";
            forced.Time = 1;
            forced.Force = true;
        });
        // One is red, so its green channel must read 0. Two is queued behind it and, as the last
        // asserts show, never appears.
        ShowTextAction.Instance.Invoke("One", 1, Color.red);
        ShowTextAction.Instance.Invoke("Two", 1);

        // At 0.7 s One is partway through fading in (alpha 0.05..0.5), by 2.0 s it is fully shown,
        // and at 3.0 s it is fading out but not yet gone.
        Run(0.7f);
        Assert.Equal("One", text.text);
        Assert.Equal(0f, text.color.g);
        Assert.InRange(text.color.a, 0.05f, 0.5f);
        Run(1.3f);
        Assert.True(text.color.a > 0.99f);
        Run(1);
        Assert.Equal("One", text.text);
        Assert.InRange(text.color.a, 0.05f, 0.9f);

        // Three is queued and then the forced message fires. It shows after 1 s, and 3.5 s later
        // it has faded to alpha 0 with neither Two nor Three taking its place, so forcing dropped
        // the queue.
        ShowTextAction.Instance.Invoke("Three");
        trigger.Invoke();
        Run(1);
        Assert.Equal("Forced", text.text);
        Run(3.5f);
        Assert.Equal("Forced", text.text);
        Assert.Equal(0f, text.color.a);
    }

    [Fact]
    public void TimeModeLocksDoorsSwapsObjectsAndPlacesEachDollFarFromThePlayer()
    {
        TimeModeController time = null;
        DoorController door = null;
        GameObject story = null, arcade = null;
        tk2dTextMesh text = null;
        // The same build runs twice, and each Load rebinds the captured locals to the new scene's
        // objects, so later asserts read the scene just loaded. The doll template starts inactive,
        // and the spawn points lie on the x axis at 1 to 14.
        Action build = () =>
        {
            text = MakeText();
            door = Make<Animator>("Door").gameObject.AddComponent<DoorController>();
            story = new GameObject("Story");
            arcade = new GameObject("Arcade");
            arcade.SetActive(false);
            time = Make<TimeModeController>();
            time.Player = new GameObject("Player").transform;
            time.DoorToOpen = new[] { door };
            time.DisableObjects = new[] { story };
            time.EnableObjects = new[] { arcade };
            time.SpawnPoints = Enumerable.Range(1, 14).Select(x => Make<Animator>("Point", new Vector3(x, 0, 0)).transform).ToArray();
            var doll = Make<DollTimeController>("Doll");
            doll.TimeController = time;
            doll.gameObject.SetActive(false);
            time.SpawnObject = doll.gameObject;
        };
        // With TimeMode not yet set true, nothing is changed: the door stays unlocked, the arcade
        // stays inactive and no doll exists.
        Load(build);
        Assert.False(door.Locked || arcade.activeSelf);
        Assert.Null(Object.FindObjectOfType<DollTimeController>());

        TemporaryInformation.TimeMode = true;
        Load(build);
        Assert.True(door.Locked);
        Assert.False(story.activeSelf);
        Assert.True(arcade.activeSelf);

        // An x above 7.5 means one of the points 8 to 14, the half farthest from the origin. The
        // first click swaps to a different doll object and Count becomes 1. The second click
        // brings back the first object, so it is reused rather than replaced.
        var first = Object.FindObjectOfType<DollTimeController>();
        Assert.True(first.transform.position.x > 7.5f);
        first.Click();
        var second = Object.FindObjectOfType<DollTimeController>();
        Assert.NotSame(first, second);
        Assert.True(second.transform.position.x > 7.5f);
        Assert.Equal(1, time.Count);
        second.Click();
        Assert.Same(first, Object.FindObjectOfType<DollTimeController>());
        Assert.Equal(2, time.Count);
        // After 0.6 s the text reports the found count, 2.
        Run(0.6f);
        Assert.Equal("Найдено кукол: 2", text.text);
    }

    [Fact]
    public void DollIsCollectedOnceAndRememberedAfterARestart()
    {
        // Id d7 becomes the prefs key CollectableItem_d7.
        Action build = () => Make<DollController>().Id = "d7";
        Load(build);
        var doll = Object.FindObjectOfType<DollController>();
        doll.Click();
        Assert.Equal(1, PlayerPrefs.GetInt("CollectableItem_d7"));
        // This relies on Unity's object truth test, which gives false once the object is
        // destroyed.
        Assert.False(doll);

        // Passing the same path makes PlayerPrefs drop its in-memory store and read the file
        // again. The doll staying gone therefore shows the key reached the file, not just the
        // store.
        Host.SetPersistentDataPath(Application.persistentDataPath);
        Load(build);
        Assert.Null(Object.FindObjectOfType<DollController>());
    }

    [Fact]
    public void LeavingLoadsTheLevelFromStageToExitAndChaptersNeedBuying()
    {
        GameTrigger trigger = null;
        StringParameter level = null;
        Action build = () =>
        {
            MakeText();
            Make<GlobalChanceController>();
            var exit = Make<LoadLevelAction>();
            exit.StageToExit = 1;
            trigger = Make<GameTrigger>();
            level = Payload<StringParameter>(trigger, exit);
        };
        // Each call rebuilds the scene, so level and trigger belong to that build. The stage
        // starts before the name is set and the trigger fires, and one frame lets the exit act.
        void Leave(string name, int stage)
        {
            Load(build);
            GlobalChanceController.Instance.StartStage(stage);
            level.Value = name;
            trigger.Invoke();
            Host.Frame();
        }

        // Stage 0 is below StageToExit 1, so the trigger does nothing: the level stays Test and no
        // analytics event is sent. At stage 1 SceneLoader loads with Forest as its target,
        // reporting Test complete and Forest started.
        Leave("Forest", 0);
        Assert.Equal("Test", Application.loadedLevelName);
        Assert.Empty(GA_iOSWrapper.Events);
        Leave("Forest", 1);
        Assert.Equal("SceneLoader", Application.loadedLevelName);
        Assert.Equal("Forest", TemporaryInformation.TargetLevelName);
        Assert.Equal(new[] { "progression status=GAProgressionStatusComplete progression01=Test",
            "progression status=GAProgressionStatusStart progression01=Forest" }, GA_iOSWrapper.Events);

        // While the chapter product is known but not bought, Intro2 is routed through
        // UnlockerScene with Intro2 kept as the level to load afterwards. Once bought, Intro2
        // loads directly, but Intro3 still goes through the unlocker, so this purchase does not
        // cover it.
        Unibiller.Initialise(new PurchasableItem { Id = "com.cysanex.horror.chapter1" });
        Leave("Intro2", 2);
        Assert.Equal("UnlockerScene", TemporaryInformation.TargetLevelName);
        Assert.Equal("Intro2", TemporaryInformation.PostUnlockLevelName);
        Unibiller.CompletePurchase("com.cysanex.horror.chapter1");
        Leave("Intro2", 1);
        Assert.Equal("Intro2", TemporaryInformation.TargetLevelName);
        Leave("Intro3", 1);
        Assert.Equal("UnlockerScene", TemporaryInformation.TargetLevelName);
        Assert.Equal("Intro3", TemporaryInformation.PostUnlockLevelName);
        Assert.Equal("SceneLoader", Application.loadedLevelName);
    }

    [Fact]
    public void WindAndMovementReachTheMaterialAndFireFadesInAndOut()
    {
        FireController fire = null;
        Load(() =>
        {
            Make<SaveManager>();
            fire = Make<FireController>();
            fire.Fire = Make<MeshRenderer>("Flame").gameObject.AddComponent<DirectionController>();
            fire.Fire.WindDirection = new Vector3(0, 0, 1);
        });
        // The material is taken once and read after each step, so the scripts must write into this
        // same instance.
        var material = fire.Fire.GetComponent<Renderer>().material;
        // After 5 s with wind along +z, _Wind.z reads -5 to two decimals and w reads 0.2. Moving
        // the flame 1 unit along +x for one frame pushes _Wind.x into -0.3..-0.1, opposite to the
        // move.
        Run(5);
        Assert.Equal(-5f, material.GetVector("_Wind").z, 2);
        Assert.Equal(0.2f, material.GetVector("_Wind").w);
        fire.Fire.transform.position = new Vector3(1, 0, 0);
        Host.Frame();
        Assert.InRange(material.GetVector("_Wind").x, -0.3f, -0.1f);

        // The flame's Hide fades out: about halfway at 0.5 s, and done by 1.1 s with the callback
        // run and visibility 0. Show fades back to 1 within 1.1 s. The controller's own Hide sets
        // 0 with no frame passing.
        var hidden = false;
        fire.Fire.Hide(() => hidden = true);
        Run(0.5f);
        Assert.InRange(material.GetFloat("_Visibility"), 0.3f, 0.7f);
        Run(0.6f);
        Assert.True(hidden);
        Assert.Equal(0f, material.GetFloat("_Visibility"));
        fire.Show();
        Run(1.1f);
        Assert.Equal(1f, material.GetFloat("_Visibility"));
        fire.Hide();
        Assert.Equal(0f, material.GetFloat("_Visibility"));
    }

    [Fact]
    public void LightsFlickerBrieflyAndTheLanternTrailsTheCamera()
    {
        // Seeding the engine's random numbers makes the flicker pattern repeat on every run.
        UnityEngine.Random.InitState(5);
        NoireBlinking noire = null;
        MeshRenderer window = null;
        SmoothRotation lantern = null;
        Camera camera = null;
        Load(() =>
        {
            noire = Make<NoireBlinking>();
            noire.Enabled = new GameObject("Lit");
            noire.Disabled = new GameObject("Dark");
            window = Make<MeshRenderer>("Window");
            window.gameObject.AddComponent<WindowLightController>();
            camera = Make<Camera>("Camera");
            camera.gameObject.tag = "MainCamera";
            lantern = Make<SmoothRotation>("Lantern");
        });
        // After one frame with the camera turned 90° about y, the lantern has turned 10 to 30°
        // towards it, trailing rather than snapping.
        camera.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.Frame();
        Assert.InRange(Quaternion.Angle(lantern.transform.rotation, Quaternion.identity), 10f, 30f);

        // On every frame exactly one of the lit and dark objects must be active. Each dark spell
        // lasts 4 to 6 frames, and after the 550 frames the lantern is within 0.1° of the camera.
        var spells = DarkSpells(() =>
        {
            Assert.NotEqual(noire.Enabled.activeSelf, noire.Disabled.activeSelf);
            return noire.Disabled.activeSelf;
        });
        Assert.NotEmpty(spells);
        Assert.All(spells, s => Assert.InRange(s, 4, 6));
        Assert.True(Quaternion.Angle(lantern.transform.rotation, camera.transform.rotation) < 0.1f);
        // The window light flickers the same way, by disabling its renderer for 4 to 6 frames at a
        // time.
        spells = DarkSpells(() => !window.enabled);
        Assert.NotEmpty(spells);
        Assert.All(spells, s => Assert.InRange(s, 4, 6));
    }

    [Fact]
    public void AnalyticsEventsReachTheBridge()
    {
        // The events reach GA_iOSWrapper.Events in call order. A final true argument turns the
        // receipt into auto. A design event without a value has no value field, while a value of 0
        // is still written.
        GA_Business.NewEvent("USD", 199, "chapter", "c1", "menu", "r1", false);
        GA_Business.NewEvent("USD", 199, "chapter", "c1", "menu", "r1", true);
        GA_Design.NewEvent("door", 0);
        GA_Design.NewEvent("door");
        GA_Error.NewEvent(GA_Error.GAErrorSeverity.GAErrorSeverityWarning, "oops");
        var business = "business currency=USD amount=199 itemType=chapter itemId=c1 cartType=menu receipt=";
        Assert.Equal(new[] { business + "r1", business + "auto", "design eventId=door value=0", "design eventId=door",
            "error severity=GAErrorSeverityWarning message=oops" }, GA_iOSWrapper.Events);
    }

    [Fact]
    public void VectorsRoundTripAsTextAndFastMagnitudeWeighsTheLongerAxis()
    {
        // Components are joined with '!'. Assert.Equal on the round trip uses Vector3.Equals, an
        // exact comparison.
        var vector = new Vector3(1.5f, 0, -2.25f);
        Assert.Equal("1.5!0!-2.25", vector.Serialize());
        Assert.Equal(vector, Vector3Serializer.Deserialize("1.5!0!-2.25"));
        // Both pairs differ by legs of 3 and 4 (true length 5), with the larger leg on y in the
        // first pair and on x in the second. The same 5.038 for both shows the estimate depends on
        // which leg is larger, not on which axis holds it.
        Assert.Equal(5.038f, new Vector2(-2, 1).FastMagnitude(new Vector2(1, 5)), 3);
        Assert.Equal(5.038f, new Vector2(4, 3).FastMagnitude(Vector2.zero), 3);
    }
}
