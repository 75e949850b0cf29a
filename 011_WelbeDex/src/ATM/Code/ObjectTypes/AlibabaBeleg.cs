/*
 * Wraps a Beleg object through AlibabaObject, not AlibabaEnumerableObject, so it has no ReadFirst
 * or ReadNext. Properties and methods forward by name to GetProperty and InvokeMethod. Each method
 * casts the returned value to short and hands it back as a status. Buchen2 adds KstID and BetragFW
 * to the Buchen arguments, and BuchenSt adds Steuerbetrag and Steuer on top of those.
 */
using LORRADEX;
using System.Runtime.Serialization;

namespace ATM;

[DataContract]
public class AlibabaBeleg : AlibabaObject
{
    public int AnzBuchungen => (int)base.GetProperty("AnzBuchungen");

    public bool IstLeer => (bool)base.GetProperty("IstLeer");

    /// <summary>
    /// Unboxed as float, unlike the decimal amounts in the other types.
    /// </summary>
    public float Bilanz => (float)base.GetProperty("Bilanz");

    public override string ObjectName => "Beleg";

    public AlibabaBeleg(object _obj)
        : base(_obj)
    {
    }

    public short Buchen(object Datum, bool IstHaben, string KtoID, string Text, object Betrag)
    {
        // Datum and Betrag are typed object and passed on unconverted, so their runtime type is up
        // to the caller.
        return (short)InvokeMethod("Buchen", Datum, IstHaben, KtoID, Text, Betrag);
    }

    public short Buchen2(object Datum, bool IstHaben, string KtoID, string KstID, string Text, object Betrag, object BetragFW)
    {
        return (short)InvokeMethod("Buchen2", Datum, IstHaben, KtoID, KstID, Text, Betrag, BetragFW);
    }

    public short BuchenSt(object Datum, bool IstHaben, string KtoID, string KstID, string Text, object Betrag, object BetragFW, object Steuerbetrag, object Steuer)
    {
        return (short)InvokeMethod("BuchenSt", Datum, IstHaben, KtoID, KstID, Text, Betrag, BetragFW, Steuerbetrag, Steuer);
    }

    /// <summary>
    /// mandant is typed object and passed through as given.
    /// </summary>
    public short BuchungAufOP(object mandant, string OPNr, bool ErsteBOP)
    {
        return (short)InvokeMethod("BuchungAufOP", mandant, OPNr, ErsteBOP);
    }

    public short Lesen(int BelegNr, object mandant)
    {
        return (short)InvokeMethod("Lesen", BelegNr, mandant);
    }

    public void Leeren()
    {
        // Whatever InvokeMethod returns is discarded here.
        InvokeMethod("Leeren");
    }

    public short Ersetzen(object mandant)
    {
        return (short)InvokeMethod("Ersetzen", mandant);
    }

    public void SetBelegNr(int belegNr)
    {
        InvokeMethod("SetBelegNr", belegNr);
    }

    public void SetGrpCode(int GrpCode)
    {
        InvokeMethod("SetGrpCode", GrpCode);
    }
}
