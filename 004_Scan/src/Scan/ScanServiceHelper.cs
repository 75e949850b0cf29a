/*
 * Builds a mutex name from a fixed prefix and an optional id.
 */
namespace BelviTor
{
    public static class ScanServiceHelper
    {
        public static string GetTordaVoMutex(string id)
        {
            // A null or empty id gives the bare prefix; id "7" gives "TordaVoMutex_7".
            return "TordaVoMutex" + (string.IsNullOrEmpty(id) ? "" : "_" + id);
        }
    }
}
