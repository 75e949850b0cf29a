/*
 * Import-record subclasses that extend the TAFObject Init, ProcessItem and PreProcessing hooks to
 * fill the record's row and add rows to the parser's addon tables. Tax records set VAT fields,
 * scale the factor to a percentage and add a VATRate row linked to the VAT row, the account and
 * the converted tax code. PreProcessing writes the first VAT period's ID onto every VATRate row.
 * Payment-term records add up to two detail rows. Contact records either drop their row or
 * register it per address as party, debtor or creditor in Parser.dictAdrPerson.
 */
using System;
using IxtaVik;
using ATM;

namespace ATM
{
	#region -- Objects --

	#region - TAFSysObject -

	public class TAFSysObject : TAFObject
	{
		public TAFSysObject(TAFTableInfo tafTableInfo) : base(tafTableInfo) { }

		public override void Init()
		{
			base.Init();
		}
	}

	#endregion

    #region - TAFTaxObject -

    public class TAFTaxObject : TAFObject
    {
        public TAFTaxObject(TAFTableInfo tafTableInfo) : base(tafTableInfo) { }

        public override void Init()
        {
            base.Init();
            string taxId = this[TAFTaxEnum.TaxId].StrValue;            
            // The flag is the inverse of NetIn: a net-in record stores false and any other record
            // stores true.
            row[TzVATFilter.VatPosCurEx].Value = ! this[TAFTaxEnum.NetIn].BoolValue;
        }

        public override void ProcessItem()
        {
            base.ProcessItem();

            TzDataTable dtVATRate = Parser.AddonTable(TzTable.VATRate);
            if (row != null)
            {
                // A zero or missing factor becomes 100, and any other value is turned into a
                // percentage, e.g. 0.5 becomes 50.
                if (row[TzVATFrnFilter.VatFactor].DecimalValue == 0)
                    row[TzVATFrnFilter.VatFactor].Value = 100;
                else
                    row[TzVATFrnFilter.VatFactor].Value = 100 * row[TzVATFrnFilter.VatFactor].DecimalValue;
            }
            if (row != null && IsValid)
            {
                // vatDate stays DateTime.MinValue unless a period row exists, in which case it is
                // taken from the FromDate of the first one.
                DateTime vatDate = DateTime.MinValue;
                TzDataTable dtPeriod = Parser.AddonTable(TzTable.VatPeriod);
                if (dtPeriod.Rows.Count > 0)
                    vatDate = dtPeriod.Rows[0][TzVATPeriodFilter.FromDate].DateValue;
                string vatCode = this[TAFTaxEnum.TaxId].StrValue;
                // The converted code goes both into TaxISOCountry of the VAT row and into VATrate
                // of the new rate row.
                string vatCodeConv = Parser.GetVATConverted(vatCode, vatDate);
                row[TzVATFilter.TaxISOCountry].Value = vatCodeConv;

                TzDataRow rowVATRate = dtVATRate.NewRow();
                rowVATRate.ID = Parser.NewID();

                string accId = this[TAFTaxEnum.AccId].StrValue;
                // AccountID is set only when AccId is non-empty and Parser.FindAcc returns an
                // account; otherwise it stays unset.
                if (!string.IsNullOrEmpty(accId))
                {
                    TAFAccObject accObj = Parser.FindAcc(accId);
                    if (accObj != null)
                        rowVATRate[TzVATRateFilter.AccountID].Value = accObj.ID;
                }

                // The rate row refers back to the VAT row by ID, and MDP copies the factor after
                // it was scaled above.
                rowVATRate[TzVATRateFilter.Vatrate_ID].Value = row.ID;
                rowVATRate[TzVATRateFilter.TaxKindMnID].Value = row[TzVATFrnFilter.TaxKindMnID].Value;
                rowVATRate[TzVATRateFilter.MDP].Value = row[TzVATFrnFilter.VatFactor].Value;
                // Satz der TAF-Datei (Rate): sonst bliebe der Pflichtwert rate des Satzes leer
                rowVATRate[TzVATRateFilter.rate].Value = row[TzVATFrnFilter.VAT_Rate].Value;
                rowVATRate[TzVATRateFrnFilter.VATrate].Value = vatCodeConv;
                dtVATRate.Rows.Add(rowVATRate);
            }
        }

