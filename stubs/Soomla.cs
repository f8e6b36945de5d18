// Stand-in for the Soomla store (billing): it reads the catalog it is given and says what it offers.
// It answers unpaid: nothing is ever bought.
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public record PurchaseWithMarket(string productId, double price);

	public record VirtualItem(string name, string description, string itemId);

	public record VirtualCurrency(string name, string description, string itemId) : VirtualItem(name, description, itemId);

	public abstract record VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType) : VirtualItem(name, description, itemId);

	public record LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : VirtualGood(name, description, itemId, purchaseType);

	public record VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseWithMarket purchaseType) : VirtualItem(name, description, itemId);

	public record VirtualCategory(string name);

	public static class SoomlaStore
	{
		// Reads the catalog and says what the store now offers.
		public static void Initialize(IStoreAssets assets)
		{
			Debug.Log("Store catalog, version " + assets.GetVersion());
			foreach (VirtualItem item in assets.GetCurrencies().Concat<VirtualItem>(assets.GetGoods()).Concat(assets.GetCurrencyPacks()))
				Debug.Log("Store offers " + item);
			Debug.Log("Store categories: " + assets.GetCategories().Length);
		}
	}
}
