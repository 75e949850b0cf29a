using LORRADEX;
using System;
using System.Runtime.Serialization;

namespace ATM
{
    /// <summary>
    /// Das Objekt 'ObjectEnumerator' exportiert die von ODBC- vorgegebenen 
    /// Eigenschaften und Methoden, siehe CBOdbcObjects im Environment dieses Projekts.
    /// ObjectEnumerator enumeriert ganze Objekte.
    /// </summary>

    [DataContract]
    public class AlibabaObjectEnumerator
    {
        /// <summary>
        /// Alibaba Object Enumerator auf ein Alibaba Object
        /// </summary>
        private AlibabaEnumerableObject Obj;
        private bool reset;

        public AlibabaObjectEnumerator(AlibabaEnumerableObject _obj)
        {
            var tmp = _obj.ID; // To be sure that the object is a good proxy object
            Obj = _obj;
            Reset();
        }

        public void Reset()
        {
            reset = true;
        }

        /// <summary>
        /// Methode 'MoveFirst' exportiert die von ODBC- vorgegebenen Eigenschaften
        /// und Methoden, siehe CBOdbcObjects im Environment dieses Projekts.
        /// </summary>
        /// <returns></returns>
        public bool MoveFirst()
        {
            // Clearing the flag makes the next MoveNext continue with ReadNext instead of starting
            // over.
            reset = false;
            return Obj.ReadFirst();
        }

        /// <summary>
        /// Methode 'MoveNext' exportiert die von ODBC- vorgegebenen Eigenschaften
        /// und Methoden, siehe CBOdbcObjects im Environment dieses Projekts.
        /// </summary>
        /// <returns></returns>
        public bool MoveNext()
        {
            // After construction or Reset, the first MoveNext reads the first record, so a loop
            // that only calls MoveNext starts at the beginning.
            if (reset)
            {
                reset = false;
                return Obj.ReadFirst();
            }
            else
            {
                return Obj.ReadNext();
            }
        }

        public AlibabaEnumerableObject Current
        {
            // Always the same object, which each move re-reads, so earlier values are not kept.
            get { return Obj; }
        }
    }
}
