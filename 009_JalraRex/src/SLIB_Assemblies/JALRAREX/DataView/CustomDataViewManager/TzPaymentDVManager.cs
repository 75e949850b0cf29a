/*
 * Abstract payment manager base; IsConfirmed is false unless a subclass overrides it to read its
 * Confirmed criterion.
 */
using System.Data;

namespace JalraRex
{
	internal abstract partial class TzPaymentDVManager : TzTransactionDVManager
	{
		internal TzPaymentDVManager(TzNetClient TZ_CI) :
			base(TZ_CI)
		{
		}

		public virtual bool IsConfirmed
		{
			get
			{
				return false;
			}
		}

		#region FillSchema/FillMatchcodeSchema/FillData/SaveData

		#endregion
	}
}
