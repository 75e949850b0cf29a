/*
 * Typed read-only view of a Buchung object: each property fetches a named value from the base
 * object and casts it, mostly by unboxing, so the stored type must match exactly. Gruppe and
 * TypTrans convert instead. LoadByBelegNr loads one Buchung by calling the wrapped Lesen method
 * with a number and an index, and returns its short status.
 */
using LORRADEX;
using System;
using System.Runtime.Serialization;

namespace ATM;

[DataContract]
public class AlibabaBuchung : AlibabaEnumerableObject, IAlibabaBuchung
{
    public int BelegNr => (int)base.GetProperty("BelegNr");

    public override string ObjectName => "Buchung";

    public short BelegIndex => (short)base.GetProperty("BelegIndex");

    public decimal Betrag => (decimal)base.GetProperty("Betrag");

    public decimal BetragSteuer => (decimal)base.GetProperty("BetragSteuer");

    public decimal BetragFW => (decimal)base.GetProperty("BetragFW");

    public string Code => (string)base.GetProperty("Code");

    public DateTime Datum => (DateTime)base.GetProperty("Datum");

    public string LastUserChanged => (string)base.GetProperty("LastUserChanged");

    /// <summary>
    /// Gruppe is stored as a short and turned into the char with that code. For example, 65 becomes
    /// 'A'.
    /// </summary>
    public char Gruppe => (char)(short)base.GetProperty("Gruppe");

    public bool IstHaben => (bool)base.GetProperty("IstHaben");

    public string KontoNr => (string)base.GetProperty("KontoNr");

    public string GKontoNr => (string)base.GetProperty("GKontoNr");

    public short KstIndex => (short)base.GetProperty("KstIndex");

    public string OPNr => (string)base.GetProperty("OPNr");

    /// <summary>
    /// Convert.ToInt32 takes any numeric type, so a short 3 or a long 3 both give 3, unlike the
    /// unboxing casts around it.
    /// </summary>
    public int TypTrans => Convert.ToInt32(base.GetProperty("TypTrans"));

    public int PKNr => (int)base.GetProperty("PKNr");

    public string SteuerID => (string)base.GetProperty("SteuerID");

    public short SteuerIndex => (short)base.GetProperty("SteuerIndex");

    public string Text => (string)base.GetProperty("Text");

    public short Typ => (short)base.GetProperty("Typ");

    public bool IstErsteBOP => (bool)base.GetProperty("IstErsteBOP");

    public short Ursprung => (short)base.GetProperty("Ursprung");

    public AlibabaBuchung(object _obj)
        : base(_obj)
    {
    }

    /// <summary>
    /// Forwards to the wrapped Lesen method with _nr and _index and returns its status unchanged.
    /// </summary>
    public short LoadByBelegNr(int _nr, short _index)
    {
        return (short)InvokeMethod("Lesen", _nr, _index);
    }
}
