/*
 * Get-only contract with two bank key strings, four text lines and a Swift string.
 */
using ATM;
using System.ServiceModel;

namespace LORRADEX
{
  public interface IAlibabaBankstamm
  {
    string BankId { get; }
    string BankKonto { get; }
    string Text1 { get; }
    string Text2 { get; }
    string Text3 { get; }
    string Text4 { get; }
    string Swift { get; }

  }
}
