/*
 * Read-only contract with key and list strings, plus decimal amounts fetched per integer month or
 * quarter code.
 */
using ATM;
using System.ServiceModel;

namespace LORRADEX
{
  public interface IAlibabaBudget
  {
    string KontoNr { get; }
    string KstNr { get; }
    string BudgetListe { get; }
    string BudgetNameListe { get; }
    decimal GetMonat(int monthCode);
    decimal GetQuartal(int quartalCode);
  }
}
