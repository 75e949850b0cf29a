/*
 * Keeps the bank settings and order given at construction, and hands out transaction lists on
 * request.
 */
using System.Collections.Generic;

namespace LanviRa.EBICS {
    public class EbicsRequest {
        private EBICSBankSettings _bankSettings;
        private EbicsOrder _order;

        public EbicsRequest(EBICSBankSettings bankSettings, EbicsOrder order) {
            _bankSettings = bankSettings;
            _order = order;
        }

        /// <summary>
        /// Each call allocates a new empty list, so callers never share one.
        /// </summary>
        public List<EbicsTransaction> CreateTransactions() {
            return new List<EbicsTransaction>();
        }
    }
}