        public override void PreProcessing()
        {
            base.PreProcessing();

            TzDataTable tDoc = Parser.AddonTable(TzTable.VatPeriod);

            // Without a period row the VATRate rows are left unchanged. Otherwise every row in the
            // table is overwritten, whichever object created it.
            if (tDoc.Rows.Count > 0)
            {
                int vatPeriod = tDoc.Rows[0].ID;

                TzDataTable dt = Parser.AddonTable(TzTable.VATRate);

                foreach (TzDataRow row in dt.Rows)
                {
                    row[TzVATRateFilter.VATPeriod_ID].Value = vatPeriod;
                }
            }
        }
    }

    #endregion

    #region - TAFZabObject -

    public class TAFZabObject : TAFObject
    {
        public TAFZabObject(TAFTableInfo tafTableInfo) : base(tafTableInfo) { }

        public override void Init()
        {
            base.Init();
            TzDataTable dtPayTermDetail = Parser.AddonTable(TzTable.PayTermDetail);
            // Each of the two slots (Days1/Dis1 and Days2/Dis2) adds a detail row only when its
            // Days value is non-null. The discount is read without a check of its own.
            if (this[TAFZabEnum.Days1].Value != null)
            {
                TzDataRow row = dtPayTermDetail.NewRow();
                row.ID = Parser.NewID();
                // The detail row refers to this record's ID, which ties it to its payment term.
                row[TzPayTermDetailFilter.PayTerm_PayTerm_ID].Value = this.ID;
                row[TzPayTermDetailFilter.Days_Days].Value = this[TAFZabEnum.Days1].IntValue;
                row[TzPayTermDetailFilter.Dis_Dis].Value = this[TAFZabEnum.Dis1].DecValue;
                dtPayTermDetail.Rows.Add(row);
            }
            if (this[TAFZabEnum.Days2].Value != null)
            {
                TzDataRow row = dtPayTermDetail.NewRow();
                row.ID = Parser.NewID();
                row[TzPayTermDetailFilter.PayTerm_PayTerm_ID].Value = this.ID;
                row[TzPayTermDetailFilter.Days_Days].Value = this[TAFZabEnum.Days2].IntValue;
                row[TzPayTermDetailFilter.Dis_Dis].Value = this[TAFZabEnum.Dis2].DecValue;
                dtPayTermDetail.Rows.Add(row);
            }
        }
    }

    #endregion

    #region - TAFKontObject -

    public class TAFKontObject : TAFObject
    {
        public TAFKontObject(TAFTableInfo tafTableInfo) : base(tafTableInfo) { }

        public override void Init()
        {
            base.Init();

            // A value of exactly "0" clears row and returns, so the record yields no person. Any
            // other value, including empty, continues.
            if (this[TAFKontEnum.IsDef].StrValue == "0")
            {
                row = null;
                return;
            }

            string adrId = this[TAFKontEnum.AdrId].StrValue;
            TAFAdrObject adrObj = Parser.FindAdr(adrId);
            if (adrObj != null && adrObj.IsValid)
                row[TzPersonFilter.Person_Parent_ID].Value = adrObj.ID;

            // PersonID always receives the raw address id, while the parent link above needs a
            // found and valid address.
            row[TzPersonFrnFilter.PersonID].Value = adrId;

            TAFParser.Persons per;
            // One Persons entry exists per address id, created on first use and shared by every
            // contact record of that address.
            if (Parser.dictAdrPerson.ContainsKey(adrId))
                per = Parser.dictAdrPerson[adrId];
            else
            {
                per = new TAFParser.Persons();
                Parser.dictAdrPerson.Add(adrId, per);
            }
            TzDataTable dtPerson = Parser.AddonTable(TzTable.Person);

            // Types 1, 2 and 3 fill the party, debtor or creditor slot, and a later record of the
            // same type replaces the earlier row. Other type values leave the entry untouched.
            switch (this[TAFKontEnum.Type].IntValue)
            {
                case 1: // Party
                    TzDataRow d1 = per.personParty;
                    per.personParty = row;
                    break;
                case 2: // Debtor
                    TzDataRow d2 = per.personDebtor;
                    per.personDebtor = row;
                    break;
                case 3: // Creditor
                    TzDataRow d3 = per.personCreditor;
                    per.personCreditor = row;
                    break;
            }
        }
    }

    #endregion

    #endregion
}
