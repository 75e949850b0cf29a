/*
 * Holds a process-wide default file text encoding, set to UTF-8 and reassignable at runtime.
 */
using System.Text;

namespace Obbenix.Core.Application
{
#pragma warning disable CA1819 // Properties should not return arrays
    public static class Constant
    {
        public static Encoding DEFAULT_FILE_ENCODING = Encoding.UTF8;
    }
#pragma warning restore CA1819 // Properties should not return arrays
}
