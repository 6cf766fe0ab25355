/*
 * Describes a store entry's type and coin price, read by Store_ViewPresenter.BuyBooster.
 */
using UnityEngine;

public class Store_Item : MonoBehaviour {

	public	StoreItemType	_type;

	public	int		price;

	void Start ()
    {
	
	}
}
