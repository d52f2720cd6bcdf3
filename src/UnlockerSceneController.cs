/*
 * Unlock screen for the level in TemporaryInformation.PostUnlockLevelName. Maps that level to a
 * chapter product, fills price and text, and loads the level once that product's purchase
 * completes. Back and any unknown level return to the menu.
 */
using UnityEngine;

public class UnlockerSceneController : Window
{

	public tk2dUIItem Button;
	public tk2dTextMesh Price;
	public tk2dTextMesh Header;
	public tk2dTextMesh Description;
	public tk2dSprite Photo;
	public tk2dTextMesh NotInitialized;
	public string iapId;

	public override void Back()
	{
		LevelLoader.LoadLevel("Menu");
	}
		
	void Start()
	{
		if(!Unibiller.Initialised)
		{
			NotInitialized.gameObject.SetActive(true);
			Button.gameObject.SetActive(false);
		}

		var levelId = "";
		switch(TemporaryInformation.PostUnlockLevelName)
		{
		case "Intro2": 
			levelId = "chapter1";
			break;
		case "Intro3": 
			levelId = "chapter2";
			break;
		default:
			// Returns before the button and purchase event are hooked, so nothing is subscribed.
			LevelLoader.LoadLevel("Menu");
			return;
		}
		iapId = "com.cysanex.horror." + levelId;		

		var purchasableItem = Unibiller.GetPurchasableItemById(iapId);
		if(purchasableItem != null) {
			Price.text = purchasableItem.localizedPriceString ?? purchasableItem.localizedPrice.ToString();
			if(levelId == "chapter1")
			{
				Header.text = "_mansion";
				Description.text = "_mansionDescription";
			}
			if(levelId == "chapter2")
			{
				Header.text = "_cellar";
				Description.text = "_cellarDescription";
			}
			Photo.SetSprite(levelId);
		}

		Button.OnClick += () =>
		{
			Unibiller.initiatePurchase(iapId, string.Empty);
		};

		Unibiller.onPurchaseComplete += Unibiller_onPurchaseComplete;
	}

	void OnDestroy()
	{
		// The purchase event is static, so without this removal it would keep referencing and
		// calling this destroyed component.
		Unibiller.onPurchaseComplete -= Unibiller_onPurchaseComplete;
	}

	void Unibiller_onPurchaseComplete (PurchasableItem obj)
	{
		// Completed purchases of other products are ignored here.
		if(obj.Id == iapId)
		{
			LevelLoader.LoadLevel(TemporaryInformation.PostUnlockLevelName);
		}
	}
}
