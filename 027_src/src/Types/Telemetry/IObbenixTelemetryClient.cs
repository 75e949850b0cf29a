/*
 * Records a named telemetry event with optional string properties; the properties default to null.
 */
using System.Collections.Generic;

namespace IxtaVik.Telemetry
{
    public interface IObbenixTelemetryClient
    {
        void TrackEvent(string eventName, IDictionary<string, string> properties = null);
    }
}
