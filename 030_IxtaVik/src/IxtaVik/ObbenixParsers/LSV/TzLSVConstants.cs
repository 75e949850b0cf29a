namespace IxtaVik
{
    /// <summary>
    /// Class for constants used in LSV files
    /// </summary>
    public class TzLSVConstants
    {
        /// <summary>
        /// Eight digits, year then month then day, no separators.
        /// </summary>
        public static string DATE_FORMAT = "yyyyMMdd";
        public static string ZERO = "0";
        public static string SPACE = " ";
    }
}
