/*
 * Purchase window for a chapter. Show builds the store product id from the item name and fills the
 * price, header, description and photo when the store knows that product, then opens the window.
 * The button buys whichever id Show set last.
 */
using UnityEngine;

public class UnlockController : Window
{
	public tk2dUIItem Button;
	public tk2dTextMesh Price;
	public tk2dTextMesh Header;
	public tk2dTextMesh Description;
	public tk2dTextMesh NotInitialized;
	public tk2dSprite Photo;
	public string iapId;

	void Start()
	{

		Button.OnClick += () =>
		{
			Unibiller.initiatePurchase(iapId, string.Empty);
		};
	}

	public void Show(string item)
	{
		if(!Unibiller.Initialised)
		{
			NotInitialized.gameObject.SetActive(true);
			Button.gameObject.SetActive(false);
		}
		iapId = "com.cysanex.horror." + item;		
		var purchasableItem = Unibiller.GetPurchasableItemById(iapId);
		if(purchasableItem != null) {
			// Falls back to the numeric price when the store gives no formatted string.
			Price.text = purchasableItem.localizedPriceString ?? purchasableItem.localizedPrice.ToString();
			if(item == "chapter1")
			{
				Header.text = "_mansion";
				Description.text = "_mansionDescription";
			}
			if(item == "chapter2")
			{
				Header.text = "_cellar";
				Description.text = "_cellarDescription";
			}
			Photo.SetSprite(item);
		}

		ShowWindow(true);
	}
}
