/*
 * Plain entity for a client, holding contact and address fields, VAT flags, Swiss rounding flags,
 * free-number flags, timestamps and key and hash strings. Every string property starts as an empty
 * string and every date starts as DateTime.Now, so a freshly built instance has no null strings.
 */
using System;

namespace Obbenix.Core.Data.Model
{
    public class Client
    {
        /// <summary>
        /// The reconciliation settings repository matches this key against the client context's
        /// ClientId.
        /// </summary>
        public int ClientID { get; set; }
        public string Code { get; set; } = string.Empty;
        public string name { get; set; } = string.Empty;
        public string tag { get; set; } = string.Empty;
        public string street { get; set; } = string.Empty;
        public string zip { get; set; } = string.Empty;
        public string city { get; set; } = string.Empty;
        public string telephone { get; set; } = string.Empty;
        public string person { get; set; } = string.Empty;
        public string remarks { get; set; } = string.Empty;
        public string vatNumber { get; set; } = string.Empty;
        /// <summary>
        /// DateTime.Now gives local time and is evaluated separately for each instance when it is
        /// created.
        /// </summary>
        public DateTime backupTS { get; set; } = DateTime.Now;
        public DateTime lastTimestamp { get; set; } = DateTime.Now;
        public string version { get; set; } = string.Empty;
        public string verificationVersion { get; set; } = string.Empty;
        public bool vatRequired { get; set; }
        public bool vatSimplefied { get; set; }
        public bool vatAgreed { get; set; }
        public bool vatPaymentBased { get; set; }
        public bool isTemplate { get; set; }
        public bool isKCSwissRounded { get; set; }
        public bool isVATSwissRounded { get; set; }
        /// <summary>
        /// Copied into InvoicePaymentSettings.DiscountSwissRounded when reconciliation settings are
        /// read.
        /// </summary>
        public bool isDiscountSwissRounded { get; set; }
        public DateTime modifyDate { get; set; } = DateTime.Now;
        public int userFID { get; set; }
        public DateTime creationDate { get; set; } = DateTime.Now;
        public int xmlBackupState { get; set; }
        public bool incSalesInvFreeNum { get; set; }
        public bool incPurchaseInvFreeNum { get; set; }
        public bool usePassInAPI { get; set; }
        public bool showAllLastTransaction { get; set; }
        public bool autoCreateCCPosting { get; set; }
        public string buildNumber { get; set; } = string.Empty;
        public string passKey { get; set; } = string.Empty;
        public string masterPassHash { get; set; } = string.Empty;
        public int dmsProvider { get; set; }
        public bool allowBookClosedFY { get; set; }
        public Guid GUID { get; set; }
        public bool isInvoiceAuthorized { get; set; }

    }
}
