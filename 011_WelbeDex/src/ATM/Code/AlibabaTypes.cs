using LORRADEX;
namespace ATM;

public static class AlibabaTypes
{
    /// <summary>
    /// Builds a named-pipe address ending in ID; with no argument, the last segment is "0".
    /// </summary>
    public static string URI(string ID = "0")
    {
        return string.Format("net.pipe://localhost/AlibabaProxyServer/{0}", ID);
    }
}
