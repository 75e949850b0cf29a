/*
 * Holds UTF-8 as the shared default file encoding; the field can be reassigned.
 */
using System.Text;

namespace Obbenix.Core.Application
{
    public static class Constant
    {
        public static Encoding DEFAULT_FILE_ENCODING = Encoding.UTF8;
    }
}
