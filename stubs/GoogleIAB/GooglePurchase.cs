// Stand-in for prime31's GooglePurchase and GoogleSkuInfo (Google In-App Billing plug-in): a purchase and a product as
// the billing answers list them.

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }

	public GooglePurchase(string productId, string purchaseToken)
	{
		this.productId = productId;
		this.purchaseToken = purchaseToken;
		purchaseState = GooglePurchaseState.Purchased;
	}

	public string productId { get; private set; }
	public string purchaseToken { get; private set; }
	public GooglePurchaseState purchaseState { get; private set; }

	public override string ToString()
	{
		return "<GooglePurchase> productId: " + productId + ", purchaseState: " + purchaseState;
	}
}

/// <summary>priceAmountMicros is a string here: the game stores it in a string field.</summary>
public class GoogleSkuInfo
{
	public GoogleSkuInfo(string productId, string title, string description, string price, string priceAmountMicros)
	{
		this.productId = productId;
		this.title = title;
		this.description = description;
		this.price = price;
		this.priceAmountMicros = priceAmountMicros;
	}

	public string productId { get; private set; }
	public string title { get; private set; }
	public string description { get; private set; }
	public string price { get; private set; }
	public string priceAmountMicros { get; private set; }

	public override string ToString()
	{
		return "<GoogleSkuInfo> productId: " + productId + ", title: " + title + ", price: " + price;
	}
}
