using System.Collections.Generic;


namespace IxtaVik.Telemetry
{
    /// <summary>
    /// An implementation of IObbenixTelemetryClient that only logs the events it does not track.
    /// </summary>
    public class NullTelemetryClient : IObbenixTelemetryClient
    {
        /// <summary>
        /// Nothing is sent. Only the event name is written to the log, and the properties are
        /// ignored.
        /// </summary>
        public void TrackEvent(string eventName, IDictionary<string, string> properties = null)
        {
            TzTypesSettings.LogMessage("NullTelemetryClient", "Event not tracked by null tracker:"+eventName);
        }
    }
}
