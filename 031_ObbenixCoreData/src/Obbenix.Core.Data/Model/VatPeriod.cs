/*
 * Holds only a start date for a client's VAT period, plus a report Guid.
 */
using System;

namespace Obbenix.Core.Data.Model;

public class VatPeriod
{
  public int vatPeriodID { get; set; }
  public int clientFID { get; set; }
  public DateTime dateFrom { get; set; }
  public Guid vatReportFID { get; set; }
}
