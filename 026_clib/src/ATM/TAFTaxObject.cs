/*
 * Prepares tax-key rows. Init sets the net flag. ProcessItem scales the second rate, converts the
 * key code by the VAT period date and adds a matching VATRate row. PreProcessing ties the VATRate
 * rows present at that time to the first VAT period.
 */
using System;
using IxtaVik;
using TelbeNix;

namespace ATM {
    /// <summary>
    /// Die Klasse repräsentiert alle Inhalte der Tabelle 15x.000 aus Obbenix Finanz.
    /// Hier finden sich alle USt-Schlüssel.
    /// </summary>
    public class TAFTaxObject : TAFObject {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tafTableInfo"></param>
        public TAFTaxObject(TAFTableInfo tafTableInfo)
            : base(tafTableInfo) {
            //...intentionally left empty
        }

        /// <summary>
        /// Datenzeilen für den Import aufbereiten
        /// </summary>
        public override void Init() {
            base.Init();

            string taxid = this[TAFTaxEnum.TaxId].StrValue;
            // IsNetOut holds the inverse of the NetIn field.
            row.Cells[TzVATFilter.IsNetOut].Value = !this[TAFTaxEnum.NetIn].BoolValue;
        }

        public override void ProcessItem() {
            base.ProcessItem();

            var vatRateData = Parser.AddonTable(TzTable.VATRate);

            if (row != null) {
                // Rate1 is stored as a percentage: 0.19 becomes 19, and 0 becomes 100.
                if (row.Cells[TzVATFrnFilter.VatRate1].DecimalValue == 0) {
                    row.Cells[TzVATFrnFilter.VatRate1].Value = 100;
                }
                else {
                    row.Cells[TzVATFrnFilter.VatRate1].Value = 100 * row.Cells[TzVATFrnFilter.VatRate1].DecimalValue;
                }
            }

            //--- Steuerschlüssel wird im Code aufbereitet
            if (row != null && IsValid) {
                // Without a VAT period row, the conversion receives DateTime.MinValue as its date.
                DateTime vatPeriodDate = DateTime.MinValue;
                var vatPeriodData = Parser.AddonTable(TzTable.VATPeriod);

                if (vatPeriodData.Rows.Count > 0) {
                    vatPeriodDate = vatPeriodData.Rows[0].Cells[TzVATPeriodFilter.Date].DateValue;
                }

                string vatID = this[TAFTaxEnum.TaxId].StrValue;
                string vatCode = Parser.GetVATConverted(vatID, vatPeriodDate);

                row.Cells[TzVATFilter.VatCode].Value = vatCode;

                // Each valid tax key gets one VATRate row with a fresh ID, linked back to this row
                // by row.ID. VatRate101 takes the raw VatRate and VatRate102 the scaled Rate1.
                // VatAcc stays empty if AccId is blank or names no known account.
                TzDataRow vatRateRow = vatRateData.NewRow();
                vatRateRow.ID = Parser.NewID();
                string accID = this[TAFTaxEnum.AccId].StrValue;

                if (!string.IsNullOrEmpty(accID)) {
                    TAFAccObject acc = Parser.FindAcc(accID);

                    if (acc != null) {
                        vatRateRow.Cells[TzVATRateFilter.VatAcc].Value = acc.ID;
                    }
                }

                vatRateRow.Cells[TzVATRateFilter.VatID].Value = row.ID;
                vatRateRow.Cells[TzVATRateFilter.VatRate101].Value = row.Cells[TzVATFrnFilter.VatRate].Value;
                vatRateRow.Cells[TzVATRateFilter.VatRate102].Value = row.Cells[TzVATFrnFilter.VatRate1].Value;

                vatRateRow.Cells[TzVATRateFrnFilter.VatCode].Value = vatCode;

                vatRateData.Rows.Add(vatRateRow);

            }
        }

        public override void PreProcessing() {
            base.PreProcessing();

            var periodData = Parser.AddonTable(TzTable.VATPeriod);

            if (periodData.Rows.Count > 0) {
                // Every VATRate row already in the table gets the first period row's ID.
                int periodIDX = periodData.Rows[0].ID;
                var vatData = Parser.AddonTable(TzTable.VATRate);

                foreach (TzDataRow r in vatData.Rows) {
                    r.Cells[TzVATRateFilter.VatPeriodIDX].Value = periodIDX;
                }
            }

        }

    }
}
