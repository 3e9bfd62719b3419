/*
 * Asks BillingStore to buy a product and grants it only on success: the hint packs send
 * updateHints with 2 or 5 to this object, and both yacht products notify the main-menu yacht
 * panel.
 */
using UnityEngine;

public class Purchaser : MonoBehaviour
{
	public virtual void BuyProductID(string productId)
	{
		if (!BillingStore.Purchase(productId))
		{
			Debug.Log("Purchaser: " + productId + " was not bought");
			return;
		}
		if (productId == "com.dormeza.escape.2hints")
		{
			gameObject.SendMessage("updateHints", 2);
		}
		else if (productId == "com.dormeza.escape.5hints")
		{
			gameObject.SendMessage("updateHints", 5);
		}
		else if (productId == "com.dormeza.escape.yacht" || productId == "com.dormeza.escape.yachtpromo")
		{
			GameObject.Find("Panel-MainMenuYachtAds").SendMessage("yachtPurchased");
		}
	}
}
