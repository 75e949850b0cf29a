using System;

namespace IxtaVik
{
	/// <summary>
	/// TzInfo для бюджетов
	/// </summary>
	public class TzBudgetInfo : TzInfo
	{
		#region Подключение справочника

		/// <summary>
		/// Конструктор
		/// </summary>
		public TzBudgetInfo():base() {}

		/// <summary>
		/// Поля справочника
		/// </summary>
		protected override void InitFields()
		{
			base.InitFields();
			AddField("budgetID", typeof(Int32), (Int32)(-1));
			AddField("name", typeof(string), string.Empty);
			AddField("comment", typeof(string), string.Empty);
			AddField("isDefault", typeof(bool), false);
			SetID("budgetID");
		}
		#endregion

		/// <summary>
		/// возвращает имя
		/// </summary>
		public override string ToString()
		{
			return this["name"].StringTrimValue;
		}
	}
}
