/*
 * Bridges in-app purchases to an Android Java class. Init stores the product list and sends the
 * public key with this GameObject's name; purchase and restore send a product id and consumable
 * flag as JSON. Every outbound call goes through Jni, and the native side answers later with a
 * JSON string to JniCallback, which picks the matching delegate.
 */
using System.Collections.Generic;
using UnityEngine;
using OGPush_SimpleJSON;

public delegate void OGIapDelegate(string productId, bool isSuccess);

/// <summary>
/// In-app billing through the maker's Java plug-in, which answers each purchase and restore
/// through JniCallback.
/// </summary>
public class OGIap : Singleton<OGIap>, IOGIap
{
	bool m_logEnabled;
	public bool LogEnabled {
		get { return m_logEnabled; }
		set { m_logEnabled = value; }
	}

	/// <summary>
	/// Created on the first Jni call and reused afterwards.
	/// </summary>
	AndroidJavaObject m_jo;

	public List<OGIapProductData> ProductDataList { get; private set; }
	public OGIapDelegate OnPurchaseProductComplete { get; set; }
	public OGIapDelegate OnRestoreProductComplete { get; set; }

	public void Init(string inAppBillingBase64EncodedRSAPublicKey, List<OGIapProductData> productDataList)
	{
		ProductDataList = productDataList;

		var jsonObject = new JSONClass ();
		jsonObject.Add ("unityObjectName", new JSONData(gameObject.name));
		jsonObject.Add ("inAppBillingBase64EncodedRSAPublicKey", new JSONData(inAppBillingBase64EncodedRSAPublicKey));
		Jni ("Init", jsonObject.ToString());
	}

	public void PurchaseProduct(string productId, bool isConsumable)
	{
		Jni ("PurchaseProduct", ProductParams(productId, isConsumable));
	}

	public void RestoreProduct(string productId, bool isConsumable = false)
	{
		Jni ("RestoreProduct", ProductParams(productId, isConsumable));
	}

	/// <summary>
	/// isConsumable goes out as text, "True" or "False", so the native side receives strings only,
	/// e.g. productId "coins" with isConsumable "False".
	/// </summary>
	string ProductParams(string productId, bool isConsumable)
	{
		var jsonObject = new JSONClass ();
		jsonObject.Add ("productId", new JSONData(productId));
		jsonObject.Add ("isConsumable", new JSONData(isConsumable.ToString()));
		return jsonObject.ToString();
	}

	void Jni(string methodName, string jsonParams)
	{
		// In the editor no Java call is made, so no callback ever arrives there.
		if (Application.isEditor)
			return;

		// typeof(OGIap) prints as OGIap because the class has no namespace, so the Java class name
		// is the fixed prefix followed by OGIap.
		if (m_jo == null)
			m_jo = new AndroidJavaObject ("com.rentelor." + typeof(OGIap));
		m_jo.Call(methodName, jsonParams);
	}

	/// <summary>
	/// Invoked from native code with "methodName", "productId" and "isSuccess".
	/// </summary>
	void JniCallback(string jsonString)
	{
		var json = JSON.Parse (jsonString);

		var methodName = (string)json ["methodName"];
		var productId = (string)json ["productId"];
		// bool.Parse accepts only true or false in any letter case; any other text throws before a
		// delegate runs.
		var isSuccess = bool.Parse ((string)json ["isSuccess"]);

		if (LogEnabled)
			Debug.LogFormat ("<<<<< [CALLBACK] {0}::{1} {2} {3}", GetType().Name, methodName, productId, isSuccess);

		// Any other methodName is ignored, and an unset delegate drops the result.
		if ("OnPurchaseProductComplete" == methodName)
		{
			if (OnPurchaseProductComplete != null)
				OnPurchaseProductComplete (productId, isSuccess);
		}
		else if ("OnRestoreProductComplete" == methodName)
		{
			if (OnRestoreProductComplete != null)
				OnRestoreProductComplete (productId, isSuccess);
		}
	}
}
