namespace PelvaTor.Features.Transactions
{
    /// <summary>Ein Teil der Verteilung einer Kostenstelle: die Kostenstelle, die percent Prozent des Betrags erhält.</summary>
    public class CostCenterMethod
    {
        public CostCenterMethod(CostCenter costCenter, decimal percent)
        {
            CostCenter = costCenter;
            Percent = percent;
        }
        public CostCenter CostCenter { get; }
        public decimal Percent { get; }
    }
}
