namespace PelvaTor
{
	using System.Collections.Generic;
	using System.Data;
	using System.Windows.Forms;
	using System.Drawing.Design;
	using IxtaVik;
	using PelriDor;

    /// <summary>
    /// Helper class for importing files according to ISO standards
    /// </summary>
	public class TzISODataViewManager : TzDataViewManager
	{
		/// <summary>
		/// converter
		/// </summary>
		protected TzISOFileConverter converter;

        /// <param name="ui">ui</param>
        /// <param name="dvEnum">dvEnum</param>
        /// <param name="mode">mode</param>
		public TzISODataViewManager(
			UI ui,
			TzDataViewEnum dvEnum,
			TzDataViewMode mode)
			: base(
            ui,
            dvEnum,
            mode)

		{
		}

		/// <summary>
		/// Checks, if codes of specified table exist. Codes, that are not in the database are beeing sent to the server.
		/// </summary>
		/// <param name="dt_ISO">data table with entry counts and severities</param>
		/// <param name="tableEnum">the table that is to be checked</param>
		protected void ConvertMethod(DataTable dt_ISO, TzTable tableEnum)
		{
			Dictionary<string, string> newCodes = converter.CheckISOTable(dt_ISO, TzClient.MainForm);
			int count = newCodes.Count;

			if (count == 0) return;


			{
				DataTable dt_Types = new DataTable("ISOTable");

				dt_Types.Columns.Add("tableEnum", typeof(int));
				dt_Types.Rows.Add(dt_Types.NewRow());
				dt_Types.Rows[0]["tableEnum"] = (int)tableEnum;

				DataTable dt_Codes = new DataTable("ISOValues");
				dt_Codes.Columns.Add("originalCode", typeof(string));
				dt_Codes.Columns.Add("convertedCode", typeof(string));

				foreach (string unknowncode in newCodes.Keys)
				{
					if (newCodes[unknowncode] == null) continue;
					DataRow row = dt_Codes.NewRow();
					row["originalCode"] = unknowncode;
					row["convertedCode"] = newCodes[unknowncode];
					dt_Codes.Rows.Add(row);
				}

				if (dt_Codes.Rows.Count == 0) return;

				using (TzQuery query = new TzQuery(this, TzCommand.UpdateIsoXmlImportCodes))
				{
					query.DS.Tables.Add(dt_Codes);
					query.DS.Tables.Add(dt_Types);
					TzClient.Manager.Query(query);
					GetDataView(false);
				}
			}
		}

	}
}
