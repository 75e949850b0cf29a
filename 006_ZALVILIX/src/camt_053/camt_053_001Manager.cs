/*
 * Base for camt_053 statement readers. It tells camtManager the root element and the per-statement
 * element, and exposes the parsed items as Statements. While each Stmt node is added, it reads
 * that node's Bal children into Balance objects on the Statement, then calls the base handler.
 * Version-specific subclasses only pass their document through.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZALVILIX.camt;
using ZALVILIX.camt_053_001;

namespace ZALVILIX
{
    public abstract class camt_053_001Manager : camtManager<Statement>
    {
        public camt_053_001Manager(object document) : base(document)
        {

        }

        protected override string ReportTypeName { get { return "camt_053"; } }
        public List<Statement> Statements => BLevelItems;

        protected override string BLevelName => "Stmt";
        protected override string RootName => "BkToCstmrStmt";

        protected override void OnAddBLevel(Statement item, XmlNode node)
        {
            // local-name() matches Bal elements whatever their namespace.
            var balNodes = node.SelectNodes("*[local-name()='Bal']");
            foreach (XmlNode balNode in balNodes)
            {
                var date = GetDateValue(balNode["Dt"]);
                // A balance is skipped entirely when GetDateValue returns null for its Dt.
                if (date != null)
                {
                    Balance balance = new Balance();
                    // Amt, its Ccy attribute, CdtDbtInd, Tp and CdOrPrtry must be present, or
                    // dereferencing null throws. XmlConvert parses invariantly, so "1234.50"
                    // becomes 1234.50.
                    balance.Amount = XmlConvert.ToDecimal(balNode["Amt"].InnerText);
                    balance.Currency = balNode["Amt"].Attributes["Ccy"].Value;
                    balance.CreditDebitCode = GetEnum(balNode["CdtDbtInd"].InnerText, CreditDebitCode.DBIT);
                    balance.Date = date.Value;
                    balance.Type = GetNodeText(balNode["Tp"]["CdOrPrtry"]["Cd"]);
                    item.Balances.Add(balance);
                }
            }
            // The base call runs only after the balances have been added.
            base.OnAddBLevel(item, node);
        }
    }
}
