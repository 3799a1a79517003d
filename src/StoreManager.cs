using UnityEngine;
using SerializableClasses;

/// <summary>
/// The in-game products, bought with the coins the runs collect, and the label keys of the shop
/// tiles.
/// </summary>
public class StoreManager : Singleton<StoreManager> {

	public Product[] inGameProducts = {
		NewProduct("wingsuit", "Wingsuit", Product.Type.NonConsumable, 1, 250, null),
		NewProduct("magnetTimerLevel", "Coin Magnet", Product.Type.LevelUp, 5, 0, new int[] { 100, 200, 400, 800, 1600 }),
		NewProduct("hoverTimerLevel", "Hover", Product.Type.LevelUp, 5, 0, new int[] { 100, 200, 400, 800, 1600 })
	};

	[Localize]
	public string purchased = "purchased";
	[Localize]
	public string purchase_button = "purchase_button";
	[Localize]
	public string upgrade_complete = "upgrade_complete";
	[Localize]
	public string upgrade_button = "upgrade_button";

	static Product NewProduct(string id, string name, Product.Type type, int max, int price, int[] priceLevels) {
		Product product = new Product();
		product.id = id;
		product.name = name;
		product.description = "product_" + id;
		product.type = type;
		product.max = max;
		product.price = price;
		product.priceLevels = priceLevels ?? new int[0];
		return product;
	}

	/// <summary>
	/// Buys the product's ownership or its next level; false when it is owned, at max or dearer
	/// than the coins. The profile is saved and the change reaches the game and the shop tiles.
	/// </summary>
	public bool Purchase(Product product) {
		StatProfile profile = Singleton<StatsManager>.Instance.statsProfile;
		int level = product.value;
		bool levelUp = product.type == Product.Type.LevelUp;
		if (level >= (levelUp ? product.max : 1)) {
			return false;
		}
		int price = levelUp ? product.priceLevels[level] : product.price;
		if (price > profile.coins) {
			return false;
		}
		// Taken from this device's own coins: the coins setter would write the linked total here
		profile._coins -= price;
		product.value = level + 1;
		Debug.Log(string.Format("Bought {0} for {1} coins", product.id, price));

		Singleton<iCloudSyncManager>.Instance.SaveProfile();
		Singleton<iCloudSyncManager>.Instance.PropigateChanges();
		if (Singleton<GuiShop>.Instance != null) {
			Singleton<GuiShop>.Instance.UpdateProductModules();
		}
		return true;
	}
}
