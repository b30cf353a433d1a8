using UnityEngine;

/// <summary>
/// The bridge from IAPPurchase's buttons to the store: asks the price at start, buys the new
/// animals (ToBuy) and reloads what the account owns (ToConsume). The store answers by message.
/// </summary>
public class OpenIABPlugin : MonoBehaviour {
	public static string s_productId = "new_animals";

	void Start(){
		BillingService.QueryPrice(this, s_productId);
	}

	public void ToBuy(){
		Purchase().ShowColliderWall();
		BillingService.Purchase(this, s_productId);
	}

	public void ToConsume(){
		BillingService.QueryInventory(this);
	}

	void OnPrice(string price){
		GetPriceDelay.rec_price = price;
	}

	void OnPurchaseSucceeded(string sku){
		Purchase().DeleteColliderWall();
		Purchase().CheckPurchase();
	}

	void OnPurchaseFailed(string sku){
		Purchase().DeleteColliderWall();
		Purchase().SendMessage("SetColliderOpen");
	}

	void OnInventory(string[] owned){
		if(System.Array.IndexOf(owned, s_productId) >= 0){
			Purchase().CheckPurchase();
		}else{
			Purchase().reloadbtn.collider.enabled = true;
		}
	}

	IAPPurchase Purchase(){
		return FindObjectOfType<IAPPurchase>();
	}
}
