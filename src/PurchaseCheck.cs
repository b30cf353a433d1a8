/*
 * At start, when IAPPurchase.IsPurchased() is false, destroys threenewanimal and every object in
 * newanimalcollider, so only buyers keep them.
 */
using UnityEngine;

public class PurchaseCheck : MonoBehaviour
{
    public GameObject threenewanimal;
    public GameObject[] newanimalcollider;
    // Use this for initialization
    void Start()
    {
        if (IAPPurchase.IsPurchased())
        {
            return;
        }
        else
        {
            Destroy(threenewanimal);
            for (int i = 0; i < newanimalcollider.Length; i++)
            {
                Destroy(newanimalcollider[i]);
            }
        }
    }

}
