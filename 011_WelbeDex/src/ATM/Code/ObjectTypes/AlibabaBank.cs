/*
 * Typed read view of a bank object: each property fetches a named value from the base object and
 * casts it. iban, QRIBAN and QRIID are read as optional. The first failed read clears a flag, and
 * after that the property returns an empty string without asking again.
 */
using LORRADEX;
using System.Runtime.Serialization;
using System.Threading;

namespace ATM;

[DataContract]
public class AlibabaBank : AlibabaEnumerableObject, IAlibabaBank
{
    /// <summary>
    /// Starts true and becomes false for good after one failed iban read.
    /// </summary>
    private bool isIbanExist = true;

    /// <summary>
    /// Shared by QRIBAN and QRIID, so a failed read of either one blanks both from then on.
    /// </summary>
    private bool isQRIBANxist = true;

    public string BankNr => (string)base.GetProperty("BankNr");

    public override string ObjectName => "Bank";

    public string BankId => (string)base.GetProperty("BankId");

    public string BankKonto => (string)base.GetProperty("BankKonto");

    public string iban
    {
        get
        {
            if (isIbanExist)
            {
                try
                {
                    return (string)base.GetProperty("iban");
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch
                {
                    isIbanExist = false;
                    return string.Empty;
                }
            }

            return string.Empty;
        }
    }

    public string QRIBAN
    {
        get
        {
            if (isQRIBANxist)
            {
                try
                {
                    return (string)base.GetProperty("QRIBAN");
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch
                {
                    isQRIBANxist = false;
                    return string.Empty;
                }
            }

            return string.Empty;
        }
    }

    public string QRIID
    {
        get
        {
            if (isQRIBANxist)
            {
                try
                {
                    return (string)base.GetProperty("QRIID");
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch
                {
                    isQRIBANxist = false;
                    return string.Empty;
                }
            }

            return string.Empty;
        }
    }

    public string KontoNr => (string)base.GetProperty("KontoNr");

    /// <summary>
    /// This is an unboxing cast, so the stored value must be exactly a short or
    /// InvalidCastException is thrown.
    /// </summary>
    public short Typ => (short)base.GetProperty("Typ");

    public decimal KreditLimite => (decimal)base.GetProperty("KreditLimite");

    public AlibabaBank(object _obj)
        : base(_obj)
    {
    }
}
