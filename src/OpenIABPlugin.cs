using UnityEngine;

/// <summary>
/// The bridge from IAPPurchase's buttons to the store.
/// </summary>
public class OpenIABPlugin : MonoBehaviour {
	public void ToBuy(){
	}

	public void ToConsume(){
	}
}
