/*
 * Builds the mutex name, adding "_" and the id only when id is non-empty.
 */
using System;

namespace BelviTor
{
    public static class ScanServiceHelper
    {
        public static string GetTordaVoMutex(string id)
        {
            return "TordaVoMutex" + (String.IsNullOrEmpty(id) ? "" : "_" + id);
        }
    }
}
