#region Using directives

using System;
using System.Data;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

#endregion

namespace PelvaTor
{
	#region TemplateItem

	/// <summary>
	/// Eine Buchungsvorlage aus der Tabelle "Template" (Antwort auf SetGlobalClient): Schlüssel, Code, Beschreibung und
	/// der Editor, für den die Vorlage gilt (transactionTypeFID hält den TzTransactionEditorType).
	/// </summary>
	public class TemplateItem
	{
		#region Fields

		public Guid ID;
		public string code;
		public string text;
		public TzTransactionEditorType editorType;

		#endregion
		#region Constructor

		public TemplateItem(DataRow row)
		{
			ID = (Guid)row["templateID"];
			code = Convert.ToString(row["code"]).Trim();
			string description = row.Table.Columns.Contains("description") ? Convert.ToString(row["description"]).Trim() : string.Empty;
			text = description.Length > 0 ? description : code;
			editorType = (TzTransactionEditorType)Convert.ToInt32(row["transactionTypeFID"]);
		}

		#endregion
		#region Methods

		public override string ToString()
		{
			return text;
		}

		#endregion
	}

	#endregion
	#region TzTemplateToolStripComboBox

	/// <summary>
	/// Auswahl der Buchungsvorlagen in der Vorlagenleiste des Hauptfensters; DataTable füllt die Liste mit TemplateItem.
	/// </summary>
	public class TzTemplateToolStripComboBox : TzToolStripComboBox
	{
		#region Fields

		private DataTable dataTable;

		#endregion
		#region Constructor

		public TzTemplateToolStripComboBox() : base(TzAccessArea.TemplateList)
		{
			this.Name = "Templates ComboBox";
			this.DropDownStyle = ComboBoxStyle.DropDown;
		}

		#endregion
		#region Properties

		/// <summary>Die Vorlagen des Mandanten (Tabelle "Template"); null leert die Liste.</summary>
		public DataTable DataTable
		{
			get { return dataTable; }
			set
			{
				dataTable = value;
				this.Items.Clear();
				if (dataTable == null)
					return;
				foreach (DataRow row in dataTable.Rows)
				{
					if (row.RowState == DataRowState.Deleted)
						continue;
					this.Items.Add(new TemplateItem(row));
				}
			}
		}

		#endregion
	}

	#endregion
}
