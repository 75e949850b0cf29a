#region Using directives

using System;
using System.Windows.Forms;
using IxtaVik;

#endregion

namespace PelvaTor
{
	public partial class TzTransactionForm
	{
		private TzTemplateManager templateManager;
		private ToolStrip barTemplate;
		private ToolStripMenuItem mi_TextMandatory;

		/// <summary>Werkzeugleiste der Vorlagen (Zurücksetzen, Warten, Speichern).</summary>
		public ToolStrip BarTemplate
		{
			get
			{
				if (barTemplate == null)
				{
					barTemplate = new ToolStrip();
					barTemplate.Visible = false;
					Controls.Add(barTemplate);
				}
				return barTemplate;
			}
		}
		/// <summary>Die Buchungsvorlagen der Masken.</summary>
		public TzTemplateManager TemplateManager
		{
			get
			{
				if (templateManager == null)
					templateManager = new TzTemplateManager();
				return templateManager;
			}
		}
		/// <summary>Die Option "Buchungstext ist Pflicht" (Mandanteneinstellung) ist wählbar.</summary>
		public bool TextMandatoryOptionsVisible
		{
			get { return TextMandatoryItem.Visible; }
			set { TextMandatoryItem.Visible = value; }
		}
		/// <summary>
		/// Führt eine Buchungsvorlage aus (Vorlagenleiste des Hauptfensters): neuer Beleg in der Maske der Vorlage,
		/// dann spielt der TzTemplateManager ihre Eingaben ab.
		/// </summary>
		public void RunTemplate(TemplateItem item)
		{
			if (item == null)
				return;
			TzTransactionType type = item.editorType == TzTransactionEditorType.CompoundTransaction ? TzTransactionType.Compound : TzTransactionType.Simple;
			NewTransaction(item.editorType, type);
			if (TransactionEditor is ITemplateTransactionControl)
				TemplateManager.RunTemplate(item.ID, item.code);
		}
		/// <summary>Ordnet die Werkzeugleisten neu, nachdem die Vorlagenleiste ein- oder ausgeblendet wurde.</summary>
		public void ResizeToolbar()
		{
			PerformLayout();
			if (TransactionEditor != null)
				TransactionEditor.PerformLayout();
		}
		/// <summary>Die Autotexte des Mandanten werden im Buchungstext ersetzt.</summary>
		public bool AutoTextOptionsVisible { get; set; }

		private ToolStripMenuItem TextMandatoryItem
		{
			get
			{
				if (mi_TextMandatory == null)
				{
					mi_TextMandatory = new ToolStripMenuItem(TzLocalization.CreateText(101817, "Posting text is mandatory"));
					mi_TextMandatory.CheckOnClick = true;
					mi_TextMandatory.Checked = TzClient.ClientConfig.isTransactionTextMandatory;
					mi_TextMandatory.CheckedChanged += delegate { TzClient.ClientConfig.isTransactionTextMandatory = mi_TextMandatory.Checked; };
					tddb_Options.DropDownItems.Add(mi_TextMandatory);
				}
				return mi_TextMandatory;
			}
		}
	}
}
