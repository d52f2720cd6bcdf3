/*
 * Drives the level's item-spending mechanisms, the combination door, the ignition minigame and a
 * set of start-time placers and trigger actions. Each is built inside Load, then clicked, tapped,
 * invoked or fed touches frame by frame. Give builds a trigger whose payload adds one named item
 * when fired. This makes a mechanism's success or failure visible as a count, read in order
 * through Counts. Counters that live across steps, such as the static CarFuelController.UsedCount
 * and the generator's FuelCount, are set before the level loads.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MechanismTests : GameTest
{
    private static PlayerInventory Inv => PlayerInventory.Inventory;

    /// <summary>
    /// Returns counts in the order the names are given, so assertions compare arrays position by
    /// position.
    /// </summary>
    private static int[] Counts(params string[] items) => items.Select(Inv.ItemCount).ToArray();

    // Fired when the item is given.
    private static GameTrigger Give(string item)
    {
        var trigger = Make<GameTrigger>();
        // The payload targets a fresh GiveItemAction, so firing this trigger adds the item to the
        // shared inventory.
        Payload<StringParameter>(trigger, Make<GiveItemAction>()).Value = item;
        return trigger;
    }

    /// <summary>
    /// Used where a test depends on screen coordinates, as the ignition touches and the SetScale
    /// expectation do.
    /// </summary>
    private static void ScreenCamera()
    {
        var camera = Make<Camera>();
        camera.orthographic = true;
        camera.gameObject.AddComponent<tk2dCamera>();
    }

    [Fact]
    public void ItemMechanismsSpendTheirItemsAndTheTappedGeneratorFillsUntilFuelRunsOut()
    {
        // UsedCount is static and counts car tries across all cars. It is zeroed before the level
        // so that the third try overall is the one that fills.
        CarFuelController.UsedCount = 0;
        FurnanceController furnace = null;
        LiftMechanismController lift = null;
        GeneratorMechanismController g = null;
        var cars = new CarFuelController[3];
        Load(() =>
        {
            MakePlayer();
            furnace = Make<MasterAudioSource>().gameObject.AddComponent<FurnanceController>();
            furnace.Items = new[] { "Key1", "Fuel" };
            furnace.OpenTrigger = Give("Key2");
            lift = Make<MasterAudioSource>().gameObject.AddComponent<LiftMechanismController>();
            lift.Items = new[] { "Gear" };
            lift.Activate = new GameObject[0];
            lift.Deactivate = new[] { new GameObject() };
            lift.OpenTrigger = Give("Canister");
            for (var i = 0; i < 3; i++)
            {
                cars[i] = Make<CarFuelController>();
                cars[i].CanisterItem = "Canister";
                cars[i].FilledItem = "FilledCanister";
                cars[i].Fill = Give("Gear");
                cars[i].NotFill = Give("Key2");
            }
            g = Make<MasterAudioSource>("Generator", new Vector3(0, 1.6f, 2)).gameObject.AddComponent<GeneratorMechanismController>();
            g.gameObject.AddComponent<BoxCollider>();
            g.Items = new[] { "Gear" };
            g.FuelItem = "Fuel";
            g.FuelCount = 3;
            g.StartGenerator = Clip(1);
            g.Activate = g.Deactivate = new GameObject[0];
            g.OpenTrigger = Give("Key1");
            g.FilledTrigger = Give("FilledCanister");
        });
        // With only Key1 held, the furnace (Key1 and Fuel), the lift (Gear) and the car (Canister)
        // all refuse. Key1 stays 1 and no reward item appears. This refused car click does not
        // count as a try.
        Inv.AddItem("Key1");
        furnace.Click();
        lift.Click();
        cars[0].Click();
        Assert.Equal(new[] { 1, 0, 0 }, Counts("Key1", "Key2", "Canister"));
        Inv.AddItem("Fuel");
        Inv.AddItem("Gear");
        // The first click spends Key1 and Fuel and fires OpenTrigger for Key2. The second click
        // finds nothing to spend, so Key2 stays 1.
        furnace.Click();
        furnace.Click();
        // The lift spends Gear, gives Canister and deactivates its Deactivate object.
        lift.Click();
        Assert.Equal(new[] { 0, 0, 0, 1, 1 }, Counts("Key1", "Fuel", "Gear", "Key2", "Canister"));
        Assert.False(lift.Deactivate[0].activeSelf);
        Inv.AddItem("Gear");
        // The lift is already open, so this click must leave the new Gear unspent. UseItem then
        // finds it still held.
        lift.Click();
        Assert.True(Inv.UseItem("Gear"));

        // One try per car; the third overall fills.
        cars[0].Click();
        // A repeat click on the same car is ignored. Key2 goes from 1 to 3 only through cars[0]
        // and cars[1] each failing once through NotFill.
        cars[0].Click();
        cars[1].Click();
        Assert.Equal(new[] { 1, 3 }, Counts("Canister", "Key2"));
        // The third try overall fills. It spends the Canister, gives FilledCanister, and fires
        // Fill, which gives Gear.
        cars[2].Click();
        Assert.Equal(new[] { 0, 1, 1 }, Counts("Canister", "FilledCanister", "Gear"));

        var at = g.transform.position;
        Inv.AddItem("Fuel", 2);
        // The first tap only opens the generator: Gear is spent and Key1 given, while both held
        // Fuel remain.
        Tap(at);
        Assert.Equal(new[] { 0, 1, 2 }, Counts("Gear", "Key1", "Fuel"));
        // The second tap pours in both held Fuel, lowering the needed count from 3 to 1.
        Tap(at);
        Assert.Equal(1, g.FuelCount);
        Inv.AddItem("Fuel");
        // The last Fuel completes the generator. By the end of the two seconds, FilledTrigger has
        // added a second FilledCanister and the source plays StartGenerator.
        Tap(at);
        Run(2);
        Assert.Equal(2, Inv.ItemCount("FilledCanister"));
        var source = g.GetComponent<MasterAudioSource>();
        Assert.True(source.Playing && source.Source.clip == g.StartGenerator);
    }

    [Fact]
    public void SecretDoorOpensForItsCombinationAndAPressAfterAFullSequenceRestarts()
    {
        SecretDoorController door = null;
        var buttons = new SecretDoorButtonController[4];
        Load(() =>
        {
            door = Make<Animator>().gameObject.AddComponent<SecretDoorController>();
            // Combination lists button ids in pressing order: 2, then 0, then 1.
            door.Combination = new[] { 2, 0, 1 };
            door.Particles = Make<ParticleSystem>();
            door.Buttons = buttons;
            for (var i = 0; i < 4; i++)
            {
                buttons[i] = Make<Animator>().gameObject.AddComponent<SecretDoorButtonController>();
                buttons[i].gameObject.AddComponent<AudioSource>();
                buttons[i].Id = i;
                buttons[i].ParentController = door;
            }
        });
        // The host calls OnClick at the end of the press animation.
        System.Action<int[]> press = order =>
        {
            foreach (var i in order)
            {
                buttons[i].Click();
                buttons[i].OnClick();
            }
            Run(1.1f);
        };
        // A full sequence in the wrong order leaves the door shut, rewinds CurrentIndex to 0 and
        // sets Reset on the buttons' animators.
        press(new[] { 0, 1, 2 });
        Assert.False(door.Opened);
        Assert.Equal(0, door.CurrentIndex);
        Assert.True(buttons[0].GetComponent<Animator>().GetBool("Reset"));
        // The right order opens the door: Opened is set, the animator's Open bool is set and the
        // particles play.
        press(new[] { 2, 0, 1 });
        Assert.True(door.Opened && door.GetComponent<Animator>().GetBool("Open") && door.Particles.isPlaying);
        // A press after the completed sequence restarts counting, so CurrentIndex reads 0 rather
        // than 1.
        press(new[] { 3 });
        Assert.Equal(0, door.CurrentIndex);
    }

    [Fact]
    public void IgnitionCompletesWhenTouchesEnterTheCircleTenTimes()
    {
        IgnitionController ignition = null;
        Load(() =>
        {
            Make<SaveManager>();
            ScreenCamera();
            ignition = Make<IgnitionController>();
            ignition.BlackSprite = Make<tk2dSprite>();
            ignition.CircleSprite = Make<tk2dSprite>();
            ignition.PlayerController = MakePlayer();
            ignition.IgnitionSystem = Make<ParticleSystem>();
            ignition.DirectionController = Make<MeshRenderer>().gameObject.AddComponent<DirectionController>();
        });
        // Invoking an empty payload targeted at the ignition starts it. Then 2.2 seconds run
        // before any touch is fed.
        Payload<EmptyParameter>(Make<GameTrigger>(), ignition).Invoke();
        Run(2.2f);
        // In, still in, out; the last touch comes after the end.
        foreach (var x in Enumerable.Repeat(new[] { 640, 660, 0 }, 10).SelectMany(r => r).Append(640))
        {
            // Each frame has one touch at y 360. Within each triple, x 640 and 660 are inside the
            // circle and x 0 is outside, so each triple makes exactly one entry. Ten entries
            // complete the ignition.
            Host.SetTouches(new Touch { position = new Vector2(x, 360) });
            Host.Frame();
        }
        // The count of 300 particles is read after the trailing touch, so that extra entry adds
        // none.
        Assert.Equal(300, ignition.IgnitionSystem.particleCount);
        Run(1.1f);
        // After 1.1 seconds more, the black overlay is turned off.
        Assert.False(ignition.BlackSprite.gameObject.activeSelf);
    }

    [Fact]
    public void ObjectsArePlacedAtStartAndActionsOfOneTriggerReachTheirTargets()
    {
        GameTrigger trigger = null;
        Rigidbody player = null, box = null;
        Animator animator = null;
        GameObject hidden = null;
        Transform[] points = null;
        MoveToRandomPoint mover = null;
        tk2dSprite sprite = null;
        Load(() =>
        {
            ScreenCamera();
            sprite = Make<SetScale>().gameObject.AddComponent<tk2dSprite>();
            points = new[] { new GameObject().transform, new GameObject().transform };
            var copied = new GameObject("Copied");
            copied.SetActive(false);
            var shuffle = Make<ObjectShuffle>();
            shuffle.Points = points;
            // Both points are expected to hold a Copied clone as their first child at local
            // Vector3.up, the Position of the Important entry.
            shuffle.Objects = new[]
            {
                new ObjectsToInstantiate { Object = copied, Count = 1 },
                new ObjectsToInstantiate { Object = copied, Count = 2, Important = true, Position = Vector3.up }
            };
            // The assert after Load expects the mover to be parented under one of its own Points.
            mover = Make<MoveToRandomPoint>();
            mover.Points = new[] { new GameObject().transform, new GameObject().transform };

            trigger = Make<GameTrigger>();
            player = Make<Rigidbody>();
            var lift = Make<LiftController>();
            lift.Player = player.gameObject;
            lift.Parent = points[0];
            Payload<EmptyParameter>(trigger, lift);
            box = Make<ApplyForceController>().GetComponent<Rigidbody>();
            Payload<Vector3Parameter>(trigger, box).Vector = Vector3.up;
            hidden = new GameObject();
            Payload<SetStateParameter>(trigger, Make<SetStateGameObjectController>()).TargetObject = hidden;
            animator = Make<AnimationVariableController>().GetComponent<Animator>();
            Payload<AnimationParameter>(trigger, animator).Variables = new List<AnimationVariable>
            {
                new AnimationVariable { Name = "Open", Type = VariableType.Bool, Value = 1 },
                new AnimationVariable { Name = "Speed", Type = VariableType.Float, Value = 0.5f },
                new AnimationVariable { Name = "Shake", Type = VariableType.Trigger }
            };
        });
        Assert.All(points, p => Assert.True(p.GetChild(0).name == "Copied" && p.GetChild(0).localPosition == Vector3.up));
        Assert.Contains(mover.transform.parent, mover.Points);
        // The expected scale works out as x = 10 × 1280 / 720 / 64 ≈ 0.278, y = 10 / 64 = 0.15625
        // and z = 1.
        Assert.Equal(new Vector3(10 * 1280 / 720f / 64, 10 / 64f, 1), sprite.scale);

        // One Invoke fires all four payloads. The lift parents the player under points[0] and
        // makes it kinematic without gravity. The force payload sets the box's velocity to its
        // vector. The state payload hides its TargetObject. The animation payload sets a bool, a
        // float and a trigger.
        trigger.Invoke();
        Assert.Same(points[0], player.transform.parent);
        Assert.True(player.isKinematic && !player.useGravity);
        Assert.Equal(Vector3.up, box.velocity);
        Assert.False(hidden.activeSelf);
        Assert.True(animator.GetBool("Open") && animator.GetBool("Shake"));
        Assert.Equal(0.5f, animator.GetFloat("Speed"));
    }
}
