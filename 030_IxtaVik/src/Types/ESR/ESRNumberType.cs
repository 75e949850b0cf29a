namespace IxtaVik.ESR
{
    /// <summary>
    /// ESR-Arten nach Länge der Referenznummer (ESRNumber.CheckDigits castet die Länge).
    /// </summary>
    public enum ESRNumberType
    {
        ESR15 = 15,
        ESR16 = 16,
        ESR27 = 27
    }
}
