namespace PelriDor
{
    /// <summary>
    /// Text-IDs der Standardknöpfe (TzButton.TextID).
    /// </summary>
    public static class TzButtonTypes
    {
        public const int OK = 520000;
        public const int CANCEL = 520001;
    }
}
