/*
 * Typed read view of a BankStamm object: properties fetch named values from the base object and
 * cast them to string. Swift is optional. Its first failed read clears isSwiftExist, and from then
 * on it returns an empty string without another lookup.
 */
using LORRADEX;
using System.Runtime.Serialization;
using System.Threading;

namespace ATM;

[DataContract]
public class AlibabaBankstamm : AlibabaEnumerableObject, IAlibabaBankstamm
{
    /// <summary>
    /// Starts true and becomes false for good after one failed Swift read.
    /// </summary>
    private bool isSwiftExist = true;

    public string BankId => (string)base.GetProperty("BankId");

    public override string ObjectName => "BankStamm";

    public string BankKonto => (string)base.GetProperty("BankKonto");

    public string Text1 => (string)base.GetProperty("Text1");

    public string Text2 => (string)base.GetProperty("Text2");

    public string Text3 => (string)base.GetProperty("Text3");

    public string Text4 => (string)base.GetProperty("Text4");

    public string Swift
    {
        get
        {
            if (isSwiftExist)
            {
                try
                {
                    return (string)base.GetProperty("Swift");
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch
                {
                    isSwiftExist = false;
                    return string.Empty;
                }
            }

            return string.Empty;
        }
    }

    public AlibabaBankstamm(object _obj)
        : base(_obj)
    {
    }
}
