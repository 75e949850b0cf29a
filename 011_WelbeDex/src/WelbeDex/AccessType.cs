/*
 * Access mode handed to AlibabaMandant.Login, which passes it unchanged to Login2.
 */
using ATM;
using System.Runtime.Serialization;

namespace LORRADEX
{
  [DataContract]
  public enum AccessType : int
  {
    [EnumMember]
    None = 0,
    [EnumMember]
    Fibu = 1,
    [EnumMember]
    Debi = 2,
    [EnumMember]
    Kredi = 3,
  }
}
