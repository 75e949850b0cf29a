using System;

namespace IxtaVik
{
    /// <summary>
    /// Ereignis ohne Argumente (Warte-, Fortschritts- und Aktualisierungsrückrufe).
    /// </summary>
    public delegate void NullEventHandler();
}
