/*
 * Options for hosting: whether to serve a REST API, and an optional port.
 */
namespace JalraRex.Host
{
    public class TzServerHostSettings
    {
        public bool HostRestApi { get; set; }
        public ushort? ServerPort { get; set; }
    }
}
