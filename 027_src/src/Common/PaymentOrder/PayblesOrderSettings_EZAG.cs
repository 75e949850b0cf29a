/*
 * Settings for an EZAG payment order, fixing its type, its EZAG bill-of-payments report, ASCII
 * encoding and default file name. Fees default to ZuLastenUnsererBank.
 */
using System.Drawing.Printing;
using System.Text;

namespace IxtaVik.PaymentOrder
{
  public class PayblesOrderSettings_EZAG : PayblesOrderSettings
  {
    public bool UseIBAN;
    public TzEZAGFeeChargeType FeeChargeType { get; set; }

    public PayblesOrderSettings_EZAG()
    {
      FeeChargeType = TzEZAGFeeChargeType.ZuLastenUnsererBank;
    }

    public override TzPaymentOrderType OrderType => TzPaymentOrderType.EZAG;

    public override TzReportType ReportType
    {
      get
      {
        return TzReportType.BillOfPayments_EZAG;
      }
    }

    /// <summary>
    /// Unlike the base class and DTA, EZAG orders report SingleDate as true.
    /// </summary>
    protected override bool OnGetSingleDate()
    {
      return true;
    }

    protected override string OnGetDefaultFilePath()
    {
      return @"EZAGFile.ezag";
    }

    protected override Encoding OnGetEncoding()
    {
      return Encoding.ASCII;
    }
  }
}
