/*
 * Fills an Invoice from the result of a processed query and reports any failure as a
 * TzCommandError. On success, the invoice and its transaction are filled from the first rows of
 * the "Invoice" and "Transaction" tables, "Posting" rows become transaction postings, and any
 * "PaymentPosting" rows become payment postings. A nested helper checks a named parameter by
 * comparing a SHA-1 Base64 digest of the given value with a stored digest.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using IxtaVik;
using IxtaVik.Extensions;
using DradaVel;

namespace PelvaTor
{
    public partial class TzClientManager : TzBaseClientManager, IClientQueryManager, IQueryManager
    {
        #region method

        #region import

        private TzCommandError OnLoadInvoice(Invoice invoice, TzQuery sendQuery)
        {
            TzCommandError result;
            // The processed query is disposed when this block ends, so every table is read inside
            // it.
            using (TzQuery query = ProcessQuery(sendQuery))
            {
                result = query.Result;
                if (result == TzCommandError.None)
                {
                    invoice.Reset();

                    DataTable tInvoice = query.DS.Tables["Invoice"];
                    DataTable tTransaction = query.DS.Tables["Transaction"];
                    DataTable tPosting = query.DS.Tables["Posting"];
                    DataTable tPaymentPosting = query.DS.Tables["PaymentPosting"];

                    // Only row 0 is read; an empty Invoice or Transaction table makes Rows[0]
                    // throw IndexOutOfRangeException.
                    invoice.Import(tInvoice.Rows[0], false);
                    invoice.Transaction.Import(tTransaction.Rows[0], false);

                    foreach (DataRow dr in tPosting.Rows)
                    {
                        Posting posting = new Posting();
                        posting.Import(dr, false);
                        invoice.Transaction.Postings.Add(posting);
                    }

                    // DataSet.Tables returns null for a missing table name, so a result without
                    // payment postings leaves PaymentPostings as Reset left it.
                    if (tPaymentPosting != null)
                    {
                        foreach (DataRow dr in tPaymentPosting.Rows)
                        {
                            Posting posting = new Posting();
                            posting.Import(dr, false);
                            invoice.PaymentPostings.Add(posting);
                        }
                    }

                    // A deleted invoice is still fully imported, but the caller receives
                    // InvoiceAlreadyDeleted instead of None.
                    if (invoice.IsDeleted)
                    {
                        result = TzCommandError.InvoiceAlreadyDeleted;
                    }
                }
            }
            return result;
        }
        #endregion

        #region parameter
        [ComVisible(false)]
        private class ParamManager
        {
            internal Dictionary<string, string> values = new Dictionary<string, string>();

            internal ParamManager()
            {
                values.Add("isAPILogin", "MF+clXIbzEnWBzWweOJztLMzero=");
            }

            /// <summary>
            /// Unknown names return false; otherwise the value's digest must match the stored
            /// string exactly.
            /// </summary>
            internal bool Check(string name, string value)
            {
                if (values.ContainsKey(name) == false)
                    return false;

                return GetString(value).Equals(values[name]);
            }

            internal byte[] GetBytes(string value)
            {
                using (HashAlgorithm algo = new SHA1CryptoServiceProvider())
                    return algo.ComputeHash(Encoding.UTF8.GetBytes(value));
            }

            /// <summary>
            /// A 20-byte SHA-1 digest always encodes to a 28-character Base64 string, the same
            /// length as the stored value.
            /// </summary>
            internal string GetString(string value)
            {
                return Convert.ToBase64String(GetBytes(value));
            }
        }
        #endregion

        #endregion
    }
}
