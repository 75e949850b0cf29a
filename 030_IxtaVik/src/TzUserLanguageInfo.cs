using System;

namespace IxtaVik
{
	/// <summary>
	/// TzInfo для локали пользователей
	/// </summary>
	public class TzUserLanguageInfo : TzInfo
	{
		#region Подключение справочника

		/// <summary>
		/// Конструктор
		/// </summary>
		public TzUserLanguageInfo():base() {}

		/// <summary>
		/// Поля справочника
		/// </summary>
		protected override void InitFields()
		{
			base.InitFields();
			AddField("locLanguageID", typeof(Int32), (Int32)(-1));
			AddField("name", typeof(string), string.Empty);
			SetID("locLanguageID");
		}
		#endregion

		/// <summary>
		/// Возвращает имя
		/// </summary>
		public override string ToString()
		{
			return this["name"].StringTrimValue;
		}
	}
}
