/*
 * Read-only contract pairing KreisID and KontoNr strings with an integer BelegNr.
 */
using ATM;
using System.ServiceModel;

namespace LORRADEX
{
  public interface IAlibabaNummernkreis
  {
    // поля
    string KreisID { get; }
    string KontoNr { get; }
    int BelegNr { get; }

  }
}
