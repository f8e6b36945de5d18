/*
 * Defines the in-app store catalogue for the Soomla store. It has one lifetime good bought through
 * a market product at 2.99, one virtual currency, and a 10-coin pack bought at 0.99. Start hands
 * this object to SoomlaStore.Initialize, which reads the catalogue through the IStoreAssets
 * methods below.
 */
using UnityEngine;
using Soomla.Store;

public class SoomlaIAPScript : MonoBehaviour, IStoreAssets{


	/// <summary>
	/// These item IDs link the definitions: the coin pack refers to the currency by COINS_ID, so
	/// the two strings must match.
	/// </summary>
	public static string NO_ADS_LIFETIME_PRODUCT_ID  = "no_ads";
	public static string COINS_ID  = "coins_id";
	public static string COINS_PACK10_ID  = "coins10_ID";


	/// <summary>
	/// The static catalogue objects are built when the class is first used, so they exist before
	/// Start passes this object to the store.
	/// </summary>
	public static VirtualGood NO_ADS_LTVG = new LifetimeVG (
		                                        "Unlock All",                         						 	// name
		                                        "Lets unlock everything and have more fun with this game!", 		// description
		                                        NO_ADS_LIFETIME_PRODUCT_ID,       								    // item id
		                                        new PurchaseWithMarket (
			                                        "com.examplestudio.app.unlockall",
			2.99));																									// the market-dependent specification (includes price)

	// Virtual currencies definitions
	public static VirtualCurrency COINS = new VirtualCurrency (
		                                      "Coins",                    // name
		                                      "My Coins",                 // description
		                                      COINS_ID);                       // item id

	/// <summary>
	/// Each purchase of this pack adds 10 units of the currency whose ID is COINS_ID.
	/// </summary>
	public static VirtualCurrencyPack COINS10 = new VirtualCurrencyPack 
		(
			"10 Pack",                          // name
			"10 coins",                 // description
			COINS_PACK10_ID,                         // item id
			10,                                 // number of currencies in the pack
			COINS_ID,                           // the currency associated with this pack
			new PurchaseWithMarket (
				"com.game.pack10",			
				0.99));

	void Start () {
		// Initialization must happen before any purchase or balance query through SoomlaStore.
		SoomlaStore.Initialize (this);
	}

	public int GetVersion() {
		return 0;       // Change to force schema upgrade
	}
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[] { COINS };
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[]{ NO_ADS_LTVG };
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[] { COINS10 };
	}
	
	/// <summary>
	/// No categories are defined, so an empty array is returned rather than null.
	/// </summary>
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[] { };
	}
}
