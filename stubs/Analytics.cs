// Stand-in for Unity Analytics and Firebase Analytics: each event is printed and kept in Sent, as
// the service would receive it ("name key=value ...").
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static readonly List<string> Sent = new List<string>();

		/// <summary>
		/// This returns void here, whereas CustomEvent in Unity Analytics returns an
		/// AnalyticsResult.
		/// </summary>
		public static void CustomEvent(string customEventName)
		{
			CustomEvent(customEventName, new Dictionary<string, object>());
		}

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Record(Sent, "Analytics", customEventName, eventData);
		}

		/// <summary>
		/// Transaction also returns void here, whereas Unity Analytics returns an AnalyticsResult.
		/// </summary>
		public static void Transaction(string productId, decimal amount, string currency)
		{
			Transaction(productId, amount, currency, null, null);
		}

		public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			Record(Sent, "Analytics", "Transaction", new Dictionary<string, object>
			{
				{ "productId", productId }, { "amount", amount }, { "currency", currency }, { "receipt", receiptPurchaseData }, { "signature", signature }
			});
		}

		internal static void Record(List<string> sent, string service, string name, IEnumerable<KeyValuePair<string, object>> data)
		{
			string line = string.Join(" ", new[] { name }.Concat(data.Select(kv => kv.Key + "=" + kv.Value)));
			sent.Add(line);
			Debug.Log("[" + service + "] " + line);
		}
	}
}

namespace Firebase.Analytics
{
	public class Parameter
	{
		internal readonly KeyValuePair<string, object> pair;

		public Parameter(string parameterName, object parameterValue)
		{
			pair = new KeyValuePair<string, object>(parameterName, parameterValue);
		}
	}

	public static class FirebaseAnalytics
	{
		public const string EventAppOpen = "app_open";
		public const string EventTutorialBegin = "tutorial_begin";
		public const string EventTutorialComplete = "tutorial_complete";

		public static readonly List<string> Sent = new List<string>();

		public static void LogEvent(string name)
		{
			LogEvent(name, new Parameter[0]);
		}

		public static void LogEvent(string name, string parameterName, double parameterValue)
		{
			LogEvent(name, new Parameter(parameterName, parameterValue));
		}

		public static void LogEvent(string name, string parameterName, long parameterValue)
		{
			LogEvent(name, new Parameter(parameterName, parameterValue));
		}

		public static void LogEvent(string name, params Parameter[] parameters)
		{
			UnityEngine.Analytics.Analytics.Record(Sent, "Firebase", name, parameters.Select(p => p.pair));
		}
	}
}
