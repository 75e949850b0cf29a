/*
 * Extension methods that turn navigation and bank-connection results into named telemetry events.
 * Each one builds a string-to-string property dictionary and passes it to the client's TrackEvent.
 */
using System.Collections.Generic;
using PelvaTor;

namespace IxtaVik.Telemetry
{
	static partial class TelemetryExtensions
	{
		public static void TrackNavigation(this IObbenixTelemetryClient telemetryClient, TzNavPane navigationPane)
		{
			telemetryClient.TrackEvent("Navigation", new Dictionary<string, string>
			{
				{"name", navigationPane.ToString()}
			});
		}

		public static void TrackBankConnection(this IObbenixTelemetryClient telemetryClient, string tenantName, string information, bool success)
		{
			telemetryClient.TrackEvent("BankConnection", new Dictionary<string, string>
			{
				{"ConnectionInfo", information},
				{"TenantName", tenantName},
				{"SuccessResult", success.ToString()}
			});
		}
	}
}
