/*
 * Exposes the fields of a late-bound bank object by reading each one by name through GetProperty,
 * and inherits record-by-record reading from AlibabaEnumerableObject. The iban getter is the only
 * one here that tolerates a missing property. It remembers its first failure so that later reads
 * return an empty string without calling the object again.
 */
using System;

namespace ATM.AlibabaData
{
	internal class AlibabaBank : AlibabaEnumerableObject
	{
        /// <summary>
        /// Starts true and is only ever set to false, the first time reading iban fails. Because
        /// nothing sets it back, one failure makes this instance report an empty iban for every
        /// record it reads afterwards.
        /// </summary>
        private bool isIbanExist = true;
		internal AlibabaBank(object _obj) : base(_obj) {}

		internal string BankNr { get { return (string)this.GetProperty("BankNr"); } }

		public override string ObjectName => "Bank";

        internal string BankId { get { return (string)this.GetProperty("BankId"); } }
		
		internal string BankKonto { get { return (string)this.GetProperty("BankKonto"); } }
		
		internal string iban
        {
            get
            {
                string _retValue;
                if (this.isIbanExist)
                {
                    try
                    {
                        _retValue = (string)this.GetProperty("iban");
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // Caught separately so that a thread abort passes through unchanged and is
                        // not treated as a missing property, which would wrongly clear
                        // isIbanExist.
                        throw;
                    }
                    catch
                    {
                        // Any other failure, including the AtmOleErrorException that GetProperty
                        // wraps errors in, is taken to mean the property does not exist.
                        this.isIbanExist = false;
                        _retValue = String.Empty;
                    }
                }
                else return String.Empty;
                return _retValue;
            }
        }
		internal string KontoNr { get { return (string)this.GetProperty("KontoNr"); } }
		
		internal short Typ { get { return (short)this.GetProperty("Typ"); } }
	}
}
