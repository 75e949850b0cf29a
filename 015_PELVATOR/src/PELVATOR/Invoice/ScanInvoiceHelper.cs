/*
 * Decides whether a scanned invoice is only a no-pay notice: its amount is missing or zero and its
 * free-text message is one of four known phrases.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelvaTor
{
    public static class ScanInvoiceHelper
    {
        private static HashSet<string> NoPayMessages = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "NICHT ZUR ZAHLUNG VERWENDEN",
            "NE PAS UTILISER POUR LE PAIEMENT",
            "NON UTILIZZARE PER IL PAGAMENTO",
            "DO NOT USE FOR PAYMENT",
        };

        public static bool IsNoPayInvoice(this IScanInvoice invoice)
        {
            // Matching ignores case, but any extra spaces or other text in the message make it
            // fail.
            return invoice != null && invoice.Amount.GetValueOrDefault() == 0 && 
                    NoPayMessages.Contains(invoice.UnstructuredMessage);
        }
    }
}
