// Stand-in for prime31's GoogleIABManager (Google In-App Billing plug-in): the static events through which billing
// answers. As on a device, the answers of GoogleIAB calls do not come inside the call: they are queued and raised on the
// next frame (Engine.Step) by a hidden GoogleIABManager object kept across scenes.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
#pragma warning disable CS0067 // subscribed by the game, never raised here (billing is always supported, no purchase awaits verification)
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
#pragma warning restore CS0067
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	private static GoogleIABManager m_oInstance = null;
	private static readonly Queue<Action> m_oPending = new Queue<Action>();

	void Update()
	{
		// Only the answers queued before this frame; those queued by the handlers wait for the next one.
		int iCount = m_oPending.Count;
		for (int i = 0; i < iCount && m_oPending.Count > 0; i++)
			m_oPending.Dequeue()();
	}

	private static void Post(Action answer)
	{
		if (m_oInstance == null)
		{
			// A destroyed pump (Engine.Reset) takes its unanswered calls with it.
			if ((object)m_oInstance != null)
				m_oPending.Clear();
			GameObject go = new GameObject("GoogleIABManager");
			DontDestroyOnLoad(go);
			m_oInstance = go.AddComponent<GoogleIABManager>();
		}
		m_oPending.Enqueue(answer);
	}

	internal static void BillingSupported() { Post(() => Raise(billingSupportedEvent)); }
	internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { Post(() => Raise(queryInventorySucceededEvent, purchases, skus)); }
	internal static void QueryInventoryFailed(string error) { Post(() => Raise(queryInventoryFailedEvent, error)); }
	internal static void PurchaseSucceeded(GooglePurchase purchase) { Post(() => Raise(purchaseSucceededEvent, purchase)); }
	internal static void PurchaseFailed(string error) { Post(() => Raise(purchaseFailedEvent, error)); }
	internal static void ConsumeSucceeded(GooglePurchase purchase) { Post(() => Raise(consumePurchaseSucceededEvent, purchase)); }
	internal static void ConsumeFailed(string error) { Post(() => Raise(consumePurchaseFailedEvent, error)); }

	/// <summary>Calls the handlers subscribed when the answer is raised, but those of a component destroyed meanwhile
	/// (a store left over from before an Engine.Reset).</summary>
	private static void Raise(Delegate handlers, params object[] args)
	{
		if (handlers == null)
			return;
		foreach (Delegate handler in handlers.GetInvocationList())
		{
			if (handler.Target is UnityEngine.Object && (UnityEngine.Object)handler.Target == null)
				continue;
			try
			{
				handler.DynamicInvoke(args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
			}
		}
	}
}
