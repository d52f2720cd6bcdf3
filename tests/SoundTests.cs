/*
 * Covers the sound layer: one-shot effects started by triggers or SoundManager.PlayEffect, their
 * limit and removal, the background playlist, pausing, collision and animation sounds, and the
 * stored mute flag. Effects finds effect sources by their SoundEffect name, and Tracks finds the
 * background source. Running slightly past a clip's length, such as 1.1 seconds after a Clip(1),
 * shows whether a sound was removed or has moved on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    private static AudioSource[] Effects()
    {
        // FindObjectsOfTypeAll also returns inactive objects, so an effect that is only disabled
        // still counts; an empty result means none remain.
        return Object.FindObjectsOfTypeAll(typeof(AudioSource)).Cast<AudioSource>()
            .Where(s => s.gameObject.name == "SoundEffect").ToArray();
    }

    private static AudioSource Tracks()
    {
        return GameObject.Find("BackgroundTracks").GetComponent<AudioSource>();
    }

    [Fact]
    public void TriggerPlaysAnEffectInEachPointModeAndItGoesWhenItEnds()
    {
        GameTrigger trigger = null;
        Transform parent = null;
        var clip = Clip(1);
        Load(() =>
        {
            var action = Make<PlaySoundEffectAction>();
            parent = Make<Animator>("Parent", new Vector3(10, 0, 0)).transform;
            trigger = Make<GameTrigger>();
            // Four payloads go on one trigger, one for each point mode, all with the same parent
            // and a (0, 2, 0) vector.
            foreach (var mode in new[] { PointMode.AtParent, PointMode.AtParentPosition, PointMode.AtPoint, PointMode.AtParentWithOffset })
            {
                var sound = Payload<PlaySoundEffectParameter>(trigger, action);
                sound.Sound = clip;
                sound.PointMode = mode;
                sound.Parent = parent;
                sound.Vector = new Vector3(0, 2, 0);
            }
        });

        trigger.Invoke();
        // Moving the parent after Invoke pulls the modes apart. AtParent follows it as a child to
        // (20, 0, 0), AtParentPosition stays where the parent was at (10, 0, 0), AtPoint uses the
        // vector as a world point, and AtParentWithOffset follows as a child at parent plus
        // vector, (20, 2, 0).
        parent.position = new Vector3(20, 0, 0);
        var effects = Effects();
        Assert.All(effects, e => Assert.True(e.isPlaying && e.clip == clip));
        Assert.Equal(new[] { parent, null, null, parent }, effects.Select(e => e.transform.parent));
        Assert.Equal(new[] { new Vector3(20, 0, 0), new Vector3(10, 0, 0), new Vector3(0, 2, 0), new Vector3(20, 2, 0) },
            effects.Select(e => e.transform.position));
        Run(1.1f);
        Assert.Empty(Effects());
    }

    [Fact]
    public void EffectsBeyondTheLimitAreSkippedUnlessImportant()
    {
        var clip = Clip(1);
        // Six ordinary requests leave five effects, so the sixth is dropped; passing true as the
        // last argument lets an important seventh through past the limit.
        for (var i = 0; i < 6; i++)
        {
            SoundManager.PlayEffect(clip, Vector3.zero, null, false);
        }
        Assert.Equal(5, Effects().Length);
        SoundManager.PlayEffect(clip, Vector3.zero, null, true);
        Assert.Equal(6, Effects().Length);

        // Once the one-second clips end, the limit is free again and a new effect plays alone.
        Run(1.1f);
        SoundManager.PlayEffect(clip, Vector3.zero, null, false);
        Assert.Single(Effects());
    }

    [Fact]
    public void PlaylistPlaysTracksOneAfterAnotherAndRoundAgain()
    {
        var first = Clip(1);
        var second = Clip(2);
        // With clips of 1 and 2 seconds, the second is playing at 1.1 seconds and the first comes
        // round again at 3.1 seconds.
        Load(() => Make<Playlist>().Clips = new[] { first, second });
        Assert.Same(first, Tracks().clip);
        Run(1.1f);
        Assert.Same(second, Tracks().clip);
        Assert.True(Tracks().isPlaying);
        Run(2);
        Assert.Same(first, Tracks().clip);
    }

    [Fact]
    public void PauseHoldsDoorSoundsAndEffectsButNotTheBackgroundTracks()
    {
        DoorController door = null;
        Load(() =>
        {
            door = Make<Animator>("Door").gameObject.AddComponent<DoorController>();
            door.gameObject.AddComponent<MasterAudioSource>();
            door.Locked = true;
            door.LockedSound = Clip(1);
            Make<Playlist>().Clips = new[] { Clip(5) };
        });
        var source = door.GetComponent<MasterAudioSource>();
        door.Click();
        SoundManager.PlayEffect(Clip(1), Vector3.zero, null, false);
        Assert.True(source.Playing);

        // During a 2-second pause the door's locked sound stops and the effect stays, but the
        // background track keeps playing and passes 1.9 seconds.
        TimeExtension.Pause();
        Run(2);
        Assert.False(source.Playing);
        Assert.Single(Effects());
        Assert.True(Tracks().isPlaying);
        Assert.True(Tracks().time > 1.9f);

        // Resume restarts the door sound, and both it and the effect finish 1.1 seconds later.
        TimeExtension.Resume();
        Assert.True(source.Playing);
        Run(1.1f);
        Assert.False(source.Playing);
        Assert.Empty(Effects());
    }

    [Fact]
    public void HitsFasterThanTwoInTheLayerAndAnimationEventsPlayThroughTheirSource()
    {
        OnHitSound hit = null;
        PlayAnimationSound animation = null;
        Load(() =>
        {
            hit = Make<OnHitSound>();
            hit.Sound = Clip(1);
            // Only layer 8 is admitted, and a hit sounds only when its relative velocity is above
            // 2. The wall at speed 2 and the floor on layer 0 stay silent, while the wall at 2.1
            // plays.
            hit.Layer = 1 << 8;
            animation = Make<PlayAnimationSound>();
        });
        var wall = new GameObject("Wall") { layer = 8 };
        hit.gameObject.SendMessage("OnCollisionEnter", new Collision(wall, new Vector3(0, 2, 0)));
        hit.gameObject.SendMessage("OnCollisionEnter", new Collision(new GameObject("Floor"), new Vector3(0, 5, 0)));
        Assert.False(hit.GetComponent<MasterAudioSource>().Playing);
        hit.gameObject.SendMessage("OnCollisionEnter", new Collision(wall, new Vector3(0, 0, 2.1f)));
        Assert.True(hit.GetComponent<MasterAudioSource>().Playing);

        var clip = Clip(1);
        var source = animation.GetComponent<MasterAudioSource>();
        // A second PlaySound while the clip is still going does not restart it, so nothing plays
        // 1.1 seconds after the first call. Play with true does restart, so the source is still
        // playing at that point.
        animation.PlaySound(clip);
        Run(0.6f);
        animation.PlaySound(clip);
        Run(0.5f);
        Assert.False(source.Playing);
        source.Play(clip);
        Run(0.6f);
        source.Play(clip, true);
        Run(0.5f);
        Assert.True(source.Playing);
    }

    [Fact]
    public void MuteSilencesSoundAndIsRememberedAfterARestart()
    {
        var folder = Application.persistentDataPath;
        // IsMute sets AudioListener.volume to 0 or 1. Pointing the host at the same persistent
        // data folder again stands for a restart, after which IsMute reads the stored value back.
        SoundManager.IsMute = true;
        Assert.Equal(0f, AudioListener.volume);
        Host.SetPersistentDataPath(folder);
        Assert.True(SoundManager.IsMute);

        SoundManager.IsMute = false;
        Assert.Equal(1f, AudioListener.volume);
        Host.SetPersistentDataPath(folder);
        Assert.False(SoundManager.IsMute);
    }
}
