namespace PelvaTor.Features.Transactions
{
    /// <summary>
    /// Änderungen an Buchungen des Buchungsmodells, wie sie die Buchungsliste einer Belegmaske anbietet
    /// (TzCompoundPostingsGrid.TransactionModel): MWST-Code und Kostenstelle über ihren Code. Eine Kostenstellenzeile
    /// ändert ihre Hauptbuchung (die Kostenstellenzeilen folgen ihr).
    /// </summary>
    public class TransactionModel
    {
        /// <summary>Die Hauptbuchung einer Buchung: die Buchung selbst oder die Buchung einer Kostenstellenzeile.</summary>
        public Posting GetMainPosting(IPosting posting)
        {
            return (posting as Posting) ?? (posting as CostCenterPosting)?.MainPosting;
        }

        /// <summary>Setzt den MWST-Code vatCode auf die Hauptbuchung von posting (Beträge neu gerechnet).</summary>
        public void ChangeVat(IPosting posting, string vatCode)
        {
            Posting mainPosting = GetMainPosting(posting);
            if (mainPosting == null)
                return;
            mainPosting.ChangeVat(vatCode);
        }

        /// <summary>Setzt die Kostenstelle costCenterCode auf die Hauptbuchung von posting (neue Kostenstellenzeilen).</summary>
        public void ChangeCostCenter(IPosting posting, string costCenterCode)
        {
            Posting mainPosting = GetMainPosting(posting);
            if (mainPosting == null)
                return;
            mainPosting.ChangeCostCenter(costCenterCode);
        }
    }
}
