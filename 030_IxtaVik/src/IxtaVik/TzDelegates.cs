using System;

namespace IxtaVik
{
    /// <summary>
    /// Ereignis ohne Argumente (Warte-, Fortschritts- und Aktualisierungsrückrufe).
    /// </summary>
    public delegate void NullEventHandler();

    /// <summary>
    /// Liefert den Anzeigetext einer Datenzeile (TzDataRow.ToStringMethod).
    /// </summary>
    public delegate string ToStringDelegate(TzDataRow row);
}
