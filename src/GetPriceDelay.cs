using UnityEngine;

/// <summary>
/// The store's price of the new animals, empty until the store answers (OpenIABPlugin asks at start).
/// </summary>
public class GetPriceDelay : MonoBehaviour {
	public static string rec_price = string.Empty;
}
