using UnityEngine;

/// <summary>
/// The buy button of a shop tile: a tap buys its product at the current price.
/// </summary>
public class PurchaseButton : MonoBehaviour {

	[System.NonSerialized]
	public Product product;

	void OnClick() {
		Singleton<StoreManager>.Instance.Purchase(product);
	}
}
