/*
 * Parses an ISO 20022 camt account report held in an XmlDocument into a group header and a list of
 * account-level items of type T. Each item holds booking entries, and each entry holds entry
 * details, transaction details and charges, with amounts carried both in a key currency and on a
 * foreign side with an exchange rate. The constructor runs FillFromDocument when a document is
 * given. FillFromDocument reads the header and builds one item per account element, and GetEntries
 * parses each Ntry under that element. FillAmount settles the amount, foreign amount, currency and
 * rate at both entry and detail level, and the entry is passed down as parent so that detail
 * amounts can borrow its rate and currency. After loading, callers can read summary values or
 * remove entries outside a booking period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace ZALVILIX.camt
{
    /// <summary>
    /// T must be a BLevelItem with a parameterless constructor, because FillFromDocument creates
    /// one with new T() per account element and fills the shared fields before OnAddBLevel lets a
    /// subclass add its own.
    /// </summary>
    public abstract class camtManager<T> : XmlDocumentManager, ICamtManager
        where T : BLevelItem, new()
    {

        public static string CountrKeyCurrency = "CHF";
        /// <summary>
        /// The item list is created before parsing so that FillFromDocument can add to it. With a
        /// null document the list stays empty and GrpHdr stays null, so GetID and GetDocumentValues
        /// then throw when they read GrpHdr.
        /// </summary>
        public camtManager(object document) : base(document)
        {
            this.BLevelItems = new List<T>();
            if (document != null)
            {

                FillFromDocument();
            }
        }

        /// <summary>
        /// The local element name of each account-level block, matched with local-name(), so
        /// namespace prefixes do not affect the match.
        /// </summary>
        protected abstract string BLevelName { get; }

        /// <summary>
        /// The name of the child of the document element that holds GrpHdr; every header lookup
        /// goes through it.
        /// </summary>
        protected abstract string RootName { get; }

        protected abstract string ReportTypeName { get; }

        public override string GetID
        {
            get
            {
                // Each character reported by Path.GetInvalidFileNameChars is replaced by "_" in
                // MsgId, one Replace per character, and ReportTypeName plus "_" is prepended. For
                // MsgId "A/B" the result is ReportTypeName + "_A_B". The set of invalid characters
                // depends on the platform.
                return ReportTypeName + "_" + System.IO.Path.GetInvalidFileNameChars().Aggregate(GrpHdr.MsgId, (current, c) => current.Replace(c.ToString(), "_"));
            }
        }

        /// <summary>
        /// Called after an item's shared fields and entries are filled and before the item is added
        /// to BLevelItems. The node is the account-level element, so an override can read further
        /// children from it.
        /// </summary>
        protected virtual void OnAddBLevel(T item, XmlNode node)
        {
        }

        public GroupHeader GrpHdr
        {
            get; private set;
        }

        public XmlDocument XmlDocument
        {
            get
            {
                return Document as XmlDocument;
            }
        }

        public List<T> BLevelItems
        {
            get; set;
        }

        /// <summary>
        /// Returns a new list on each call, so adding or removing through the interface does not
        /// change BLevelItems, although the item objects are the same.
        /// </summary>
        List<IBLevelItem> ICamtManager.BLevelItems {
            get {
                return (BLevelItems.Cast<IBLevelItem>()).ToList();
            }
        }

        /// <summary>
        /// Needs GrpHdr, so it works only after a document was parsed. The id ends as the raw
        /// MsgId, which replaces the GetID value assigned first. With no entries at all,
        /// minBookDate stays DateTime.MaxValue and maxBookDate stays DateTime.MinValue.
        /// </summary>
        public void GetDocumentValues(out DateTime creationDate, out string id, out bool withDetails, out DateTime minBookDate, out DateTime maxBookDate)
        {
            creationDate = DateTime.MinValue;
            id = this.GetID;
            withDetails = false;
            minBookDate = DateTime.MaxValue;
            maxBookDate = DateTime.MinValue;
            creationDate = GrpHdr.CreationDate;
            id = GrpHdr.MsgId;
            // Only the first entry detail of the first entry of the first account is inspected.
            // withDetails is true when it holds at least one transaction detail, and false when
            // any of those levels is empty.
            if (BLevelItems.Count > 0 && BLevelItems[0].Entries.Count > 0 && BLevelItems[0].Entries[0].EntryDetails.Count > 0)
            {
                withDetails = BLevelItems[0].Entries[0].EntryDetails[0].TransactionDetails.Count > 0;
            }
            foreach (var item in BLevelItems)
            {
                foreach (var entry in item.Entries)
                {
                    if (entry.BookingDate < minBookDate)
                    {
                        minBookDate = entry.BookingDate;
                    }
                    if (entry.BookingDate > maxBookDate)
                    {
                        maxBookDate = entry.BookingDate;
                    }
                }
            }
        }

        /// <summary>
        /// Both bounds are inclusive and compared as full DateTime values, including any time part.
        /// Account items are kept even when all their entries are removed.
        /// </summary>
        public void RemoveEntriesByPeriod(DateTime dateFrom, DateTime dateTo)
        {
            foreach (var item in BLevelItems)
            {
                var i = 0;
                // The index advances only when an entry is kept, because RemoveAt shifts the
                // following entry into position i; a foreach over the list would throw once the
                // list is modified.
                while (i < item.Entries.Count)
                {
                    var entry = item.Entries[i];
                    if (entry.BookingDate < dateFrom || entry.BookingDate > dateTo)
                    {
                        item.Entries.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Missing required elements (GrpHdr, MsgId, CreDtTm, Id, CreDtTm of an account, Acct/Id)
        /// make an indexer return null and the next access throw, so a malformed document aborts
        /// the constructor.
        /// </summary>
        private void FillFromDocument()
        {
            GrpHdr = new GroupHeader()
            {
                MsgId = XmlDocument.DocumentElement[RootName]["GrpHdr"]["MsgId"].InnerText,
                CreationDate = XmlConvert.ToDateTime(XmlDocument.DocumentElement[RootName]["GrpHdr"]["CreDtTm"].InnerText, XmlDateTimeSerializationMode.Unspecified)
            };
            // Pagination is optional. When MsgPgntn exists, both PgNb and LastPgInd must be
            // present and parse with int.Parse and bool.Parse (only "true"/"false", in any case).
            // Otherwise PageNumber stays 0 and IsLastPage stays false.
            if (XmlDocument.DocumentElement[RootName]["GrpHdr"]["MsgPgntn"] != null)
            {
                GrpHdr.PageNumber = int.Parse(XmlDocument.DocumentElement[RootName]["GrpHdr"]["MsgPgntn"]["PgNb"].InnerText);
                GrpHdr.IsLastPage = bool.Parse(XmlDocument.DocumentElement[RootName]["GrpHdr"]["MsgPgntn"]["LastPgInd"].InnerText);
            }
            // The XPath starts with //, so it searches the whole document from its root, not only
            // below the RootName element. A missing ElctrncSeqNb becomes SequenceNumber -1.
            foreach (XmlNode accountNode in XmlDocument.DocumentElement[RootName].SelectNodes($"//*[local-name()='{BLevelName}']"))
            {
                // Date elektronischen Kontoauszug erstellt
                T fBlItem = new T()
                {
                    Id = accountNode["Id"].InnerText,
                    SequenceNumber = accountNode["ElctrncSeqNb"] == null ? -1 : int.Parse(accountNode["ElctrncSeqNb"].InnerText),
                    CreationDate = XmlConvert.ToDateTime(accountNode["CreDtTm"].InnerText, XmlDateTimeSerializationMode.Unspecified),
                };
                // IBAN oder alternative Identifikation
                if (accountNode["Acct"]["Id"]["IBAN"] != null)
                {
                    fBlItem.IBAN = accountNode["Acct"]["Id"]["IBAN"].InnerText;
                }
                else
                {
                    // Without an IBAN the account must carry Othr/Id, otherwise a null node is
                    // indexed and parsing throws. Only one of IBAN and AccounId is set per item.
                    fBlItem.AccounId = accountNode["Acct"]["Id"]["Othr"]["Id"].InnerText;
                }
                // Entries element
                fBlItem.Entries.AddRange(GetEntries(accountNode));
                OnAddBLevel(fBlItem, accountNode);
                BLevelItems.Add(fBlItem);
            }
        }

        /// <summary>
        /// Walks every Ntry below the account node. For each entry it fills amounts, status, dates
        /// and references. It then builds entry details with the entry as parent, chooses charges,
        /// applies a reference fallback and finally a currency correction.
        /// </summary>
        protected List<Entry> GetEntries(XmlNode node)
        {
            var entries = new List<Entry>();

            var entryNode = node.SelectNodes(".//*[local-name()='Ntry']");
            foreach (XmlNode entryNodeNode in entryNode)
            {
                // One booking
                Entry fEntry = new Entry();
                string keyCurrency = null;

                // keyCurrency starts null, so FillAmount sets it to the Ccy of this entry's Amt,
                // or to the empty string when Amt or its Ccy is missing. The value is then passed
                // to this entry's details only.
                FillAmount(entryNodeNode, ref keyCurrency, fEntry, null);

                // An unknown status code falls back to BOOK; a missing Sts element throws, because
                // InnerText is read from null.
                fEntry.Status = GetEnum<EntryStatus>(entryNodeNode["Sts"].InnerText, EntryStatus.BOOK);

                // Both dates are required: a missing node or blank text yields null, and the whole
                // parse aborts with an exception.
                fEntry.BookingDate = GetDateValue(entryNodeNode["BookgDt"]) ?? throw new Exception("Can't parse BookgDt");
                fEntry.ValueDate = GetDateValue(entryNodeNode["ValDt"]) ?? throw new Exception("Can't parse ValDt");
                fEntry.AcctSvcrRef = GetNodeText(entryNodeNode, "AcctSvcrRef");
                fEntry.AddtlNtryInf = GetNodeText(entryNodeNode, "AddtlNtryInf");

                // The hash is the MD5 of the entry's OuterXml as 32 uppercase hex characters, so
                // any change in the Ntry markup text gives a different value.
                fEntry.Hash = GetHashString(entryNodeNode.OuterXml);

                fEntry.EntryDetails.AddRange(GetEntryDetails(entryNodeNode, keyCurrency, fEntry));

                bool? included;
                // included holds the ChrgInclInd of the last charge record read at entry level, or
                // null when no record carried one.
                var charges = GetCharges(entryNodeNode, out included);
                var dtlCharges = fEntry.EntryDetails.SelectMany(e => e.TransactionDetails.SelectMany(t => t.Charges)).ToList();
                // Charges from transaction details win when any exist and the entry does not mark
                // its charges as excluded (indicator missing or true). Otherwise the entry's own
                // Chrgs list is used, which may be empty.
                if (dtlCharges.Count > 0 && (included == null || included.Value))
                {
                    fEntry.Charges = dtlCharges;
                }
                else
                {
                    fEntry.Charges = charges;
                }

                // When the entry has no AcctSvcrRef, the reference of its first transaction detail
                // is used.
                if (fEntry.AcctSvcrRef == null && fEntry.EntryDetails.Count > 0 && fEntry.EntryDetails[0].TransactionDetails.Count > 0)
                    fEntry.AcctSvcrRef = fEntry.EntryDetails[0].TransactionDetails[0].AcctSvcrRef;

                fEntry.SubFmlyCd = GetNodeText(entryNodeNode, new string[] { "BkTxCd", "Domn", "Fmly", "SubFmlyCd" });

                // Corrects entries booked in the key currency whose details all share one other
                // currency but carry no conversion. The entry shows Amount equal to FcAmount at
                // rate 1, and the detail sums and rates show none either.
                if (!string.IsNullOrEmpty(fEntry.Currency))
                {
                    // txDtls and currencies are lazy queries that re-run on each use, but they
                    // yield the same TransactionDetails objects, so the changes below land in the
                    // entry's lists.
                    var txDtls = fEntry.EntryDetails.SelectMany(d => d.TransactionDetails);

                    var currencies = txDtls.Select(t => t.Currency).Distinct();
                    if (currencies.Count() == 1 && currencies.Single() != fEntry.Currency && fEntry.Amount == fEntry.FcAmount && fEntry.ExchangeRate == 1.0M)
                    {
                        var sum = txDtls.Sum(t => t.Amount);
                        var fcSum = txDtls.Sum(t => t.FcAmount);

                        if (sum == fcSum)
                        {
                            if (txDtls.All(t => t.ExchangeRate == 1.0M))
                            {
                                if (fEntry.Currency == keyCurrency)
                                {
                                    sum = fEntry.Amount;
                                }
                                else
                                {
                                    fcSum = fEntry.Amount;
                                }

                                // Example: an entry of 108 CHF with key currency CHF and one
                                // detail of 100 EUR at rate 1. sum becomes 108, fcSum stays 100
                                // and rate is 1.08. The entry turns into EUR with FcAmount 100 and
                                // ExchangeRate 1.08, and the detail's Amount becomes 100 * 1.08 =
                                // 108.
                                decimal rate = CalcRate(sum, fcSum);
                                if (fEntry.Currency == keyCurrency)
                                {
                                    fEntry.Currency = currencies.Single();
                                    fEntry.FcAmount = fcSum;
                                    fEntry.ExchangeRate = rate;
                                    if (txDtls.Count() == 1)
                                    {
                                        var txDetail = txDtls.Single();
                                        txDetail.Amount = sum;
                                        txDetail.ExchangeRate = rate;
                                    }
                                    // Each detail's Amount is recomputed from its own FcAmount.
                                    // Because fcSum is the total of those FcAmounts, the new
                                    // detail Amounts add up to the entry Amount, apart from
                                    // decimal rounding.
                                    foreach (var txDetail in txDtls)
                                    {
                                        txDetail.ExchangeRate = rate;
                                        txDetail.Amount = txDetail.FcAmount * rate;
                                    }
                                }
                            }
                        }
                    }
                }

                entries.Add(fEntry);
            }

            return entries;
        }

        /// <summary>
        /// Reads the Chrgs child directly under the node and returns an empty list when there is
        /// none. Records with a zero or missing Amt are dropped. Included defaults to false and
        /// CreditDebitCode to DBIT when their elements are missing or unknown.
        /// </summary>
        private List<ChargeRecord> GetCharges(XmlNode node, out bool? included)
        {
            included = null;
            bool defIncluded = false;
            var cargeros = new List<ChargeRecord>();

            XmlNode chargeNode = GetNode(node, new string[] { "Chrgs" });
            if (chargeNode == null)
            {
                return cargeros;
            }

            foreach (XmlNode charge in chargeNode.SelectNodes(".//*[local-name()='Rcrd']"))
            {
                ChargeRecord charign = new ChargeRecord();
                decimal amount;
                string currency;
                GetAmount(charge["Amt"], out amount, out currency);
                charign.Amount = amount;
                charign.Currency = currency;
                // This is overwritten on every record, so after the loop the out value reflects
                // the last record.
                included = GetBooleanValue(charge, "ChrgInclInd");
                charign.Included = included == null ? defIncluded : included.Value;
                charign.CreditDebitCode = GetEnum<CreditDebitCode>(GetNodeText(charge["CdtDbtInd"]), CreditDebitCode.DBIT);
                if (amount != 0.0m)
                    cargeros.Add(charign);
            }

            // When no nonzero record was kept, TtlChrgsAndTaxAmt becomes a single debit record,
            // again only if it is nonzero.
            if (cargeros.Count == 0)
            {
                decimal amount;
                string currency;
                if (GetAmount(chargeNode["TtlChrgsAndTaxAmt"], out amount, out currency))
                {
                    ChargeRecord charign = new ChargeRecord();
                    charign.Amount = amount;
                    charign.Currency = currency;
                    charign.Included = defIncluded;
                    charign.CreditDebitCode = CreditDebitCode.DBIT;
                    if (amount != 0.0m)
                        cargeros.Add(charign);
                }
            }
            return cargeros;
        }

        /// <summary>
        /// Holds one CcyXchg block. GetExchangeRate returns XchgRate when asked for SrcCcy and its
        /// reciprocal for any other currency: with SrcCcy EUR and XchgRate 2, "EUR" gives 2 and
        /// anything else gives 0.5. An XchgRate of 0 makes the reciprocal throw
        /// DivideByZeroException.
        /// </summary>
        protected class ExchangeDetails
        {
            public String SrcCcy { get; set; }
            public String TrgtCcy { get; set; }
            public Decimal XchgRate { get; set; } = 1.0M;
            /// <summary>
            /// CalcAmount divides by the rate for the given currency, while CalcFcAmount multiplies
            /// by it.
            /// </summary>
            public decimal CalcAmount(decimal amount, string Currency)
            {
                return amount / GetExchangeRate(Currency);
            }
            public decimal CalcFcAmount(decimal amount, string Currency)
            {
                return amount * GetExchangeRate(Currency);
            }

            public decimal GetExchangeRate(String currency)
            {
                if (currency == SrcCcy)
                    return XchgRate;
                else {
                    return 1.0M / XchgRate;
                }
                    
            }
        }
        /// <summary>
        /// Builds one EntryDetails per NtryDtls below the entry. A Btch block marks a batch and
        /// treats its TtlAmt as the foreign side, scaled by the parent's rate: TtlAmt 100 with
        /// parent rate 1.08 gives Amount 108 and FcAmount 100. Without Btch, the amount fields keep
        /// their defaults (0, rate 1, empty PaymentID).
        /// </summary>
        private List<EntryDetails> GetEntryDetails(XmlNode node, string keyCurrnecy, IAmountEntity parentEntity) {
            var entryDetails = new List<EntryDetails>();

            foreach (XmlNode nosentryDtlNode in node.SelectNodes(".//*[local-name()='NtryDtls']"))
            {
                EntryDetails entryDetaails = new EntryDetails();
                if (nosentryDtlNode["Btch"] != null)
                {
                    var textBtch = nosentryDtlNode["Btch"];
                    entryDetaails.IsBatch = true;
                    decimal amount;
                    string currency;
                    if (GetAmount(textBtch["TtlAmt"], out amount, out currency))
                    {
                        entryDetaails.Amount = amount;
                        entryDetaails.Currency = currency;
                        if (parentEntity != null)
                        {
                            entryDetaails.FcAmount = amount;
                            entryDetaails.Amount = amount * parentEntity.ExchangeRate;
                            entryDetaails.ExchangeRate = parentEntity.ExchangeRate;
                        }
                    }
                    entryDetaails.PaymentID = GetNodeText(textBtch, "PmtInfId");
                    // A missing or unknown batch CdtDbtInd takes the parent entry's code.
                    entryDetaails.CreditDebitCode = GetEnum<CreditDebitCode>(GetNodeText(textBtch["CdtDbtInd"]), parentEntity.CreditDebitCode);
                }
                // Transaction details are collected whether or not a Btch block exists. They get
                // the parent entry, not this EntryDetails, as their parent.
                entryDetaails.TransactionDetails.AddRange(GetTransactionsDetails(nosentryDtlNode, keyCurrnecy, parentEntity));
                entryDetails.Add(entryDetaails);
            }
            return entryDetails;
        }

        /// <summary>
        /// Builds one TransactionDetails per TxDtls below the NtryDtls. keyCurrnecy is passed by
        /// ref into FillAmount, but it is this method's own parameter, so nothing set there reaches
        /// the caller.
        /// </summary>
        private List<TransactionDetails> GetTransactionsDetails(XmlNode node, String keyCurrnecy, IAmountEntity parentEntity)
        {
            var transactionDetails = new List<TransactionDetails>();

            foreach (XmlNode nodetxDtls in node.SelectNodes(".//*[local-name()='TxDtls']"))
            {
                TransactionDetails fTransDetails = new TransactionDetails();
                FillAmount(nodetxDtls, ref keyCurrnecy, fTransDetails, parentEntity);
                fTransDetails.AcctSvcrRef = GetNodeText(nodetxDtls, new string[] { "Refs", "AcctSvcrRef" });
                fTransDetails.PaymentID = GetNodeText(nodetxDtls, new string[] { "Refs", "PmtInfId" });
                fTransDetails.EndToEndID = GetNodeText(nodetxDtls, new string[] { "Refs", "EndToEndId" });


                // GetNode returns null when a party or account is absent, and GetParty and
                // GetAccount then return null, replacing the empty defaults created by
                // RelatedParties.
                fTransDetails.RltdPties.Cdtr = GetParty(GetNode(nodetxDtls, "RltdPties", "Cdtr"));
                fTransDetails.RltdPties.CdtrAcct = GetAccount(GetNode(nodetxDtls, "RltdPties", "CdtrAcct"));
                fTransDetails.RltdPties.Dbtr = GetParty(GetNode(nodetxDtls, "RltdPties", "Dbtr"));
                fTransDetails.RltdPties.DbtrAcct = GetAccount(GetNode(nodetxDtls, "RltdPties", "DbtrAcct"));

                fTransDetails.SubFmlyCd = GetNodeText(nodetxDtls, new string[] { "BkTxCd", "Domn", "Fmly", "SubFmlyCd" });
                fTransDetails.Ref = GetNodeText(nodetxDtls, new string[] { "RmtInf", "Strd", "CdtrRefInf", "Ref" });
                // All Ustrd lines are joined with single spaces. When there are none or the result
                // is empty, the structured AddtlRmtInf is used instead.
                fTransDetails.RemittanceInfo = GetNodesText(nodetxDtls, new string[] { "RmtInf", "Ustrd" });
                bool? included;
                fTransDetails.Charges = GetCharges(nodetxDtls, out included);
                if (string.IsNullOrEmpty(fTransDetails.RemittanceInfo))
                {
                    fTransDetails.RemittanceInfo = GetNodeText(nodetxDtls, new string[] { "RmtInf", "Strd", "AddtlRmtInf" });
                }
                transactionDetails.Add(fTransDetails);
            }
            return transactionDetails;
        }

        

        /// <summary>
        /// Starts with Amt as both Amount and FcAmount at rate 1. It then refines the values from
        /// AmtDtls in order: InstdAmt first, then TxAmt with CcyXchg, otherwise CntrValAmt with
        /// CcyXchg, otherwise the parent. Amount stays the key-currency side, Currency and FcAmount
        /// describe the foreign side, and wherever a conversion is found the rate ends as
        /// CalcRate(Amount, FcAmount).
        /// </summary>
        private void FillAmount(XmlNode nofr, ref string keyCurrency, IAmountEntity amountEntity, IAmountEntity parentEntity)
        {
            decimal amount, instructedAmount;
            string instructedCurrency;
            ExchangeDetails exchDetails = null;

            // instructedPresent tells whether Amt with a Ccy attribute was read; when it is false,
            // amount is 0 and currency is empty.
            var instructedPresent = GetAmount(nofr["Amt"], out amount, out var currency);
            if (keyCurrency == null)
            {
                keyCurrency = currency;
            }
            amountEntity.Amount = amount;
            amountEntity.FcAmount = amount;
            amountEntity.Currency = currency;
            amountEntity.ExchangeRate = 1.0M;
            // Example: Amt 108 CHF with key CHF and InstdAmt 100 EUR gives FcAmount 100, Currency
            // EUR, Amount 108 and rate 1.08. If InstdAmt is in the key currency, or Amt was
            // missing, Amount takes the instructed value too and the rate becomes 1.
            if (GetAmount(GetNode(nofr, new string[] {
                        "AmtDtls", "InstdAmt", "Amt"
                    }), out instructedAmount, out instructedCurrency))
            {
                amountEntity.FcAmount = instructedAmount;
                amountEntity.Currency = instructedCurrency;
                if (IsKC(keyCurrency, instructedCurrency) || !instructedPresent)
                {
                    amount = instructedAmount;
                    amountEntity.Amount = instructedAmount;
                }
                else
                {
                    decimal dd;
                    string ccy;
                    if (GetFCAmount(GetNode(nofr, new string[] {
                                        "AmtDtls", "InstdAmt"
                                    }), out dd, out ccy, out exchDetails))
                    {
                        amountEntity.ExchangeRate = exchDetails.GetExchangeRate(keyCurrency);
                    }
                }
                amountEntity.ExchangeRate = CalcRate(amountEntity.Amount, amountEntity.FcAmount);
            }
            decimal amount2;
            string currency2 = null;
            // The TxAmt exchange amount becomes the foreign side only when no InstdAmt was read;
            // instructedCurrency is then empty. In either case the rate is recomputed from Amount
            // and FcAmount.
            if (GetFCAmount(GetNode(nofr, new string[] {
                        "AmtDtls", "TxAmt"
                    }), out amount2, out currency2, out exchDetails))
            {
                if (String.IsNullOrWhiteSpace(instructedCurrency))
                {
                    amountEntity.FcAmount = amount2;
                    amountEntity.Currency = currency2;
                }
                amountEntity.ExchangeRate = exchDetails.GetExchangeRate(keyCurrency);
                amountEntity.ExchangeRate = CalcRate(amountEntity.Amount, amountEntity.FcAmount);
            }
            else if (GetFCAmount(GetNode(nofr, new string[] {
                        "AmtDtls", "CntrValAmt"
                    }), out amount2, out currency2, out exchDetails))
            {
                // Without InstdAmt, CntrValAmt becomes the foreign side. If it is in the key
                // currency, a TxAmt/Amt in another currency replaces it. Example: Amt 108 CHF,
                // CntrValAmt 108 CHF and TxAmt 100 EUR end with FcAmount 100 EUR at rate 1.08.
                // That TxAmt Amt must carry a Ccy attribute, otherwise this throws.
                if (String.IsNullOrWhiteSpace(instructedCurrency))
                {
                    amountEntity.FcAmount = amount2;
                    amountEntity.Currency = currency2;
                    amountEntity.ExchangeRate = exchDetails.GetExchangeRate(keyCurrency);
                    amountEntity.ExchangeRate = CalcRate(amountEntity.Amount, amountEntity.FcAmount);
                    if (currency2 == keyCurrency)
                    {
                        var txAmt = GetNode(nofr, new string[] {
                        "AmtDtls", "TxAmt"
                    });
                        if (txAmt != null && txAmt["Amt"] != null)
                        {
                            var deciToConvert = XmlConvert.ToDecimal(txAmt["Amt"].InnerText);
                            var ccyToConvert = txAmt["Amt"].Attributes["Ccy"].Value;
                            if (ccyToConvert != keyCurrency)
                            {
                                amountEntity.FcAmount = deciToConvert;
                                amountEntity.Currency = ccyToConvert;
                                amountEntity.ExchangeRate = exchDetails.GetExchangeRate(amountEntity.Currency);
                                amountEntity.ExchangeRate = CalcRate(amountEntity.Amount, amountEntity.FcAmount);
                            }
                        }
                    }
                }
                else
                {
                    // With an InstdAmt present, the instructed amount stays the foreign side and
                    // only the rate is recomputed.
                    amountEntity.ExchangeRate = exchDetails.GetExchangeRate(instructedCurrency);
                    amountEntity.ExchangeRate = CalcRate(amountEntity.Amount, amountEntity.FcAmount);
                }
            }
            else if (parentEntity != null)
            {
                // The parent fallback applies only to transaction details, since entry calls pass
                // null. An Amt in the key currency gets its foreign amount by dividing by the
                // parent's rate (0 treated as 1) and takes the parent's currency: 108 CHF with a
                // parent in EUR at 1.08 gives FcAmount 100 EUR.
                if (currency == keyCurrency)
                {
                    amountEntity.Amount = amount;
                    amountEntity.FcAmount = amount / (parentEntity.ExchangeRate == 0.0m ? 1.0m : parentEntity.ExchangeRate);
                    amountEntity.ExchangeRate = parentEntity.ExchangeRate;
                    amountEntity.Currency = parentEntity.Currency;
                }
                else if (parentEntity.ExchangeRate != 0.0m && parentEntity.ExchangeRate != 1.0m)
                {
                    // An Amt in another currency is treated as foreign and scaled by the parent
                    // rate, so 100 at 1.08 gives Amount 108. With a parent rate of 0 or 1, the Amt
                    // stays as read at rate 1.
                    amountEntity.FcAmount = amount;
                    amountEntity.Amount = parentEntity.ExchangeRate * amountEntity.FcAmount;
                    amountEntity.ExchangeRate = parentEntity.ExchangeRate;
                    amountEntity.Currency = parentEntity.Currency;
                }
            }
            // A missing or unknown CdtDbtInd gives UNKNOWN.
            amountEntity.CreditDebitCode = GetEnum<CreditDebitCode>(GetNodeText(nofr["CdtDbtInd"]), CreditDebitCode.UNKNOWN);
        }

        /// <summary>
        /// Returns key-currency amount over foreign amount, so 108 / 100 = 1.08. A zero foreign
        /// amount gives 1 instead of dividing by zero.
        /// </summary>
        private decimal CalcRate(decimal amount, decimal fcAmount)
        {
            if (fcAmount == 0.0M)
                return 1.0M;
            return amount / fcAmount;
        }

        /// <summary>
        /// True when no instructed currency was read or it equals the key currency.
        /// </summary>
        private bool IsKC(String amountCurrency, String instructedCurrency)
        {
            return String.IsNullOrWhiteSpace(instructedCurrency) || amountCurrency == instructedCurrency;
        }

        /// <summary>
        /// Name and address come from a Pty child when one is present, otherwise from the node
        /// itself. A missing Nm or PstlAdr yields null for that field.
        /// </summary>
        protected Party GetParty(XmlNode node)
        {
            if (node == null)
            {
                return null;
            }
            var hasPty = node["Pty"] != null;
            var str = node["Pty"];
            return new Party()
            {
                Nm = GetNodeText(hasPty ? str : node, new string[] { "Nm" }),
                PstlAdr = GetAddress(GetNode(hasPty ? str : node, new string[] { "PstlAdr" })),
            };
        }

        /// <summary>
        /// Id is the InnerText of Id/Othr, so all text below Othr is concatenated without
        /// separators.
        /// </summary>
        protected Account GetAccount(XmlNode node)
        {
            return node == null ? null : new Account()
            {
                Id = GetNodeText(node, new string[] { "Id", "Othr" }),
                IBAN = GetNodeText(node, new string[] { "Id", "IBAN" }),
            };
        }

        /// <summary>
        /// Only the five named fields are read; AdrLine stays the empty list set by PostalAddress.
        /// </summary>
        protected PostalAddress GetAddress(XmlNode node)
        {
            return node == null ? null : new PostalAddress()
            {
                StrtNm = GetNodeText(node, new string[] { "StrtNm" }),
                BldgNb = GetNodeText(node, new string[] { "BldgNb" }),
                PstCd = GetNodeText(node, new string[] { "PstCd" }),
                TwnNm = GetNodeText(node, new string[] { "TwnNm" }),
                Ctry = GetNodeText(node, new string[] { "Ctry" }),
            };
        }

        /// <summary>
        /// Prefers a Dt child, then DtTm, then the node's own text. Blank text returns null, and
        /// malformed text makes XmlConvert throw.
        /// </summary>
        protected DateTime? GetDateValue(XmlNode dateNode)
        {
            if (dateNode == null)
            {
                return null;
            }
            string str = null;

            if (dateNode["Dt"] != null)
            {
                str = dateNode["Dt"].InnerText;
            }
            else if (dateNode["DtTm"] != null)
            {
                str = dateNode["DtTm"].InnerText;
            }
            else
                str = dateNode.InnerText;

            if (string.IsNullOrWhiteSpace(str))
            {
                return null;
            }
            else
            {
                return XmlConvert.ToDateTime(str, XmlDateTimeSerializationMode.Unspecified);
            }
        }

        /// <summary>
        /// Boolean.TryParse accepts only "true"/"false" in any case. Other text, such as "1" or
        /// "0", and a missing node both return null.
        /// </summary>
        protected bool? GetBooleanValue (XmlNode node, params string[] path)
        {
            node = GetNode(node, path);
            if (node == null)
            {
                return null;
            }
            if (Boolean.TryParse(node.InnerText, out var nn))
                return nn;
            else return null;
        }
        /// <summary>
        /// The match is exact and case-sensitive against the declared names, so numeric strings are
        /// never accepted. Null or unmatched text returns defValue.
        /// </summary>
        protected EN GetEnum<EN>(string enumName, EN defValue)
        {
            // nach Namen suchen: ToString() liefert bei Alias-Namen nicht den ISO-Code
            foreach (string name in Enum.GetNames(typeof(EN)))
            {
                if (name == enumName)
                {
                    return (EN)Enum.Parse(typeof(EN), name);
                }
            }
            return defValue;
        }

        /// <summary>
        /// The path is a chain of direct child names. An empty path returns the node's own text,
        /// and a null node with an empty path returns null.
        /// </summary>
        protected string GetNodeText(XmlNode node, params string[] path)
        {
            node = GetNode(node, path);
            if (node == null)
            {
                return null;
            }
            return node.InnerText;
        }

        /// <summary>
        /// Unlike GetNodeText, this follows every matching child at each step, not only the first.
        /// It returns null when any step finds nothing.
        /// </summary>
        protected string GetNodesText(XmlNode node, params string[] path)
        {
            var nodes = GetNodes(new XmlNode[] { node }, path);
            if (nodes == null)
            {
                return null;
            }
            else
            {
                return string.Join(" ", nodes.Cast<XmlNode>().Select(n => n.InnerText));
            }
        }

        /// <summary>
        /// The XmlNode indexer yields the first child element with that name, and the walk returns
        /// null at the first missing step. A null starting node with a non-empty path throws.
        /// </summary>
        protected XmlNode GetNode(XmlNode node, params string[] path)
        {
            if (path != null)
            {
                foreach (string nn in path)
                {
                    node = node[nn];
                    if (node == null)
                    {
                        return null;
                    }
                }
            }
            return node;
        }

        protected IEnumerable<XmlNode> GetNodes(IEnumerable<XmlNode> nodes, params string[] path)
        {
            if (path != null)
            {
                foreach (var nodeName in path)
                {
                    // Names are compared ordinally against the qualified Name, so a prefixed
                    // element does not match an unprefixed name. The chain stays lazy and is
                    // re-evaluated whenever the result is enumerated.
                    nodes = nodes.SelectMany(n => n.ChildNodes.Cast<XmlNode>().Where(cn => string.CompareOrdinal(cn.Name, nodeName) == 0).ToList());
                    if (!nodes.Any())
                    {
                        return null;
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// Returns false, with amount 0 and an empty currency, when the node or its Ccy attribute
        /// is missing. The text is parsed culture-independently, so "1234.50" works and "1'234.50"
        /// throws.
        /// </summary>
        protected bool GetAmount(XmlNode node, out decimal amount, out string currency)
        {
            amount = default(decimal);
            currency = string.Empty;
            if (node == null)
            {
                return false;
            }
            if (node.Attributes["Ccy"] == null)
            {
                return false;
            }
            amount = XmlConvert.ToDecimal(node.InnerText);
            currency = node.Attributes["Ccy"].Value;
            return true;
        }

        /// <summary>
        /// Needs both Amt and CcyXchg children. Amt must carry Ccy and XchgRate must exist,
        /// otherwise this throws. Missing SrcCcy or TrgtCcy give null, in which case
        /// GetExchangeRate returns the reciprocal for any non-null currency.
        /// </summary>
        protected bool GetFCAmount(XmlNode node, out decimal amount, out string currency, out ExchangeDetails exchangeRate)
        {
            amount = default(decimal);
            currency = string.Empty;
            exchangeRate = null;
            if (node == null)
            {
                return false;
            }
            if (node["Amt"] == null || node["CcyXchg"] == null)
            {
                return false;
            }
            amount = XmlConvert.ToDecimal(node["Amt"].InnerText);
            currency = node["Amt"].Attributes["Ccy"].Value;

            exchangeRate = new ExchangeDetails
            {
                SrcCcy = GetNodeText(node["CcyXchg"]["SrcCcy"]),
                TrgtCcy = GetNodeText(node["CcyXchg"]["TrgtCcy"]),
                XchgRate = XmlConvert.ToDecimal(node["CcyXchg"]["XchgRate"].InnerText)
            };

            return true;
        }

        /// <summary>
        /// MD5 over the UTF-8 bytes yields 16 bytes; the algorithm instance is disposed after use.
        /// </summary>
        private byte[] GetHash(String inputString)
        {
            using (var alg = System.Security.Cryptography.MD5.Create())
                return alg.ComputeHash(Encoding.UTF8.GetBytes(inputString));
        }

        /// <summary>
        /// Each byte becomes two uppercase hex digits, giving 32 characters.
        /// </summary>
        private String GetHashString(String inputString)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in GetHash(inputString))
                sb.Append(b.ToString("X2"));

            return sb.ToString();
        }
    }
}
