/*
 * Shows the store price and title of the product named in Init, and buys it on click.
 */
using UnityEngine;
using System.Globalization;

public class UnlockableObjectController : MonoBehaviour
{

	public tk2dUIItem Button;
	public tk2dTextMesh Price;
	public tk2dTextMesh Description;
	public string iapId;

	void Start()
	{

		Button.OnClick += () =>
		{
			Unibiller.initiatePurchase(iapId, string.Empty);
		};
	}

	public void Init(string id)
	{
		iapId = "com.cysanex.horror." + id;
		var purchasableItem = Unibiller.GetPurchasableItemById(iapId);
		if(purchasableItem != null) {
			// Without a formatted price, joins the invariant-culture number, a space and the
			// currency symbol, so 1.5 shows as "1.5" then the symbol.
			Price.text = purchasableItem.localizedPriceString ?? purchasableItem.priceInLocalCurrency.ToString (CultureInfo.InvariantCulture) + " " + purchasableItem.isoCurrencySymbol;
			Description.text = purchasableItem.localizedTitle;
		}
	}
}
