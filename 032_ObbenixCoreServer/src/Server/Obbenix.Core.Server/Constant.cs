/*
 * Provides one shared, process-wide default text encoding: UTF-8.
 */
using System.Text;

namespace Obbenix.Core.Server
{
    internal static class Constant
    {
        /// <summary>
        /// Encoding.UTF8's preamble is a byte-order mark, which some writers emit.
        /// </summary>
        public static Encoding DEFAULT_FILE_ENCODING = Encoding.UTF8;
    }
}
