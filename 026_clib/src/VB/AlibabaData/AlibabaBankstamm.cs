/*
 * Exposes the text and account fields of a late-bound object whose ObjectName is BankStamm,
 * reading each one by name and walking records through the base class's LesenRel calls. Swift uses
 * the same tolerant pattern as iban in AlibabaBank. The first failed read sets a per-instance
 * flag, and from then on an empty string is returned without another call.
 */
using System;

namespace ATM.AlibabaData
{
	internal class AlibabaBankstamm : AlibabaEnumerableObject
	{
		/// <summary>
		/// Cleared on the first failed Swift read and never reset, so the property is probed at
		/// most once per successful run of reads.
		/// </summary>
		private bool isSwiftExist = true;

        internal AlibabaBankstamm(object _obj) : base(_obj) {}
		
		internal string BankId { get { return (string)this.GetProperty("BankId"); } }

        public override string ObjectName => "BankStamm";

        internal string BankKonto { get { return (string)this.GetProperty("BankKonto"); } }
		
		internal string Text1 { get { return (string)this.GetProperty("Text1"); } }
		
		internal string Text2 { get { return (string)this.GetProperty("Text2"); } }
		
		internal string Text3 { get { return (string)this.GetProperty("Text3"); } }
		
		internal string Text4 { get { return (string)this.GetProperty("Text4"); } }

        internal string Swift
        {
            get
            {
                string _retValue;
                if (this.isSwiftExist)
                {
                    try
                    {
                        _retValue = (string)this.GetProperty("Swift");
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                        // Rethrown before the general catch so that an abort does not set
                        // isSwiftExist to false.
                        throw;
                    }
                    catch
                    {
                        this.isSwiftExist = false;
                        _retValue = String.Empty;
                    }
                }
                else return String.Empty;
                return _retValue;
            }
        }
	}
}
