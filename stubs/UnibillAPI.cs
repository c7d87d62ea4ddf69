// Stand-in for the in-app billing plug-in: there is no store here, so every purchase answers
// unpaid and grants nothing, and a restore finds nothing owned.
using UnityEngine;

public class UnibillAPI
{
	public static readonly UnibillAPI Instance = new UnibillAPI();

	public void PurchaseItem(string item) => Debug.Log("Billing.PurchaseItem " + item + ": unpaid, nothing granted");
	public void RestoreAllItems() => Debug.Log("Billing.RestoreAllItems: nothing owned");
}
