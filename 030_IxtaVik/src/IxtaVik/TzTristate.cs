namespace IxtaVik
{
    /// <summary>
    /// Dreiwertiger Zustand; Undefined (-1) steht in Fremdschlüsseln für "gilt für alle" (z.B. Berichte ohne Mandant
    /// oder Geschäftsjahr).
    /// </summary>
    public enum TzTristate
    {
        Undefined = -1,
    }
}
