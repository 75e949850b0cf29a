using System;
using System.Linq;

namespace Obbenix.Core.Common.Helpers
{
    public static class StringHelper
    {
        // Texte ohne Beachtung der Gross-/Kleinschreibung vergleichen (null wie leer); auf Wunsch ohne Leerzeichen
        public static bool EqualNoCase(string value1, string value2, bool ignoreWhiteSpace)
        {
            value1 = value1 ?? string.Empty;
            value2 = value2 ?? string.Empty;

            if (ignoreWhiteSpace)
            {
                value1 = new string(value1.Where(c => !char.IsWhiteSpace(c)).ToArray());
                value2 = new string(value2.Where(c => !char.IsWhiteSpace(c)).ToArray());
            }

            return string.Equals(value1, value2, StringComparison.OrdinalIgnoreCase);
        }
    }
}
