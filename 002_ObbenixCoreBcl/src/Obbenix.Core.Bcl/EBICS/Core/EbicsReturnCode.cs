using System;
using System.Linq;

namespace LanviRa.EBICS
{
    /// <summary>
    /// Rückgabecode mit Text aus einer EBICS-Antwort (header/mutable oder body)
    /// </summary>
    public class SystemReturnCodeType
    {
        public string ReturnCode { get; set; }
        public string ReportText { get; set; }
    }

    /// <summary>
    /// Ausgewerteter Rückgabecode: Typ nach EBICSReturnCodeType, OK nach der Fehlerklasse (erste zwei Ziffern)
    /// </summary>
    public class EbicsReturnCode
    {
        public EbicsReturnCode(SystemReturnCodeType code)
        {
            Code = code?.ReturnCode?.Trim();
            Type = GetType(Code);

            string text = code?.ReportText;
            if (string.IsNullOrWhiteSpace(text) && Type != EBICSReturnCodeType.Unknown)
                text = Helper.GetAttribute<EBICSReturnCodeAttribute>(Type).ShortText;
            Text = text;
        }

        public string Code { get; private set; }
        public string Text { get; private set; }
        public EBICSReturnCodeType Type { get; private set; }

        /// <summary>
        /// Kein Code oder ein Code einer Klasse ohne Fehler (00, 01)
        /// </summary>
        public bool OK
        {
            get
            {
                if (string.IsNullOrEmpty(Code))
                    return true;

                foreach (EbicsErrorClassEnum errorClass in Enum.GetValues(typeof(EbicsErrorClassEnum)))
                {
                    var attribute = Helper.GetAttribute<EbicsErrorClassAttribute>(errorClass);
                    if (Code.StartsWith(attribute.Prefix, StringComparison.Ordinal))
                        return !attribute.IsError;
                }
                return false;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", Code, Text);
        }

        private static EBICSReturnCodeType GetType(string code)
        {
            if (string.IsNullOrEmpty(code))
                return EBICSReturnCodeType.Unknown;

            return Enum.GetValues(typeof(EBICSReturnCodeType)).Cast<EBICSReturnCodeType>()
                       .FirstOrDefault(t => Helper.GetAttribute<EBICSReturnCodeAttribute>(t)?.ErrorCode == code);
        }
    }
}
