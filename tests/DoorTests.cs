/*
 * Checks door behaviour through the GameTest helpers. Load builds a scene from a lambda, Run lets
 * seconds pass between steps, and Tap or Click stands in for the player's input. MakeDoor puts a
 * KeyDoorController on an Animator object, with an audio source and a thin box collider.
 */
using UnityEngine;
using Xunit;

public class DoorTests : GameTest
{
    private static KeyDoorController MakeDoor(Vector3 position)
    {
        var door = Make<Animator>("Door", position).gameObject.AddComponent<KeyDoorController>();
        door.gameObject.AddComponent<MasterAudioSource>();
        door.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 2, 0.2f);
        return door;
    }

    [Fact]
    public void TapOnDoorOpensItAndTheGuardIgnoresQuickClicks()
    {
        KeyDoorController door = null;
        Load(() =>
        {
            MakePlayer();
            door = MakeDoor(new Vector3(0, 1.6f, 2));
        });
        Run(1.3f);

        Tap(door.transform.position);
        Assert.True(door.IsOpen);
        Assert.True(door.GetComponent<Animator>().GetBool("Open"));

        // A second click straight after the tap is ignored; a click 1.2 s later closes the door.
        door.Click();
        Assert.True(door.IsOpen);
        Run(1.2f);
        door.Click();
        Assert.False(door.IsOpen);
    }

    [Fact]
    public void KeyDoorSpendsTheKeyAndOpensAfterItsSound()
    {
        KeyDoorController door = null;
        Load(() =>
        {
            door = MakeDoor(Vector3.zero);
            door.Locked = true;
            door.KeyItem = "Key1";
            door.KeyUsed = Clip(1);
        });
        Run(2);
        PlayerInventory.Inventory.AddItem("Key1");

        // After the click the key is spent and its sound plays. A click at 0.5 s does not open the
        // door early, and by 1.1 s it is open.
        door.Click();
        Assert.False(door.Locked);
        Assert.Equal(0, PlayerInventory.Inventory.ItemCount("Key1"));
        Assert.True(door.GetComponent<MasterAudioSource>().Playing);
        Run(0.5f);
        door.Click();
        Assert.False(door.IsOpen);
        Run(0.6f);
        Assert.True(door.IsOpen);
    }
}
