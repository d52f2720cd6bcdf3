/*
 * Exercises the player's item store in two ways. One test drives it through a level, where a
 * tapped pickup, triggers and item actions change the counts and an item renderer then shows them.
 * The other calls the count methods directly with stacked, zero, unknown and removed items. Both
 * tests read the shared static PlayerInventory.Inventory, which the base constructor clears before
 * each test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
    [Fact]
    public void TappedKeyIsGivenUsedThroughTriggersAndRenderedWithItsDescriptionOnTap()
    {
        // Resets every catalogue item to unfound again, so flags left from earlier tests cannot
        // shape which slots the renderer fills below.
        foreach (var item in AllGameObjects.Objects.Items)
        {
            item.Found = false;
        }
        OnPickupTrigger key = null;
        GameTrigger use = null;
        ItemsRenderer renderer = null;
        Load(() =>
        {
            MakePlayer();
            key = Make<OnPickupTrigger>("Key", new Vector3(0, 1.6f, 2));
            key.gameObject.AddComponent<BoxCollider>();
            var give = Make<GiveItemAction>();
            // The key's pickup payload targets the GiveItemAction, so picking the key up adds one
            // Key1.
            Payload<StringParameter>(key, give).Value = "Key1";
            var action = Make<UseItemAction>();
            action.SuccessUseTrigger = Make<GameTrigger>();
            Payload<StringParameter>(action.SuccessUseTrigger, give).Value = "Key2";
            action.FailedUseTrigger = Make<GameTrigger>();
            Payload<StringParameter>(action.FailedUseTrigger, give).Value = "Fuel";
            use = Make<GameTrigger>();
            // The use trigger asks UseItemAction to spend Key1. On success it fires
            // SuccessUseTrigger, which gives Key2. On failure it fires FailedUseTrigger, which
            // gives Fuel.
            Payload<StringParameter>(use, action).Value = "Key1";
            renderer = Make<ItemsRenderer>();
            renderer.Description = Make<tk2dTextMesh>();
            renderer.Items = new[] { "Gear", "Canister", "Key2", "Key1" };
            // There are three slots for a four-name catalogue. Only two fill, so the test can
            // check that the third stays clear.
            renderer.Sprites = new[] { Make<tk2dUIItem>(), Make<tk2dUIItem>(), Make<tk2dUIItem>() }
                .Select(i => i.gameObject.AddComponent<tk2dSprite>()).ToArray();
        });
        Tap(key.transform.position);
        Assert.False(key.gameObject.activeSelf);
        // The first use spends the picked Key1 and earns Key2. The second finds no Key1 and earns
        // Fuel. That gives counts of 0, 1 and 1.
        use.Invoke();
        use.Invoke();
        Assert.Equal(new[] { 0, 1, 1 }, new[] { "Key1", "Key2", "Fuel" }.Select(PlayerInventory.Inventory.ItemCount));

        // Catalogue order; Key1 was found and spent, Gear is hidden: neither gets a slot.
        renderer.Render();
        // Sprite names are lower case. Canister shows its _hidden variant while none is held.
        Assert.Equal(new[] { "key2", "canister_hidden" }, renderer.Sprites.Take(2).Select(s => s.CurrentSprite.name));
        Assert.Equal(Color.clear, renderer.Sprites[2].color);
        // Clicking a filled slot writes that item's description key. Clicking the hidden Canister
        // slot writes an empty string.
        renderer.Sprites[0].GetComponent<tk2dUIItem>().Click();
        Assert.Equal("_key2Description", renderer.Description.text);
        renderer.Sprites[1].GetComponent<tk2dUIItem>().Click();
        Assert.Equal(string.Empty, renderer.Description.text);

        // A slot emptied since its item was spent shows no description.
        PlayerInventory.Inventory.AddItem("Canister");
        // This render runs while Canister is held, so slot 1 shows it before it is spent.
        renderer.Render();
        PlayerInventory.Inventory.UseItem("Canister");
        renderer.Render();
        renderer.Sprites[1].GetComponent<tk2dUIItem>().Click();
        Assert.Equal(string.Empty, renderer.Description.text);
    }

    [Fact]
    public void CountsAddUpAndUsesBeyondTheCountOfZeroOrOfUnknownNamesAreRefused()
    {
        var inv = PlayerInventory.Inventory;
        // Counts stack: 2 plus 1 gives 3. HasItem accepts 3 and refuses 4. The refused use of 4
        // spends nothing, since the use of exactly 3 that follows still succeeds.
        inv.AddItem("Key1", 2);
        inv.AddItem("Key1");
        Assert.True(inv.HasItem("Key1", 3));
        Assert.False(inv.HasItem("Key1", 4));
        Assert.False(inv.UseItem("Key1", null, 4));
        Assert.True(inv.UseItem("Key1", null, 3));
        // The count is now 0, so a default single use fails and HasItems is false.
        Assert.False(inv.UseItem("Key1"));
        Assert.False(inv.HasItems("Key1"));

        // Adding zero leaves nothing to hold, and even a use of zero Fuel is refused.
        inv.AddItem("Fuel", 0);
        Assert.False(inv.HasItem("Fuel") || inv.UseItem("Fuel", null, 0));
        inv.AddItem("Nope");
        Assert.False(inv.HasItem("Nope") || inv.UseItem("Nope"));

        inv.AddItem("Key2", 2);
        // RemoveItem without a count drops both Key2: the add that follows starts again at 1, not
        // 3.
        inv.RemoveItem("Key2");
        Assert.False(inv.HasItem("Key2"));
        inv.AddItem("Key2");
        Assert.Equal(1, inv.ItemCount("Key2"));
    }
}
