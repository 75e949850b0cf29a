/*
 * Wraps one "PK" record object. Each property is read live through the base GetProperty, so it
 * either forwards to the proxy or uses reflection, and is unboxed to the declared type. LoadByPKNr
 * loads one record by number, and AlibabaMandant.GetPK treats a status of 0 as found. IBAN is the
 * only property that swallows errors: it returns an empty string whenever reading or casting
 * fails, while every other property lets the exception through.
 */
using LORRADEX;
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Threading;

namespace ATM
{
    /// <summary>
    /// Das Objekt 'PK'
    /// Exportiert die von ODBC- vorgegebenen Eigenschaften und Methoden
    /// Siehe CBOdbcObjects im Environment dieses Projekts
    /// </summary>

    [DataContract]
    public class AlibabaPK : AlibabaEnumerableObject, IAlibabaPK
    {
        public AlibabaPK(object _obj) : base(_obj) { }

        public string AdressID => (string)GetProperty("AdressID");

        public override string ObjectName => "PK";

        public string BankId => (string)GetProperty("BankId");

        public string BankKto => (string)GetProperty("BankKto");

        public string BankNr => (string)GetProperty("BankNr");

        public string Code => (string)GetProperty("Code");

        public string GKontoNr => (string)GetProperty("GKontoNr");

        public bool IstKredi => (bool)GetProperty("IstKredi");

        public string KontaktPerson => (string)GetProperty("KontaktPerson");

        public string KontaktTelefon => (string)GetProperty("KontaktTelefon");

        public string KontoNr => (string)GetProperty("KontoNr");

        public decimal Kreditlimite => (decimal)GetProperty("Kreditlimite");

        public string KundenNr => (string)GetProperty("KundenNr");

        public short Mahnlock => (short)GetProperty("Mahnlock");

        public string PkIndex=> (string)GetProperty("PkIndex");

        public int PKNr => (int)GetProperty("PKNr");

        public decimal Umsatz => (decimal)GetProperty("Umsatz");

        public decimal Umsatz1=> (decimal)GetProperty("Umsatz1");

        public decimal Umsatz2 => (decimal)GetProperty("Umsatz2");

        public string Zahlungsbedingung => (string)GetProperty("Zahlungsbedingung");

        public short Zahlungsart => (short)GetProperty("Zahlungsart");

        /// <summary>
        /// Any failure, such as the object lacking the property or returning a value that is not a
        /// string, gives an empty string; a thread abort is still rethrown.
        /// </summary>
        public string IBAN {
            get {
                try
                {
                    return (string)GetProperty("IBAN");
                }
                catch (ThreadAbortException) { throw; }
                catch (Exception) { return string.Empty; }
            }
        }

        /// <summary>
        /// Calls "Lesen" with the number and returns its short status as is; after a 0, the
        /// properties above read the loaded record.
        /// </summary>
        public short LoadByPKNr(int _pkNr)
        {
            return (short)InvokeMethod("Lesen", new object[] { _pkNr });
        }
    }
}
