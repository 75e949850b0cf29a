/*
 * Describes a report record as a TzInfo: InitFields registers its fields after the base ones, and
 * ToString shows the record by its trimmed name.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// TzInfo для доступа к отчету
	/// </summary>
	public class TzReportInfo : TzInfo
	{
		#region Подключение справочника

		/// <summary>
		/// Конструктор
		/// </summary>
		public TzReportInfo():base() {}

		/// <summary>
		/// Поля справочника
		/// </summary>
		protected override void InitFields()
		{
			base.InitFields();
			AddField("reportID", typeof(Guid), Guid.Empty);
			AddField("reportType", typeof(int), (int)-1);
			AddField("reportGroup", typeof(int), (int)-1);
			AddField("clientFID", typeof(int), (int)-1);
			AddField("name", typeof(string), string.Empty);
			AddField("dataMember", typeof(string), string.Empty);
			AddField("isWithoutFrames", typeof(bool), false);
			AddField("isShowProperties", typeof(bool), false);
			AddField("reportTransactionFID", typeof(Guid), Guid.Empty);
			// SetID comes after the AddField calls so that reportID already exists when it is
			// named as the key.
			SetID("reportID");
		}
		#endregion

		/// <summary>
		///  берёт имя
		/// </summary>
		public override string ToString()
		{
			// Returns the name field's trimmed value, so a padded name displays without extra
			// spaces.
			return this["name"].StringTrimValue;
		}
	}
}
