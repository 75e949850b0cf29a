/*
 * Exposes an address record held by a wrapped object as string properties, each read by name
 * through the base class's GetProperty and cast to string. EMail and Homepage work differently
 * from the others. Their first read is guarded, and if it fails with anything other than
 * ThreadAbortException, that read and every later read of the property return an empty string.
 * LoadByID passes an ID to the wrapped object's "Lesen" method and returns the result as a short.
 */
using LORRADEX;
using System.Runtime.Serialization;
using System.Threading;

namespace ATM;

[DataContract]
public class AlibabaAdresse : AlibabaEnumerableObject, IAlibabaAdresse
{
    /// <summary>
    /// Only ever moves from 0 to 1, so the guarded first-read branch of EMail runs exactly once per
    /// instance.
    /// </summary>
    private int count;

    /// <summary>
    /// Set only when the first EMail read threw; afterwards EMail returns empty without calling
    /// GetProperty again.
    /// </summary>
    private bool toReturnEmpty;

    private int homepageCount;

    private bool homepageToReturnEmpty;

    public string Anrede => (string)base.GetProperty("Anrede");

    public override string ObjectName => "Adresse";

    public string Briefanrede => (string)base.GetProperty("Briefanrede");

    public string Code => (string)base.GetProperty("Code");

    public string EMail
    {
        get
        {
            // Only this first call is guarded: if it succeeds, later reads go unguarded to
            // GetProperty and any exception reaches the caller.
            if (count == 0)
            {
                count++;

                try
                {
                    return (string)base.GetProperty("EMail");
                }
                catch (ThreadAbortException)
                {
                    // Rethrown so a thread abort is not swallowed and turned into an empty
                    // address.
                    throw;
                }
                catch
                {
                    toReturnEmpty = true;
                }

                return string.Empty;
            }

            if (toReturnEmpty)
            {
                return string.Empty;
            }

            return (string)base.GetProperty("EMail");
        }
    }

    public string Homepage
    {
        get
        {
            // Same one-time guard as EMail, with its own counter and flag, so each property fails
            // independently.
            if (homepageCount == 0)
            {
                homepageCount++;

                try
                {
                    return (string)base.GetProperty("Homepage");
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch
                {
                    homepageToReturnEmpty = true;
                }

                return string.Empty;
            }

            if (homepageToReturnEmpty)
            {
                return string.Empty;
            }

            return (string)base.GetProperty("Homepage");
        }
    }

    public string ID => (string)base.GetProperty("ID");

    public string Firma => (string)base.GetProperty("Firma");

    public string Land => (string)base.GetProperty("Land");

    public string PLZ => (string)base.GetProperty("PLZ");

    public string Ort => (string)base.GetProperty("Ort");

    public string SortID => (string)base.GetProperty("SortID");

    public string Sprache => (string)base.GetProperty("Sprache");

    public string Strasse => (string)base.GetProperty("Strasse");

    public string Telefon1 => (string)base.GetProperty("Telefon1");

    public string Telefon2 => (string)base.GetProperty("Telefon2");

    public string Telefon3 => (string)base.GetProperty("Telefon3");

    public string Telefon4 => (string)base.GetProperty("Telefon4");

    public string Zusatz1 => (string)base.GetProperty("Zusatz1");

    public string Zusatz2 => (string)base.GetProperty("Zusatz2");

    public AlibabaAdresse(object _obj)
        : base(_obj)
    {
    }

    public short LoadByID(string _ID)
    {
        // Unboxing to short throws InvalidCastException unless "Lesen" returns a boxed short.
        return (short)InvokeMethod("Lesen", _ID);
    }
}
