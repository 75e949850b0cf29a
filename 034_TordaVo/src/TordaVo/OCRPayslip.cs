using System.Collections.Generic;

namespace TordaVo.Extractors
{
  public class OCRPayslip
  {
    public int Page { get; set; }
    public string Payslip { get; set; }
    public PayslipNumber PayslipNumber { get; set; }

    public override string ToString() => this.Payslip;
  }

  /// <summary>Längste Codierzeile zuerst</summary>
  public class PayslipComparer : IComparer<OCRPayslip>
  {
    public static readonly PayslipComparer Instance = new PayslipComparer();

    public int Compare(OCRPayslip x, OCRPayslip y) => y.Payslip.Length.CompareTo(x.Payslip.Length);
  }
}
