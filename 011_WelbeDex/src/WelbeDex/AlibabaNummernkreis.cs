using LORRADEX;
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace ATM
{

    /// <summary>
    /// Das Objekt 'Nummernkreis'
    /// Exportiert die von ODBC- vorgegebenen Eigenschaften und Methoden
    /// Siehe CBOdbcObjects im Environment dieses Projekts
    /// </summary>

    [DataContract]
    public class AlibabaNummernkreis : AlibabaEnumerableObject, IAlibabaNummernkreis
    {
        public AlibabaNummernkreis(object _obj) : base(_obj)
        {
            _throwEnumeratorExceptions = false;
        }

        public override string ObjectName => "Nummernkreis";

        public string KreisID => (string)GetProperty("KreisID");

        public string KontoNr => (string)GetProperty("KontoNr");

        public int BelegNr => (int)GetProperty("BelegNr");
    }
}
