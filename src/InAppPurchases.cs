using UnityEngine;
using System;
using UnityEngine.Purchasing;

public class InAppPurchases : MonoBehaviour, IStoreListener
{

	private static InAppPurchases instance;

	/// <summary>
	/// Lazily found in the scene. Returns null when no instance exists.
	/// </summary>
	public 	static InAppPurchases Instance 
	{
		get {
			if (instance == null) 
			{
				instance = GameObject.FindObjectOfType (typeof(InAppPurchases)) as InAppPurchases;
			}

			return instance;
		}
	}


	/// <summary>
	/// The grant amounts for these ids are set in ProcessPurchase, not by the constant names.
	/// </summary>
	public static string SKU_PURCHASE_CONSUMABLE_COINS_500 = "com.zalteren.police.prison.bus.simulator.5000coins";
	public static string SKU_PURCHASE_CONSUMABLE_COINS_1500 = "com.zalteren.police.prison.bus.simulator.10000coins";
	public static string SKU_PURCHASE_CONSUMABLE_COINS_2500 = "com.zalteren.police.prison.bus.simulator.15000coins";
	public static string SKU_PURCHASE_NONCONSUMABLE_BUSES = "com.zalteren.police.prison.bus.simulator.2buses";
	public static string SKU_PURCHASE_NONCONSUMABLE_AllLEVELS = "com.zalteren.police.prison.bus.simulator.alllevels";
	public static string SKU_PURCHASE_NONCONSUMABLE_COINS_REMOVEADS = "com.zalteren.police.prison.bus.simulator.removeads";

    public	InAppItem[] 				In_App_items;

	/// <summary>
	/// Static, so the store connection outlives this component and is shared across scenes.
	/// </summary>
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	public	PlayerSelection				ps;

	void Start()
	{
		// Defaults the ads flag to 0 so later reads find a stored value.
		if (!PlayerPrefs.HasKey ("RemoveAds")) {
			PlayerPrefs.SetInt ("RemoveAds", 0);
		}

		//If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null)
		{
			//Begin to configure our connection to Purchasing
			InitializePurchasing();
		}

		ps = FindObjectOfType<PlayerSelection>();

	}
		
	public void InitializePurchasing() 
	{
		// Only returns early after OnInitialized has stored both references.
		if (IsInitialized())
		{
			return;
		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Each inspector item is registered with its matching store type. Items of any other type
		// are skipped.
		for (int i = 0; i < In_App_items.Length; i++) 
		{
			if (In_App_items[i].Type == InAppItem.IAP_Type.Consumable)
			{
				Debug.Log ("consumable : "+ In_App_items[i].IAP_ID);
				builder.AddProduct (In_App_items[i].IAP_ID, ProductType.Consumable);
			}
			else if (In_App_items[i].Type == InAppItem.IAP_Type.Non_Consumable)
			{
				Debug.Log ("non-consumable : "+ In_App_items[i].IAP_ID);
				builder.AddProduct (In_App_items[i].IAP_ID, ProductType.NonConsumable);
			}
			else if (In_App_items[i].Type == InAppItem.IAP_Type.Subscription)
			{
				Debug.Log ("subscription : "+ In_App_items[i].IAP_ID);
				builder.AddProduct (In_App_items[i].IAP_ID, ProductType.Subscription);
			}
		}

        //Non-Consumables
        builder.AddProduct(SKU_PURCHASE_NONCONSUMABLE_BUSES, ProductType.NonConsumable);
        // Together with the line above, these three are registered whether or not the item list
        // holds them.
        builder.AddProduct(SKU_PURCHASE_NONCONSUMABLE_AllLEVELS, ProductType.NonConsumable);
		builder.AddProduct (SKU_PURCHASE_NONCONSUMABLE_COINS_REMOVEADS, ProductType.NonConsumable);

        // The result arrives later through OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized ()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}


	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log ("OnInitialized: PASS");

		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
	}


	/// <summary>
	/// Every item whose id matches is granted. Returning Complete tells Unity Purchasing the
	/// purchase is finished, so it is not delivered again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {

		for (int i = 0; i < In_App_items.Length; i++) {

            // Ordinal comparison: ids must match exactly, including case.
            if (string.Equals(args.purchasedProduct.definition.id, In_App_items [i].IAP_ID, StringComparison.Ordinal))
            {
				// Rewarded_Coins is added for the matched item, on top of the per-id PlayerPrefs
				// grants below.
				_DataManager.Instance.Coins += In_App_items [i].Rewarded_Coins;
				if (In_App_items [i].IAP_ID == InAppPurchases.SKU_PURCHASE_CONSUMABLE_COINS_500) {
					// A missing key reads as 0, so the first purchase of this id stores 5000.
					PlayerPrefs.SetInt ("CoinsController", PlayerPrefs.GetInt ("CoinsController") + 5000);
				}
				if (In_App_items [i].IAP_ID == InAppPurchases.SKU_PURCHASE_CONSUMABLE_COINS_1500) {
					PlayerPrefs.SetInt ("CoinsController", PlayerPrefs.GetInt ("CoinsController") + 10000);
				}
				if (In_App_items [i].IAP_ID == InAppPurchases.SKU_PURCHASE_CONSUMABLE_COINS_2500) {
					PlayerPrefs.SetInt ("CoinsController", PlayerPrefs.GetInt ("CoinsController") + 15000);
				}
				if (In_App_items [i].IAP_ID == InAppPurchases.SKU_PURCHASE_NONCONSUMABLE_BUSES) {

					PlayerPrefs.SetInt ("buses", 1);
				}
				if (In_App_items [i].IAP_ID == InAppPurchases.SKU_PURCHASE_NONCONSUMABLE_AllLEVELS) {
					PlayerPrefs.SetInt ("buses", 1);
					_DataManager.Instance.LevelsUnlocked = 9;
				}
				if (In_App_items [i].IAP_ID == InAppPurchases.SKU_PURCHASE_NONCONSUMABLE_COINS_REMOVEADS) {
					_DataManager.Instance.CurrentNo = 1;
				}
			} 
			else {
				// Runs for every item that does not match, not once per purchase.
				Debug.Log(string.Format("Purchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
			}
		}
		// Saves once, after all grants are applied.
		PlayerPrefs.Save ();
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

    /// <summary>
    /// Buying needs finished initialization and a product the store reports as available. Otherwise
    /// it only logs.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

	/// <summary>
	/// itemNo indexes the inspector item list. An out-of-range value throws.
	/// </summary>
	public void BuyItem(int itemNo)
	{
		Debug.Log ("asasaasasasa " + itemNo);

		Debug.Log (In_App_items[itemNo].IAP_ID);

		BuyProductID (In_App_items[itemNo].IAP_ID);
	}


	public void Update()
	{

	}

	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// ... begin restoring purchases
			Debug.Log("RestorePurchases started ...");

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) => {

				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else
		{
			Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

    /// <summary>
    /// carId is passed on directly as a store product id.
    /// </summary>
    public void Purchase_car(string carId)
    {
        BuyProductID(carId);
    }
}
