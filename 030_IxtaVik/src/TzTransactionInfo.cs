/*
 * Describes a transaction record as a TzInfo: InitFields registers its fields after the base ones
 * and marks the Guid transactionID as the key.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// TzInfo для доступа к провойке
	/// </summary>
	public class TzTransactionInfo:TzInfo
    {
		#region Подключение справочника

		/// <summary>
		/// Конструктор
		/// </summary>
		public TzTransactionInfo():base() {}

		/// <summary>
		/// Поля справочника
		/// </summary>
		protected override void InitFields()
		{
			base.InitFields();
			AddField("transactionID", typeof(Guid), Guid.Empty);
			AddField("numRangeFID", typeof(Int32), (Int32)(-1));
			AddField("transactionTypeFID", typeof(Int32), (Int32)(-1));
			AddField("userFID", typeof(Int32), (Int32)(-1));
			AddField("docType", typeof(string), string.Empty);
			AddField("docNum", typeof(Int32), (Int32)(-1));
			// DateTime.Now is read when InitFields runs, so docDate and modifyDate both default to
			// that moment.
			AddField("docDate", typeof(DateTime), DateTime.Now);
			AddField("modifyDate", typeof(DateTime), DateTime.Now);
			AddField("isConfirmed", typeof(bool), true);
			AddField("userName", typeof(string), string.Empty);
			SetID("transactionID");
		}
		#endregion
    }
}
