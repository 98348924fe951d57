// Stand-in for Ultimate Mobile (billing and ads). The store connects and answers every purchase
// unpaid; the ads only log what they show or remove and hand out ids. Not the real services.
using System;
using System.Collections.Generic;
using UnionAssets.FLE;
using UnityEngine;

namespace UnionAssets.FLE
{
	public delegate void DataEventHandlerFunction(CEvent e);

	public class CEvent
	{
		public object data;
	}
}

// One instance of T, on an object kept across scene loads.
public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
	static T s_instance;

	public static T instance
	{
		get
		{
			if (s_instance == null)
			{
				var go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				s_instance = go.AddComponent<T>();
			}
			return s_instance;
		}
	}
}

public class UM_InAppProduct
{
	public string id;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
}

public class UM_BillingConnectionResult
{
	public bool isSuccess;
}

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
	readonly Dictionary<string, DataEventHandlerFunction> m_listeners = new Dictionary<string, DataEventHandlerFunction>();

	public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;
	public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;

	public void addEventListener(string eventName, DataEventHandlerFunction handler) =>
		m_listeners[eventName] = m_listeners.GetValueOrDefault(eventName) + handler;

	public void dispatch(string eventName, object data) => m_listeners.GetValueOrDefault(eventName)?.Invoke(new CEvent { data = data });

	public void Init()
	{
		var result = new UM_BillingConnectionResult { isSuccess = true };
		dispatch("on_billing_connect_finished", result);
		OnBillingConnectFinishedAction?.Invoke(result);
	}

	// No store is reached, so nothing is ever paid.
	public void Purchase(string productId)
	{
		var result = new UM_PurchaseResult { isSuccess = false, product = new UM_InAppProduct { id = productId } };
		dispatch("on_purchase_flow_finished", result);
		OnPurchaseFlowFinishedAction?.Invoke(result);
	}
}

public class UM_AdManager : SA_Singleton<UM_AdManager>
{
	int m_lastId;

	public bool IsInited { get; private set; }

	public void Init() => IsInited = true;

	public int CreateAdBanner(TextAnchor anchor)
	{
		Debug.Log("AdMob banner " + ++m_lastId + " shown");
		return m_lastId;
	}

	public int CreateRectAd(TextAnchor anchor)
	{
		Debug.Log("AdMob rectangle " + ++m_lastId + " shown");
		return m_lastId;
	}

	public void DestroyBanner(int id) => Debug.Log("AdMob banner " + id + " removed");

	public void StartInterstitialAd() => Debug.Log("AdMob interstitial shown");
}
