/*
 * Wraps one open-item record object ("OP"). Each property is read live through the base
 * GetProperty, so it either forwards to the proxy or uses reflection on the wrapped object. The
 * result is unboxed to the declared type, and that cast sits outside GetProperty's error wrapping.
 * LoadByOPNr loads one record by number; AlibabaMandant.GetOP treats a status of 0 as found.
 */
using LORRADEX;
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace ATM
{
    /// <summary>
    /// Das Objekt 'OP'
    /// Exportiert die von ODBC- vorgegebenen Eigenschaften und Methoden
    /// Siehe CBOdbcObjects im Environment dieses Projekts
    /// </summary>

    [DataContract]
    public class AlibabaOP : AlibabaEnumerableObject, IAlibabaOP
    {
        /// <summary>
        /// Passing an AlibabaObject here makes the wrapper inherit that object's proxy and ID.
        /// </summary>
        public AlibabaOP(object _obj) : base(_obj) { }

        /// <summary>
        /// The C# name differs from the remote one: this reads "AdrId".
        /// </summary>
        public string AdressId => (string)GetProperty("AdrId");

        public override string ObjectName => "OP";

        public string BankId => (string)GetProperty("BankId");

        public string BankKto => (string)GetProperty("BankKto");

        public string BankNr => (string)GetProperty("BankNr");

        public decimal BetragFaktura => (decimal)GetProperty("BetragFaktura");

        public decimal Saldo => (decimal)GetProperty("Saldo");

        public decimal SaldoFW => (decimal)GetProperty("SaldoFW");

        public decimal BetragFakturaFW => (decimal)GetProperty("BetragFakturaFW");

        public DateTime Datum => (DateTime)GetProperty("Datum");

        public DateTime FibuDatum => (DateTime)GetProperty("FibuDatum");

        public DateTime Faellig => (DateTime)GetProperty("Faellig");

        public bool IstKredi => (bool)GetProperty("IstKredi");

        public string OPNr => (string)GetProperty("OPNr");

        public int PKNr => (int)GetProperty("PKNr");

        public string Referenz => (string)GetProperty("Referenz");

        public string SteuerID => (string)GetProperty("SteuerID");

        public string Text => (string)GetProperty("Text");

        public decimal Vortrag => (decimal)GetProperty("Vortrag");

        public decimal VortragFW => (decimal)GetProperty("VortragFW");

        public short Zahlungsart => (short)GetProperty("Zahlungsart");

        public string ZbID => (string)GetProperty("ZbID");

        public short MahnStufe => (short)GetProperty("MahnStufe");

        /// <summary>
        /// Calls "Lesen" and returns the short status as is; the wrapper's properties then reflect
        /// the loaded record.
        /// </summary>
        public short LoadByOPNr(string OPNumber)
        {
            return (short)InvokeMethod("Lesen", new object[] { OPNumber });
        }
    }
}
