/*
 * Bundles per-account amounts, defaulting to accountFID -1, an empty code and zero amounts until
 * filled.
 */
namespace PelvaTor
{
    using System.Runtime.InteropServices;
    using IxtaVik;

    [ComVisible(false)]
    public class CCDataAmount
    {
        public int accountFID = -1;

        public string code = string.Empty;

        public decimal balAmount = 0;

        public decimal balFcAmount = 0;

        public decimal budgetAmount = 0;
    }
}
