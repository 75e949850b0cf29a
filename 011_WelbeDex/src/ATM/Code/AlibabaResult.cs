/*
 * Data-contract envelope that carries either a Result or an AlibabaProxyException. A caller calls
 * ThrowIfExistException to turn a carried error back into a thrown one before using Result.
 */
using LORRADEX;
using System.Runtime.Serialization;

namespace ATM;

public interface IAlibabaResult<T> where T : class
{
    T Result { get; set; }
    AlibabaProxyException Exception { get; set; }

    void ThrowIfExistException();
}

[DataContract]
public class AlibabaResult<T> : IAlibabaResult<T> where T : class
{
    public AlibabaResult()
    {
    }

    [DataMember]
    public T Result { get; set; }

    [DataMember]
    public AlibabaProxyException Exception { get; set; }

    public void ThrowIfExistException()
    {
        if (Exception != null)
        {
            // The error comes back as a plain System.Exception holding only the Reason text.
            throw new System.Exception(Exception.Reason);
        }
    }
}
