// Stand-in for Unibill's PurchasableItem: a store product as the store describes it.
public class PurchasableItem
{
    public string Id { get; set; }
    public string localizedPriceString { get; set; }
    public string localizedTitle { get; set; }
    public string isoCurrencySymbol { get; set; }
    public decimal localizedPrice { get; set; }
    public decimal priceInLocalCurrency { get; set; }
}
