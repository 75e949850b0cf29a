namespace PelvaTor
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using IxtaVik;
    using PelriDor;
    using DradaVel;

    /// <summary>
    /// Auswahl der Zahlungsverbindung einer Rechnung (Zahlungsart der Partei mit ihrem Geldkonto): die Liste kommt aus den
    /// Zahlungsverbindungen der gewählten Partei (DataTable), die Eigenschaften zeigt das Parteifenster.
    /// </summary>
    public class GLAccountButtonEdit : TableButtonEdit
    {
        /// <summary>Die Partei, deren Zahlungsverbindungen die Liste zeigt.</summary>
        public Party party = new Party();
        /// <summary>Die Konten des Mandanten (Belegdaten), zum Suchen nach Kontonummer.</summary>
        public DataTable dt_Accounts;

        /// <summary>Rolle der Partei (Debitor/Kreditor) der Rechnung.</summary>
        public TzPersonRole PersonRole { get; set; }
        /// <summary>True: die Schaltfläche öffnet die Auswahl in einem eigenen Fenster statt der aufklappenden Liste.</summary>
        public bool OverrideClick { get; set; }

        protected override void InitControl()
        {
            base.InitControl();
            if (!DesignMode)
            {
                this.ButtonTextID = 111000; //"Accounts...";
                this.CaptionID = 111001; //"Accounts";
            }
            AddColumn("accountCode", TzLocalization.CreateText(7603, "Acc. Code"), true, 55);
            AddColumn("name", TzLocalization.CreateText(7600, "Name"), true, 170);
            AddColumn("accountNum", TzLocalization.CreateText(7604, "Acc.#"), true, 120);
            AddColumn("currencyCode", TzLocalization.CreateText(7602, "Curr."), true, 50);
            DefaultColumn = "accountCode";
            IDColumn = "payMethodID";
            SortedColumn = "accountCode";
        }

        public override void PerformClick()
        {
            if (OverrideClick)
                ShowEditForm();
            else
                base.PerformClick();
        }

        /// <summary>Zeigt die Partei mit ihren Zahlungsverbindungen im Parteifenster.</summary>
        public void ShowProperties()
        {
            if (party == null || party.ID <= 0 || TzClient.Instance == null)
                return;
            TzClient.Instance.GetParty(party.ID);
        }

        /// <summary>
        /// Produkte einer Rechnung ohne Konto (Produktcodes einer E-Rechnung): zeigt sie im Fenster der Produkte der
        /// Partei, damit der Benutzer jedem Produkt ein Konto zuordnet (für die Partei gespeichert). OK: das Fenster
        /// wurde geschlossen, die Rechnung ist neu zu lesen; None: keine Partei oder keine Produkte.
        /// </summary>
        public DialogResult ShowPartyProducts(List<TzPartyProductDataRow> products)
        {
            if (party == null || party.ID <= 0 || products == null || products.Count == 0)
                return DialogResult.None;

            DataTable table = new DataTable("PartyProduct");
            table.Columns.Add("partyFID", typeof(int));
            table.Columns.Add("productCode", typeof(string));
            table.Columns.Add("accountFID", typeof(int));
            List<string> codes = new List<string>();
            foreach (TzPartyProductDataRow product in products)
            {
                // jedes Produkt einmal (mehrere Buchungen können dasselbe Produkt haben)
                string code = product[TzPartyProductFilter.productCode].StringTrimValue;
                if (string.IsNullOrEmpty(code) || codes.Contains(code))
                    continue;
                codes.Add(code);
                table.Rows.Add(party.ID, code, product[TzPartyProductFilter.accountFID].IntValue);
            }
            if (table.Rows.Count == 0)
                return DialogResult.None;

            using (TzFormPartyProduct form = new TzFormPartyProduct())
            {
                form.FillData(party.ID, dt_Accounts, table);
                return form.ShowDialog(FindForm());
            }
        }
    }
}
