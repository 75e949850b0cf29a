/*
 * Sends telemetry events to Application Insights with user, session and system details attached.
 * The constructor builds a client from the default configuration plus the given connection string.
 * It sets the user and session ids from the session provider. It then reads system info once and
 * stores it as global properties that accompany every tracked event. TrackEvent only forwards the
 * event name and the optional properties.
 */
using System;
using System.Collections.Generic;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Extensibility;
using Obbenix.Core.Common.OnlineServices.SystemInfo;


namespace IxtaVik.Telemetry
{
    /// <summary>
    /// An implementation of IObbenixTelemetryClient using Application Insights.
    /// </summary>
    public class ApplicationInsightsTelemetryClient : IObbenixTelemetryClient
    {
        private readonly TelemetryClient _telemetryClient;

        public ApplicationInsightsTelemetryClient(string connectionString, ISystemInfoService systemInfoService, ISessionInfoProvider sessionInfoProvider)
        {

            var configuration = TelemetryConfiguration.CreateDefault();
            configuration.ConnectionString = connectionString;
            var telemetryClient = new TelemetryClient(configuration);
            telemetryClient.Context.User.Id = sessionInfoProvider.UserId;
            telemetryClient.Context.Session.Id = sessionInfoProvider.SessionId;
            // System info is captured once at construction, so later changes to it do not show up
            // in events sent by this client.
            var systemInfo = systemInfoService.GetSystemInfo();
            telemetryClient.Context.GlobalProperties["ObbenixVersion"] = systemInfo.ObbenixVersion;
            telemetryClient.Context.GlobalProperties["SubVersion"] = systemInfo.SubVersion;
            telemetryClient.Context.GlobalProperties["CompanyName"] = systemInfo.CompanyName;
            // Collections are flattened into one comma-separated string, because global properties
            // hold only strings.
            telemetryClient.Context.GlobalProperties["FrameworkVersions"] = string.Join(",", systemInfo.FrameworkVersions);
            telemetryClient.Context.GlobalProperties["WindowsVersion"] = systemInfo.WindowsVersion;
            telemetryClient.Context.GlobalProperties["SqlServerVersions"] = string.Join(",", systemInfo.SqlServerVersions);
            _telemetryClient = telemetryClient ?? throw new ArgumentNullException(nameof(telemetryClient), "Telemetry client cannot be null.");
        }

        /// <summary>
        /// Sends an event of that specifies the name of the event and the associated properties.
        /// </summary>
        /// <param name="eventName">The name of the event.</param>
        /// <param name="properties">The properties of the event.</param>
        public void TrackEvent(string eventName, IDictionary<string, string> properties = null)
        {
            _telemetryClient.TrackEvent(eventName, properties);
        }  
    }
}
