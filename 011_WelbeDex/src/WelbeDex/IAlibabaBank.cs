/*
 * Declares a get-only contract with several bank and account strings, a short type code and a
 * decimal KreditLimite; implementers supply the values.
 */
using ATM;
using System.ServiceModel;

namespace LORRADEX
{
  public interface IAlibabaBank
  {
    string BankNr { get; }
    string BankId { get; }
    string BankKonto { get; }
    string iban { get; }
    string KontoNr { get; }
    short Typ { get; } // ENUM_TDBBANKTYP
    string QRIID { get; }
    string QRIBAN { get; }
    decimal KreditLimite { get; }

  }
}
