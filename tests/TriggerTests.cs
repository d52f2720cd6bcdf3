/*
 * Tests GameTrigger and its subclasses: how payloads reach their target actions, constant and
 * curve chances under GlobalChanceController stages, cooldown and one-time limits, stage changes
 * with task text, and the click, pickup, enter, stay, look, start, paused and counter triggers.
 * Most triggers are made by Giver, so each firing shows up as one more Key1, read through Keys.
 * The count carries across a Load within a test, so expected counts keep rising. Fixed Random
 * seeds make the chance rolls repeatable.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TriggerTests : GameTest
{
    private static int Keys => PlayerInventory.Inventory.ItemCount("Key1");

    // A trigger whose payload gives Key1 through GiveItemAction.
    private static T Giver<T>(Vector3 position = default(Vector3)) where T : GameTrigger
    {
        var trigger = Make<T>(typeof(T).Name, position);
        Payload<StringParameter>(trigger, Make<GiveItemAction>()).Value = "Key1";
        return trigger;
    }

    private static GlobalChanceController Stages(params string[] tasks)
    {
        // ShowTextAction is put on a text mesh before the controller is made, so stage tasks have
        // a mesh to show on.
        Make<tk2dTextMesh>("Text").gameObject.AddComponent<ShowTextAction>();
        var stages = Make<GlobalChanceController>();
        stages.TaskTextPerStage = tasks;
        return stages;
    }

    // A curve from 0 to 1 over the window start..finish.
    private static TriggerChanceCurve Rise(float start, float finish)
    {
        var curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        return new TriggerChanceCurve { ChanceCurve = curve, StartTime = start, FinishTime = finish };
    }

    [Fact]
    public void TriggerHandsEachPayloadToItsTargetsActionInOrder()
    {
        var trigger = Giver<GameTrigger>();
        var use = Make<UseItemAction>();
        use.SuccessUseTrigger = Make<GameTrigger>();
        Payload<StringParameter>(use.SuccessUseTrigger, Make<GiveItemAction>()).Value = "Key2";
        Payload<StringParameter>(trigger, use).Value = "Key1";

        // The Key1 payload runs before the UseItemAction one, so Key1 is there to be used up, and
        // the success trigger then gives Key2.
        trigger.Invoke();
        Assert.Equal(0, Keys);
        Assert.Equal(1, PlayerInventory.Inventory.ItemCount("Key2"));
    }

    [Fact]
    public void ConstantChanceIsRolledOnceOrPerStage()
    {
        GlobalChanceController stages = null;
        Load(() => stages = Stages());
        Random.InitState(7);
        var trigger = Giver<GameTrigger>();
        // A chance of 0 never fires and a chance of 1 always does, whatever the seed.
        trigger.TriggerType = TriggerType.ConstantChanse;
        trigger.TriggerChanceConstant = 0;
        trigger.Invoke();
        Assert.Equal(0, Keys);
        trigger.TriggerChanceConstant = 1;
        trigger.Invoke();
        Assert.Equal(1, Keys);

        // With ChancePerStage the list is read at the current stage: stage 0 reads 0 and gives
        // nothing, and stage 1 reads 1 and gives a key.
        trigger.ChancePerStage = true;
        trigger.TriggerChanceConstants = new List<float> { 0, 1 };
        trigger.Invoke();
        Assert.Equal(1, Keys);
        stages.StartStage(1);
        trigger.Invoke();
        Assert.Equal(2, Keys);
        // A stage past the list rolls 1.0.
        trigger.TriggerChanceConstants[1] = 0;
        stages.StartStage(2);
        trigger.Invoke();
        Assert.Equal(3, Keys);

        // Before the controller's Start no stage has begun, which rolls 1.0 too.
        Load(null);
        trigger = Giver<GameTrigger>();
        trigger.TriggerType = TriggerType.ConstantChanse;
        trigger.ChancePerStage = true;
        trigger.TriggerChanceConstants = new List<float> { 0 };
        trigger.Invoke();
        Assert.Equal(4, Keys);
    }

    [Fact]
    public void CurvesAreReadOverTheTimeSpentInTheStage()
    {
        GlobalChanceController stages = null;
        Load(() =>
        {
            stages = Stages();
            stages.GlobalChances = new[] { Rise(30, 50), Rise(30, 50) };
        });
        Random.InitState(7);
        var trigger = Giver<GameTrigger>();
        trigger.TriggerType = TriggerType.ChanceBetweenCurvesOverTime;
        // The trigger's curve rises over 10 to 30 seconds, so at 20 seconds it reads (20 - 10) /
        // 20 = 0.5.
        trigger.TriggerChanceCurve = Rise(10, 30);
        Run(20);
        Assert.Equal(0.5f, trigger.GetCurrentCurveChance(), 2);
        Run(11);
        // At 31 seconds the trigger curve is at 1, but the stage multiplier has barely started its
        // 30 to 50 rise, and the roll fails. At 40 seconds the multiplier is (40 - 30) / 20 = 0.5,
        // and at 51 seconds both are at 1 and the roll succeeds.
        trigger.Invoke();
        Assert.Equal(0, Keys);
        Run(9);
        Assert.Equal(0.5f, GlobalChanceController.CurrentMultiplier, 2);
        Run(11);
        trigger.Invoke();
        Assert.Equal(1, Keys);

        // Starting stage 1 resets the time spent in the stage, so its curve reads 0 and the
        // constant-chance roll after it gives no key.
        stages.StartStage(1);
        Assert.Equal(0f, GlobalChanceController.CurrentMultiplier);
        trigger.TriggerType = TriggerType.ConstantChanse;
        trigger.Invoke();
        Assert.Equal(1, Keys);
    }

    [Fact]
    public void CooldownAndOneTimeHoldBackRepeats()
    {
        var cooled = Giver<GameTrigger>();
        cooled.NeedCooldown = true;
        cooled.Cooldown = 1;
        var once = Giver<GameTrigger>();
        once.OneTime = true;
        Run(1);

        // Of the two quick invokes on each trigger, only the first counts: cooled waits its 1
        // second and once never fires again, which gives 2 keys. A second later only cooled fires,
        // which makes 3.
        cooled.Invoke();
        cooled.Invoke();
        once.Invoke();
        once.Invoke();
        Assert.Equal(2, Keys);
        Run(1);
        cooled.Invoke();
        once.Invoke();
        Assert.Equal(3, Keys);

        // A failed roll does not start the cooldown.
        Run(1);
        // Both calls happen at the same moment, so the Always call would be held back if the
        // chance-0 call had started the 1-second cooldown.
        cooled.TriggerType = TriggerType.ConstantChanse;
        cooled.TriggerChanceConstant = 0;
        cooled.Invoke();
        cooled.TriggerType = TriggerType.Always;
        cooled.Invoke();
        Assert.Equal(4, Keys);
    }

    [Fact]
    public void IntegerPayloadMovesTheStageForwardAndShowsItsTask()
    {
        PlayerInformation.SharedInformation.CurrentStage = 1;
        GlobalChanceController stages = null;
        Load(() =>
        {
            stages = Stages("Find the key", "Open the gate");
            stages.LevelId = 3;
        });
        // With the shared stage set to 1 beforehand, loading level 3 leaves 3 under the
        // CurrentStage key in PlayerPrefs.
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentStage"));
        var text = ShowTextAction.Instance.GetComponent<tk2dTextMesh>();
        var trigger = Make<GameTrigger>();
        var stage = Payload<IntegerParameter>(trigger, stages);
        stage.Value = 1;
        // The stage 0 task is shown on load and has faded out by 6 seconds.
        Run(6);
        Assert.Equal("Find the key", text.text);
        Assert.Equal(0f, text.color.a);

        // A payload value of 1 moves to stage 1, whose task is fully shown at 3.9 seconds and
        // faded again by 6 seconds.
        trigger.Invoke();
        Assert.Equal(1, GlobalChanceController.CurrentStage);
        Run(3.9f);
        Assert.Equal("Open the gate", GlobalChanceController.CurrentTask);
        Assert.Equal("Open the gate", text.text);
        Assert.Equal(1f, text.color.a, 2);
        Run(2.1f);
        Assert.Equal(0f, text.color.a);

        // A value of 0 does not move the stage back from 1 and shows no text.
        stage.Value = 0;
        trigger.Invoke();
        Run(2);
        Assert.Equal(1, GlobalChanceController.CurrentStage);
        Assert.Equal(0f, text.color.a);
    }

    [Fact]
    public void TimeModeIgnoresStagesAndHasNoTask()
    {
        TemporaryInformation.TimeMode = true;
        PlayerInformation.SharedInformation.CurrentStage = 5;
        GlobalChanceController stages = null;
        Load(() =>
        {
            stages = Stages("Find the key");
            stages.LevelId = 3;
            stages.GlobalChances = new[] { Rise(10, 30) };
        });
        var trigger = Make<GameTrigger>();
        Payload<IntegerParameter>(trigger, stages).Value = 1;
        trigger.Invoke();

        // In time mode the stage payload has no effect: the stage stays -1 with an empty task, and
        // the shared CurrentStage of 5 is left alone.
        Assert.Equal(-1, GlobalChanceController.CurrentStage);
        Assert.Equal(string.Empty, GlobalChanceController.CurrentTask);
        Assert.Equal(5, PlayerInformation.SharedInformation.CurrentStage);
        // The multiplier follows the first global curve, 10 to 30 seconds, so it reads 0.5 at 20
        // seconds.
        Run(20);
        Assert.Equal(0.5f, GlobalChanceController.CurrentMultiplier, 2);
        // Per-stage chances read the first one.
        var giver = Giver<GameTrigger>();
        giver.TriggerType = TriggerType.ConstantChanse;
        giver.ChancePerStage = true;
        giver.TriggerChanceConstants = new List<float> { 4, 0 };
        giver.Invoke();
        Assert.Equal(1, Keys);
    }

    [Fact]
    public void TapsClickTriggersAndAPickupFiresOnceAndHides()
    {
        OnClickTrigger click = null;
        GameObject child = null;
        OnPickupTrigger pickup = null;
        Load(() =>
        {
            MakePlayer();
            // The first target is tapped on its own 0.5-unit collider. The second is reached
            // through the Handle child, whose ChildClickController hands the tap to it.
            click = Giver<OnClickTrigger>(new Vector3(-1, 1.6f, 2));
            click.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
            child = Make<BoxCollider>("Handle").gameObject;
            child.transform.parent = Giver<OnClickTrigger>(new Vector3(0, 1.6f, 2)).transform;
            child.transform.localPosition = Vector3.zero;
            child.AddComponent<ChildClickController>();
            pickup = Giver<OnPickupTrigger>(new Vector3(1, 1.6f, 2));
            pickup.gameObject.AddComponent<BoxCollider>();
        });

        Tap(click.transform.position);
        Assert.Equal(1, Keys);
        Tap(child.transform.position);
        Assert.Equal(2, Keys);
        Tap(pickup.transform.position);
        Assert.Equal(3, Keys);
        Assert.False(pickup.gameObject.activeSelf);
        // Once hidden, the pickup gives nothing more, even when clicked directly.
        pickup.Click();
        Assert.Equal(3, Keys);
    }

    [Fact]
    public void EnterStayAndLookTriggersWatchLayersTimeAndGaze()
    {
        Host.RegisterLayer("Trigger", 9);
        var body = Make<BoxCollider>("Body");
        body.gameObject.layer = 8;
        var enter = Giver<OnEnterTrigger>();
        // Only layer 8 is watched, so the Stranger on the default layer is ignored.
        enter.TriggerObject = 1 << 8;
        enter.SendMessage("OnTriggerEnter", Make<BoxCollider>("Stranger"));
        Assert.Equal(0, Keys);
        enter.SendMessage("OnTriggerEnter", body);
        Assert.Equal(1, Keys);

        var stay = Giver<OnStayTrigger>();
        stay.TriggerObject = 1 << 8;
        // Stay needs one unbroken second inside: leaving after 0.5 seconds resets it, and it fires
        // 1.1 seconds after re-entering.
        stay.TriggerTime = 1;
        stay.SendMessage("OnTriggerEnter", body);
        Run(0.5f);
        stay.SendMessage("OnTriggerExit", body);
        Run(1);
        Assert.Equal(1, Keys);
        stay.SendMessage("OnTriggerEnter", body);
        Run(1.1f);
        Assert.Equal(2, Keys);

        // One gaze on a LookableObject ahead, one on an OnLookTrigger to the right.
        var eyes = Make<LookTriggerCaller>("Eyes");
        // Both gazes see layers 9 and 0. Eyes looks along +z at the Sign 5 units ahead, and Side
        // is turned 90 degrees toward the OnLookTrigger 5 units along +x.
        eyes.Mask = 1 << 9 | 1;
        var side = Make<LookTriggerCaller>("Side");
        side.transform.rotation = Quaternion.Euler(0, 90, 0);
        side.Mask = eyes.Mask;
        var sign = Make<LookableObject>("Sign", new Vector3(0, 0, 5));
        sign.gameObject.AddComponent<BoxCollider>();
        sign.gameObject.layer = 9;
        var look = Giver<OnLookTrigger>(new Vector3(5, 0, 0));
        look.OneTime = true;
        var lookEnter = Giver<OnLookEnterTrigger>();
        lookEnter.Lookable = sign;
        lookEnter.TriggerObject = 1 << 8;
        // Entering before the Sign has been seen gives nothing.
        lookEnter.SendMessage("OnTriggerEnter", body);
        Assert.Equal(2, Keys);

        Run(0.1f);
        Assert.True(sign.Visible);
        Assert.Equal(2, Keys);
        // On layer 0 the look trigger gave nothing in the first 0.1 seconds; on layer 9 it fires,
        // and OneTime keeps it to a single key.
        look.gameObject.layer = 9;
        Run(0.1f);
        Assert.Equal(3, Keys);
        lookEnter.SendMessage("OnTriggerEnter", body);
        Assert.Equal(4, Keys);
        // With Eyes switched off, after 5.1 seconds the Sign no longer counts as seen, and
        // entering gives nothing.
        eyes.gameObject.SetActive(false);
        Run(5.1f);
        lookEnter.SendMessage("OnTriggerEnter", body);
        Assert.Equal(4, Keys);
    }

    [Fact]
    public void StartPauseAndCounterInvokeLater()
    {
        // InvokeGameTriggerAtStart fires its trigger during Load, before any Run.
        Load(() => Make<InvokeGameTriggerAtStart>().Trigger = Giver<GameTrigger>());
        Assert.Equal(1, Keys);

        var paused = Giver<PausedGameTrigger>();
        // The pause falls between 1 and 2 seconds, so nothing has arrived by 0.9 seconds and the
        // key is there by 2.1.
        paused.MinPause = 1;
        paused.MaxPause = 2;
        paused.Invoke();
        Run(0.9f);
        Assert.Equal(1, Keys);
        Run(1.2f);
        Assert.Equal(2, Keys);

        var counter = Make<CounterController>();
        counter.TargetCount = 3;
        counter.CompleteTrigger = Giver<GameTrigger>();
        var count = Make<GameTrigger>();
        Payload<EmptyParameter>(count, counter);
        // With TargetCount 3 the counter fires on the third count and starts over. Five counts
        // give one key, and the sixth completes the second round.
        for (var i = 0; i < 5; i++)
        {
            count.Invoke();
        }
        Assert.Equal(3, Keys);
        count.Invoke();
        Assert.Equal(4, Keys);
    }
}
