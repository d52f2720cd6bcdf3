/*
 * Runs the player through frame-by-frame scenes and checks how it works with the components around
 * it: health loss, regeneration and death, tap and drag input, the joystick with floor step
 * sounds, the Slender, scarecrow and crow enemies, and cutscenes. Each test builds its scene
 * inside Load, then moves time forward with Run or single Host frames and reads the state that
 * results. Moves and Drag are probes reused across the tests. PlayerInformation.SharedInformation
 * outlives a test, so a test that changes ControlType puts it back.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    // A blocked player does not run.
    private static bool Moves(TapController player)
    {
        // Only one frame is stepped after the short run request, so a changed position can only
        // come from that request.
        var from = player.transform.position;
        player.Run(0.02f);
        Host.Frame();
        return player.transform.position != from;
    }

    private static float Drag(float x, float y)
    {
        Host.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(x, y) });
        Host.Frame();
        var pitch = Camera.main.transform.localEulerAngles.x;
        // localEulerAngles reports 0 to 360, so a pitch of -2 degrees reads back as 358;
        // subtracting 360 gives -2, which callers compare as a signed angle.
        return pitch > 180 ? pitch - 360 : pitch;
    }

    [Fact]
    public void DamageBleedsRegeneratesAfterThePauseAndKillShowsTheDieWindow()
    {
        TapController player = null;
        Load(() => player = MakePlayer());
        var health = player.GetComponent<PlayerHealthController>();
        health.DamagedSound = Clip(1);
        health.RegenerateSound = Clip(1);
        // Losing 30 of 100 leaves 70, and the damage overlay alpha is expected near 0.3 while the
        // damage clip plays.
        health.Damage(30);
        // Health holds at 70 for the first 4.9 seconds, because regeneration waits for a pause
        // after the damage.
        Run(4.9f);
        Assert.Equal(70, health.CurrentHealth);
        Assert.True(health.Source.Playing && health.Source.Source.clip == health.DamagedSound);
        Assert.InRange(health.DamageSprite.color.a, 0.29f, 0.31f);
        // At 6.4 seconds health has started climbing (75 to 85), and the clip playing then is kept
        // to compare with RegenerateSound at the end.
        Run(1.5f);
        Assert.InRange(health.CurrentHealth, 75, 85);
        var regenerating = health.Source.Source.clip;
        Run(3);
        Assert.Equal(100, health.CurrentHealth);
        Assert.False(health.Source.Playing);
        Assert.Equal(0f, health.DamageSprite.color.a);

        // Kill hides the joystick, sets the Die flag and blocks movement at once; the die window
        // and the game pause follow within 2 seconds.
        health.Kill();
        Assert.False(player.MoveJoystick.gameObject.activeSelf);
        Assert.True(player.GetComponent<Animator>().GetBool("Die"));
        Assert.False(Moves(player));
        Run(2);
        Assert.True(health.DieWindow.activeSelf && TimeExtension.Paused);
        Assert.Same(health.RegenerateSound, regenerating);
    }

    [Fact]
    public void TapsClickDragsTurnRunMovesAndBlockStopsAll()
    {
        TapController player = null;
        OnPickupTrigger near = null;
        Load(() =>
        {
            player = MakePlayer();
            near = Make<BoxCollider>("Near", new Vector3(0, 1.6f, 2)).gameObject.AddComponent<OnPickupTrigger>();
        });
        var info = PlayerInformation.SharedInformation;
        info.LookSens = 2;
        info.InvertLook = false;
        // While blocked, the tap on the pickup and the drag must do nothing, which the later
        // activeSelf check confirms.
        player.Block(true);
        Tap(near.transform.position);
        Drag(10, 5);
        Assert.False(Moves(player));
        player.Block(false);
        Assert.True(near.gameObject.activeSelf);
        Tap(near.transform.position);
        Assert.False(near.gameObject.activeSelf);

        // With LookSens 2, a drag of (10, 5) pitches the camera to -2 degrees and turns the player
        // body to yaw 4, so horizontal look turns the body and vertical look tilts the camera.
        Assert.Equal(-2, Drag(10, 5), 3);
        Assert.Equal(4, player.transform.eulerAngles.y, 3);
        info.InvertLook = true;
        // With InvertLook on, a vertical drag of 5 moves the pitch the other way, from -2 back to
        // 0.
        Assert.Equal(0, Drag(0, 5), 3);
        var from = player.transform.position;
        player.Run(1);
        Run(1.5f);
        Assert.InRange(Vector3.Distance(from, player.transform.position), 3.9f, 4.1f);
    }

    [Fact]
    public void JoystickMovesClampedWithFloorStepsAndType2ShowsItWherePressed()
    {
        // Set before the scene is built and reset to 0 at the end, since SharedInformation
        // outlives the test.
        PlayerInformation.SharedInformation.ControlType = 2;
        Joystick stick = null;
        StepSoundController steps = null;
        var gravel = Clip(0.3f);
        Load(() =>
        {
            stick = MakePlayer().MoveJoystick;
            stick.transform.position = new Vector3(0, 1.6f, 1);
            stick.radius = 0.5f;
            steps = Camera.main.transform.parent.gameObject.AddComponent<StepSoundController>();
            steps.StepsSource = Make<MasterAudioSource>();
            var floor = Make<StepsSoundsData>("Floor", new Vector3(0, -1, 0));
            floor.Clips = new[] { gravel };
            floor.gameObject.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
        });
        // In this control type the joystick stays hidden until pressed, and no step clip plays
        // before the player has walked.
        Assert.False(stick.Parent.activeSelf);
        steps.PlayStepSound();
        Assert.False(steps.StepsSource.Playing);

        var point = new Vector3(1280, 360, 1);
        // The box sits one unit further along the same screen point, so a press on the joystick
        // there must not count as a tap on the pickup.
        var box = Make<BoxCollider>("Box", Camera.main.ScreenToWorldPoint(point + Vector3.forward)).gameObject.AddComponent<OnPickupTrigger>();
        // The press and the raw touch share fingerId 5, which ties them together; the joystick
        // then appears at the world point under the press.
        stick.uiItem.Press(new tk2dUITouch { position = point, fingerId = 5 });
        Host.SetTouches(new Touch { fingerId = 5, position = point, phase = TouchPhase.Began });
        Assert.Equal(Camera.main.ScreenToWorldPoint(point), stick.Parent.transform.position);
        // After one second the stick reads full right (1, 0) and the camera has moved about 2
        // units along x; the step sound then uses the Floor's gravel clip.
        Run(1);
        Assert.Equal(new Vector2(1, 0), stick.GetPosition());
        Assert.Equal(2, Camera.main.transform.position.x, 1);
        Assert.True(box.gameObject.activeSelf);
        steps.PlayStepSound();
        Assert.True(steps.StepsSource.Playing && steps.StepsSource.Source.clip == gravel);
        stick.uiItem.Release();
        Assert.False(stick.Parent.activeSelf);
        PlayerInformation.SharedInformation.ControlType = 0;
    }

    [Fact]
    public void SlenderDrainsHealthWhileSeenIsEscapedByAvoidTapsAndHidesLater()
    {
        // A fixed seed makes every Random roll in this test repeatable.
        Random.InitState(1);
        TapController player = null;
        SlenderController s = null;
        SpawnSlenderParameter spawn = null;
        Load(() =>
        {
            player = MakePlayer();
            s = Make<BoxCollider>("Slender", new Vector3(0, 0, -50)).gameObject.AddComponent<SlenderController>();
            s.gameObject.AddComponent<Animator>();
            s.MainMesh = s.gameObject.AddComponent<MeshRenderer>();
            s.VisibleTarget = s.transform;
            s.VisibleMask = -1;
            s.Player = player;
            s.PlayerHealth = player.GetComponent<PlayerHealthController>();
            s.BlackSprite = Make<tk2dSprite>();
            s.TapForce = 10;
            s.TapTimeCurve = new AnimationCurve(new Keyframe(0, 3), new Keyframe(1, 3));
            // The spawn parameter travels as a GameTrigger payload aimed at the Slender, so Invoke
            // places it at the Point 5 units ahead.
            spawn = Payload<SpawnSlenderParameter>(Make<GameTrigger>(), s);
            spawn.Position = Make<Animator>("Point", new Vector3(0, 1.6f, 5)).transform;
        });
        spawn.Invoke();
        Run(1);
        Assert.InRange(s.PlayerHealth.CurrentHealth, 89, 92);
        for (var i = 0; i < 5; i++)
        {
            // Five avoid presses with TapForce 10 are expected to turn the player more than 90
            // degrees away within 4 seconds. After that the avoid button hides, the player can
            // move, and a minute later the Slender is parked at (-1000, -1000, -1000).
            player.AvoidButton.Press(new tk2dUITouch());
        }
        Run(4);
        Assert.True(Quaternion.Angle(Quaternion.identity, player.transform.rotation) > 90);
        Assert.False(player.AvoidButton.gameObject.activeSelf);
        Assert.True(Moves(player));
        Run(60);
        Assert.Equal(new Vector3(-1000, -1000, -1000), s.transform.position);

        // A forced spawn behind the player wrenches through the raycast; hiding ends the wrench.
        spawn.ForceLook = true;
        spawn.Position.position = Camera.main.transform.position - Camera.main.transform.forward * 5;
        spawn.Invoke();
        Run(0.1f);
        Assert.False(Moves(player));
        s.Hide();
        Run(3);
        Assert.True(Moves(player) && !s.Visible);
    }

    [Fact]
    public void ScarecrowSeesInItsConeWithinDistanceTurnsDamagesAndIdlesAfter5s()
    {
        TapController player = null;
        ScarecowController s = null;
        Load(() =>
        {
            // From about 8 units away the player is not seen; moved to the origin, it is 5 units
            // from the head and inside the cone the head faces at yaw 160.
            player = MakePlayer(new Vector3(0, 0, -3));
            player.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 4, 1);
            s = Make<Animator>("Scarecrow", new Vector3(0, 0, 5)).gameObject.AddComponent<ScarecowController>();
            s.Head = Make<Animator>("Head", new Vector3(0, 1.6f, 5)).transform;
            s.Head.rotation = Quaternion.Euler(0, 160, 0);
            s.VisibleMask = -1;
            s.PlayerHealth = player.GetComponent<PlayerHealthController>();
            s.gameObject.AddComponent<MasterAudioSource>();
            s.SeePlayer = Clip(2);
        });
        Run(0.5f);
        Assert.False(s.PlayerVisible);
        player.transform.position = Vector3.zero;
        Run(1);
        Assert.True(s.PlayerVisible);
        // One second of being seen costs about 10 health, turns the body to yaw 90 and plays
        // SeePlayer for over 0.9 seconds.
        Assert.InRange(s.PlayerHealth.CurrentHealth, 89, 91);
        Assert.Equal(90, s.transform.eulerAngles.y, 0);
        Assert.True(s.GetComponent<MasterAudioSource>().Source.time > 0.9f);
        // Even 30 units away the scarecrow keeps PlayerVisible for 5 seconds after the player
        // leaves, then goes idle.
        player.transform.position = new Vector3(0, 0, -30);
        Run(4.9f);
        Assert.True(s.PlayerVisible);
        Run(0.2f);
        Assert.False(s.PlayerVisible);
    }

    [Fact]
    public void CrowFliesUpOnItsActionForFiveSecondsThenDisappears()
    {
        CrowController crow = null;
        Load(() =>
        {
            crow = Make<MasterAudioSource>().gameObject.AddComponent<CrowController>();
            crow.gameObject.AddComponent<Animator>();
            crow.FlySound = Clip(1);
        });
        Payload<EmptyParameter>(Make<GameTrigger>(), crow).Invoke();
        Assert.True(crow.GetComponent<Animator>().GetBool("Fly"));
        // At 5.4 seconds the crow is still active and above 2.3 units; by 5.6 seconds it has been
        // deactivated.
        Run(5.4f);
        Assert.True(crow.gameObject.activeSelf && crow.transform.position.y > 2.3f);
        Run(0.2f);
        Assert.False(crow.gameObject.activeSelf);
    }

    [Fact]
    public void CutsceneSwapsCamerasBlocksAndPlaysThePathThenCompletesBack()
    {
        CutsceneController c = null;
        CameraPathAnimatorParameter path = null;
        Load(() =>
        {
            c = Make<CutsceneController>();
            c.PlayerController = MakePlayer();
            c.PlayerCamera = Camera.main.gameObject;
            c.CutsceneCamera = new GameObject();
            c.CutsceneCamera.SetActive(false);
            c.BlackSprite = Make<tk2dSprite>();
            path = Payload<CameraPathAnimatorParameter>(Make<GameTrigger>(), c);
            path.Value = Make<CameraPathAnimator>();
            path.OnCompleteTrigger = Make<GameTrigger>();
            // OnCompleteTrigger gives Key1 through this payload, which is checked once the
            // cutscene has ended.
            Payload<StringParameter>(path.OnCompleteTrigger, Make<GiveItemAction>()).Value = "Key1";
        });
        var black = c.BlackSprite.gameObject;
        path.Invoke();
        // The black cover shows first, and the path starts and the cameras swap later, between 0.3
        // and 0.8 seconds.
        Run(0.3f);
        Assert.True(black.activeSelf && !path.Value.isPlaying);
        Run(0.5f);
        Assert.True(path.Value.isPlaying && c.CutsceneCamera.activeSelf && !c.PlayerCamera.activeSelf);
        Assert.False(Moves(c.PlayerController));

        // CompleteCutscene brings back the player camera, hides the cover and unblocks movement
        // within 1.5 seconds.
        c.CompleteCutscene();
        Run(1.5f);
        Assert.True(c.PlayerCamera.activeSelf && !c.CutsceneCamera.activeSelf && !black.activeSelf);
        Assert.Equal(1, PlayerInventory.Inventory.ItemCount("Key1"));
        Assert.True(Moves(c.PlayerController));
    }
}
