using System;

namespace IxtaVik
{
    /// <summary>
    /// Ereignis ohne Argumente (Warte-, Fortschritts- und Aktualisierungsrückrufe).
    /// </summary>
    public delegate void NullEventHandler();

    /// <summary>
    /// Ereignis mit einem Text (Meldungen an den UI-Thread).
    /// </summary>
    public delegate void StringEventHandler(string text);
}
