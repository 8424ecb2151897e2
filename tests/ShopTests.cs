/*
 * Opens the armory from the menu with seeded coins and stock, then buys through the Screens[1]
 * confirm window. It then checks saved coins and counts, the shown prices, the sold-out markers
 * and Persistant.Static.Prices.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	/// <summary>
	/// Every armory test marks Google Play as already signed in, so booting the menu makes no
	/// sign-in call.
	/// </summary>
	static void Armory(string prefs)
	{
		Prefs("googlelogin=1 " + prefs);
		Boot(1);
		Do("wait 1", "MainuMenuController LoadArmory", "wait 0.5");
	}

	[Fact]
	public void Shop_ShowsPricesAndBuysWhatTheCoinsCover()
	{
		Armory("TotalCoins=1000");
		Assert.Equal("50", Text("Gun2BulletPrice"));
		Assert.Equal("0", Text("Gun2BulletCount"));
		Assert.Equal("150", Text("ShieldPriceTxt"));
		// rocket maps to the gun2 ammo: buying it spends 50 of 1000 coins and raises the count to
		// 1. The next price doubles to 100, and Prices[0] shows the same value.
		Do("Screens[1] ShowConfirm rocket");
		Assert.True(Obj("ConfirmWindow").activeSelf);
		Do("Screens[1] ConfirmYes");
		Assert.False(Obj("ConfirmWindow").activeSelf);
		Assert.Equal(950, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Gun2BulletCount"));
		Assert.Equal("1", Text("Gun2BulletCount"));
		Assert.Equal("100", Text("Gun2BulletPrice"));
		Assert.Equal(100, Persistant.Static.Prices[0]);
		// ConfirmNo closes the window and charges nothing.
		Do("Screens[1] ShowConfirm magnet", "Screens[1] ConfirmNo");
		Assert.False(Obj("ConfirmWindow").activeSelf);
		Assert.Equal(950, PlayerPrefs.GetInt("TotalCoins"));
		NoErrors();
	}

	[Fact]
	public void Shop_OpensNothingForAnUnaffordableOrUnknownItem()
	{
		Armory("TotalCoins=0");
		// With no coins, neither the shield nor an unknown name opens the window; with 99 coins
		// the lazer at 100 is refused while the flame at 50 is offered.
		Do("Screens[1] ShowConfirm shield", "Screens[1] ShowConfirm nothing");
		Assert.False(Obj("ConfirmWindow").activeSelf);
		Armory("TotalCoins=99");
		Do("Screens[1] ShowConfirm lazer");
		Assert.False(Obj("ConfirmWindow").activeSelf);
		Do("Screens[1] ShowConfirm flame");
		Assert.True(Obj("ConfirmWindow").activeSelf);
	}

	[Fact]
	public void Shop_PriceFloorsAre50And100ForTheLazer()
	{
		// One stocked gun4 round still leaves its price at 100, the floor for gun4 and gun5; gun2
		// and gun3 sit at 50, and the shields at 150.
		Armory("Gun4BulletCount=1");
		Assert.Equal("50", Text("Gun3BulletPrice"));
		Assert.Equal("100", Text("Gun4BulletPrice"));
		Assert.Equal("100", Text("Gun5BulletPrice"));
		Assert.Equal(new[] { 50, 50, 100, 100, 150, 150 }, Persistant.Static.Prices);
	}

	[Fact]
	public void Shop_SoldOutAtTheCap_WithItsAchievementWhenSignedIn()
	{
		// At 5 shields the shield is sold out, so SoldOut[0] shows, its buy button hides and its
		// price reads 999999. Buying the tenth lazer round sells gun5 out the same way and unlocks
		// its achievement while connected, and a further purchase takes no coins.
		Armory("TotalCoins=5000 Gun5BulletCount=9 ShieldCount=5");
		Assert.True(Obj("SoldOut[0]").activeSelf);
		Assert.False(Obj("BuyButtons[0]").activeSelf);
		Assert.Equal("999999", Text("ShieldPriceTxt"));
		GooglePlayConnection.state = GPConnectionState.STATE_CONNECTED;
		Do("Screens[1] ShowConfirm lazer", "Screens[1] ConfirmYes");
		Assert.Equal(10, PlayerPrefs.GetInt("Gun5BulletCount"));
		Assert.True(Obj("SoldOut[5]").activeSelf);
		Assert.False(Obj("BuyButtons[5]").activeSelf);
		Assert.True(Printed("unlock achievement_im_a_charging_mah_lazer"));
		Assert.Equal(999999, Persistant.Static.Prices[3]);
		int coins = PlayerPrefs.GetInt("TotalCoins");
		Do("Screens[1] ShowConfirm lazer", "Screens[1] ConfirmYes");
		Assert.Equal(coins, PlayerPrefs.GetInt("TotalCoins"));
	}
}
