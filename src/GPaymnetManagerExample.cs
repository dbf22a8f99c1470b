/*
 * Registers four product IDs with the AndroidInAppPurchaseManager singleton, connects to the store
 * and reacts to its events. Control runs from init through on_billing_setup_finished and
 * retrieveProducDetails to on_retrieve_produc_finished, which sets the inited flag and settles
 * anything already owned. The three consumable SKUs are consumed as soon as they are bought, and
 * CritV is credited only when the consume event reports success; the ad-removal SKU is kept and
 * applied through AMan. The static handlers reach the scene component through the static instance
 * set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class GPaymnetManagerExample : MonoBehaviour {

	public const string GET_750 = "get_dol_750";
	public const string GET_1000 = "get_dol_1000";
	public const string GET_1500 = "get_dol_1500";
	public const string REMOVE_ADS = "remove_ads";
	
	/// <summary>
	/// The first 44 characters pass through bs before use, and the remainder is appended unchanged.
	/// </summary>
	public const string bepk = "zq}u~Ruyu__F_S]p\u000EO\u0004uviqqvy{tvi\u000Cvzq}ut_\u007Ftviqv]B|sRcNkHdPc15pYve";
	/// <summary>
	/// Both arrays are refreshed after each successful credit or ad removal.
	/// </summary>
	public gd [] gds;
	public gdsimple [] gdss;
	public InAppBuyOkPopup buyOkPopup;
	
	/// <summary>
	/// Assigned in Awake; NotifyBuyOk is reached through it, so Awake must have run before any
	/// purchase or consume event arrives.
	/// </summary>
	private static GPaymnetManagerExample instance;
	
	/// <summary>
	/// Becomes true only after product details load successfully, and nothing here resets it.
	/// </summary>
	private static bool _isInited = false;
	
	void Awake() {
		instance = this;
		
	}

	/// <summary>
	/// Products and listeners are registered before loadStore starts the connection.
	/// </summary>
	public static void init() {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(GET_750);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(GET_1000);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(GET_1500);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addProduct(REMOVE_ADS);

		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", OnProductPurchased);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_consumed", OnProductConsumed);
		
		SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
		SA_Singleton<AndroidInAppPurchaseManager>.instance.loadStore(gbepk());
		
		
		
	}
	
	/// <summary>
	/// Joins, in this fixed order, the bs output of the first 44 characters, the rest of bepk,
	/// CritV.gvn(), a literal, PPEnc.gkkt(), another literal and fin(); changing any part or the
	/// order changes the string given to loadStore.
	/// </summary>
	private static string gbepk() {
		string sk = bepk.Substring(0, 44);
		return bs("7847", sk) + bepk.Substring(44, bepk.Length - 44) + CritV.gvn() + "afrIhjzgEnYbPBWtlqNEZ2L1vE5R084UZBx+XlD9kN7ynFuzzq+pAH13Ev0oucHdaDJxIONedhkyrSDg3v5PhAAM5N+2/ifRbTS6hXIBHsApvHlf8e0MQA0Mb8PcxFIGurI" + PPEnc.gkkt() + "68FVCa4m31WvKyug8H4x3mcR5hQ3h4n9raRMkWVJge8" + fin();
	}
	
	private static string fin() {
		return "dUCAuHYwIDAQAB";
	}
	
	public static void purchase(string SKU) {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.purchase(SKU);
	}
	
	public static void consume(string SKU) {
		SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(SKU);
	}
	
	public static bool isInited {
		get {
			return _isInited;
		}
	}
	
	/// <summary>
	/// Consumables are not credited here; consuming them leads to OnProcessingConsumeProduct.
	/// REMOVE_ADS is never consumed, so it stays owned. Any other SKU is ignored.
	/// </summary>
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		switch(purchase.SKU) {
			case GET_750:
				SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(purchase.SKU);
			break;
			case GET_1000:
				SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(purchase.SKU);
			break;
			case GET_1500:
				SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(purchase.SKU);
			break;
			case REMOVE_ADS:
				AMan.setD();
				instance.NotifyBuyOk(REMOVE_ADS);
			break;
		}
	}

	/// <summary>
	/// Each case reads the current value with ggmdbz and writes it back raised by the SKU's amount,
	/// e.g. 700 + 50 = 750 for GET_750.
	/// </summary>
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		switch(purchase.SKU) {
			case GET_750:
				CritV.sgmdb(CritV.ggmdbz() + 700 + 50);
				instance.NotifyBuyOk(GET_750);
			break;
			case GET_1000:
				CritV.sgmdb(CritV.ggmdbz() + 950 + 50);
				instance.NotifyBuyOk(GET_1000);
			break;
			case GET_1500:
				CritV.sgmdb(CritV.ggmdbz() + 1450 + 50);
				instance.NotifyBuyOk(GET_1500);
			break;
		}
	}
	
	/// <summary>
	/// Calls RefreshD on every gdss entry, then on every gds entry.
	/// </summary>
	void refreshGDS() {
		foreach(gdsimple simple in gdss) {
			simple.RefreshD();
		}
		foreach(gd display in gds) {
			display.RefreshD();
		}
	}
	
	void NotifyBuyOk(string item) {
		buyOkPopup.GetComponent<dfPanel>().Show();
		buyOkPopup.setItem(item);
		refreshGDS();
	}
	
	
	// EVENTS:
	
	private static void OnProductPurchased (CEvent e) {
		BillingResult result = e.data as BillingResult;
		if(result.isSuccess) {
			OnProcessingPurchasedProduct(result.purchase);
		}
		
		Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
		Debug.Log(result.purchase.originalJson);
	}
	
	private static void OnProductConsumed (CEvent e) {
		BillingResult result = e.data as BillingResult;
		if(result.isSuccess) {
			OnProcessingConsumeProduct(result.purchase);
		}
		
		
		
		Debug.Log("Cousume Responce: " + result.response.ToString() + " " + result.message);
	}
	
	/// <summary>
	/// Removes itself so it handles only one setup result, and on success requests product details
	/// before listening for their completion.
	/// </summary>
	private static void OnBillingConnected(CEvent e) {
		BillingResult result = e.data as BillingResult;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);
		if(result.isSuccess) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
			SA_Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
		}
		Debug.Log("Connection Responce: " + result.response.ToString()  + " " + result.message);
	}
	
	/// <summary>
	/// Also removes itself after one call; the flag and reconciliation happen only on success.
	/// </summary>
	private static void OnRetriveProductsFinised(CEvent e) {
		BillingResult result = e.data as BillingResult;
		SA_Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
		if(result.isSuccess) {
			_isInited = true;
			checkForBoughtProducts();
		}
		
		
		Debug.Log("Connection Responce: " + result.response.ToString() + " " + result.message);

	}
	
	/// <summary>
	/// Any consumable the inventory still lists as purchased is consumed now and credited through
	/// OnProductConsumed. If REMOVE_ADS is not owned but AMan reports ads disabled, is_cheatter is
	/// set and resetD is called; if it is owned but ads are enabled, setD applies it.
	/// </summary>
	private static void checkForBoughtProducts() {
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(GET_750)) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(GET_750);
		}
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(GET_1000)) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(GET_1000);
		}
		if(SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(GET_1500)) {
			SA_Singleton<AndroidInAppPurchaseManager>.instance.consume(GET_1500);
		}
		if(!SA_Singleton<AndroidInAppPurchaseManager>.instance.inventory.IsProductPurchased(REMOVE_ADS)) {
			if(AMan.isADisabled()) {
				AMan.is_cheatter = true;
				AMan.resetD();
			}
		} else if(!AMan.isADisabled()) {
			AMan.setD();
		}
	}
	
	/// <summary>
	/// XORs each character of v with k[i % k.Length], so with a four-character key v[5] uses k[1];
	/// output length equals v's, and applying it twice with the same key gives back v.
	/// </summary>
	private static string bs(string k, string v) {
		var sb = new StringBuilder();
		for (int i = 0; i < v.Length; i++)
			sb.Append((char)(v[i] ^ k[i % k.Length]));
		return sb.ToString();
	}
}
