using System;

namespace LanviRa.EBICS
{
    /// <summary>
    /// Namensraum der EBICS-Nachrichten (H00x) einer Version
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EbicsVersionAttribute : Attribute
    {
        public string Namespace { get; private set; }

        public EbicsVersionAttribute(string nameSpace)
        {
            Namespace = nameSpace;
        }
    }

    /// <summary>
    /// Namensraum der Signaturdaten (S00x) einer EBICS-Version
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EbicsSignatureInfoAttribute : Attribute
    {
        public string Namespace { get; private set; }

        public EbicsSignatureInfoAttribute(string nameSpace)
        {
            Namespace = nameSpace;
        }
    }

    /// <summary>
    /// Präfix (Fehlerklasse) eines Rückgabecodes und ob die Klasse einen Fehler bedeutet
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EbicsErrorClassAttribute : Attribute
    {
        public string Prefix { get; private set; }
        public bool IsError { get; private set; }

        public EbicsErrorClassAttribute(string prefix, bool isError)
        {
            Prefix = prefix;
            IsError = isError;
        }
    }

    /// <summary>
    /// Code und Kurztext eines EBICS-Rückgabecodes
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EBICSReturnCodeAttribute : Attribute
    {
        public string ErrorCode { get; set; }
        public string ShortText { get; set; }
    }
}
