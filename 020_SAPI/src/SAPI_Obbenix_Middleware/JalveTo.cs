/*
 * Holds plain public fields for balance, Fc balance and budget amounts, plus an account id and a
 * code, hidden from COM.
 */
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IxtaVik;

namespace JalveTo
{
    [ComVisible(false)]
    public class CCDataAmount
    {
        public decimal balAmount = 0;
        public decimal balFcAmount = 0;
        public decimal budgetAmount = 0;
        /// <summary>
        /// Starts at -1 rather than 0 until a caller assigns it.
        /// </summary>
        public int accountFID = -1;
        public string code = string.Empty;
    }
}
