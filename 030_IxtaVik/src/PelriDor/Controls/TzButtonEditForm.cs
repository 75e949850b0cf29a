using System;
using System.Windows.Forms;
using IxtaVik;

namespace PelriDor
{
	#region TzButtonEditForm

	/// <summary>
	/// Auswahlfenster eines TzButtonEdit (wenn dessen IsUsualForm false ist): der Nachfahre zeigt die Datensätze,
	/// mit OK übernimmt das Auswahlfeld die Zeile von SelectedRow.
	/// </summary>
	public class TzButtonEditForm : TzForm
	{
		#region Fields

		/// <summary>Das Auswahlfeld, das das Fenster geöffnet hat.</summary>
		protected TzButtonEdit m_Parent;
		/// <summary>True: einfaches Listenfenster; die erweiterten Fenster (Werkzeugleiste, Ansicht) setzen false.</summary>
		protected bool isUsualForm = true;

		#endregion
		#region Constructors

		/// <summary>Für den Designer: ohne Auswahlfeld, InitForm ruft erst Init.</summary>
		public TzButtonEditForm()
			: base(false)
		{
		}
		public TzButtonEditForm(TzButtonEdit parent)
			: base(false)
		{
			Init(parent);
		}

		#endregion
		#region Properties

		/// <summary>Der gewählte Datensatz (null: keiner).</summary>
		public virtual TzDataRow SelectedRow
		{
			get
			{
				TzRow row = m_Parent == null ? null : m_Parent.SelectedItem;
				return row == null ? null : row.Tag as TzDataRow;
			}
		}

		#endregion
		#region Methods

		/// <summary>Merkt das Auswahlfeld und baut das Fenster auf (InitForm); übersetzt wird beim Laden.</summary>
		protected void Init(TzButtonEdit parent)
		{
			m_Parent = parent;
			InitForm();
			if (parent != null && parent.Caption.Length > 0)
				this.Text = parent.Caption;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
		}

		#endregion
	}

	#endregion
}
