/// <summary>
/// The shop page; its window is typed, so callers reach ShopWindow without a cast.
/// </summary>
public class ShopSubScreen : SubScreen
{
	public new ShopWindow GetWindow
	{
		get
		{
			return (ShopWindow)this.window;
		}
	}

	public override void OnPurchaseSuccess(string product)
	{
		// ScreenMain greys out the night theme and offer buttons itself; remove ads is left to the
		// shop.
		if (product == IAPurchaser.productIDRemoveAds)
		{
			this.GetWindow.DisableRemoveAdsButton();
		}
	}
}
