using System.Collections;
using System.Data;

namespace JalraRex
{
	// aus COATreeViewComparers.cs hierher verschoben: TzDataManager braucht die Klasse, der Rest der Datei
	// (CoaTreeBuilder) ist noch nicht im Build
	public class TzExportDataFilter
	{
		public ArrayList	FiscalYear_IDs = new ArrayList();
		public ArrayList	COA_IDs = new ArrayList();
		public ArrayList	COATreeView_Types = new ArrayList();
		public ArrayList	AccountArea_IDs = new ArrayList();

		public void Fill(DataSet ds)
		{
			DataTable listCOA = ds.Tables["COA"];
			COA_IDs.Clear();
			if (listCOA != null)
			{
				foreach (DataRow row in listCOA.Rows)
				{
					COA_IDs.Add(row["id"]);
				}
			}

			DataTable listCOATreeView = ds.Tables["COATreeView"];
			COATreeView_Types.Clear();
			if (listCOATreeView != null)
			{
				foreach (DataRow row in listCOATreeView.Rows)
				{
					COATreeView_Types.Add(row["id"]);
				}
			}
			DataTable listAccountAreas = ds.Tables["AccountArea"];
			AccountArea_IDs.Clear();
			if (listAccountAreas != null)
			{
				foreach (DataRow row in listAccountAreas.Rows)
				{
					AccountArea_IDs.Add(row["id"]);
				}
			}
			DataTable listFiscalYears = ds.Tables["FiscalYear"];
			FiscalYear_IDs.Clear();
			if (listFiscalYears != null)
			{
				foreach (DataRow row in listFiscalYears.Rows)
				{
					FiscalYear_IDs.Add(row["id"]);
				}
			}

		}
	}
}
