/*
 * Settings for a DTA payment order, fixing its order type, bill-of-payments report, ASCII encoding
 * and default file name. Sender and creator IDs start empty, and fees default to GemeinsamVon.
 */
using System;
using System.Drawing.Printing;
using System.Text;

namespace IxtaVik.PaymentOrder
{
  public class PayblesOrderSettings_DTA : PayblesOrderSettings
  {
    public string SenderID { get; set; }
    public string CreatorID { get; set; }
    public TzDTAFeeChargeType FeeChargeType { get; set; }
    public bool UseIBAN { get; set; }

    public override TzPaymentOrderType OrderType => TzPaymentOrderType.DTA;

    public override TzReportType ReportType
    {
      get
      {
        return TzReportType.BillOfPayments;
      }
    }

    public PayblesOrderSettings_DTA()
    {
      SenderID = String.Empty;
      CreatorID = String.Empty;
      FeeChargeType = TzDTAFeeChargeType.GemeinsamVon;
      UseIBAN = false;
    }

    /// <summary>
    /// The base constructor calls this before this class's constructor body runs, so it must return
    /// a constant and not read instance fields.
    /// </summary>
    protected override string OnGetDefaultFilePath()
    {
      return @"DTAFile.dta";
    }

    protected override Encoding OnGetEncoding()
    {
      return Encoding.ASCII;
    }
  }
}
