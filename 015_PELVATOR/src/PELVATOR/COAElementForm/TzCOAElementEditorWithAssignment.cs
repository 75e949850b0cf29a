/*
 * Adds a tabbed layout to the chart-of-accounts element editor: one page for the element and one
 * holding a tree-view assignment control. Loading passes the dataset to the base editor and then
 * to that control. Saving puts the control's table into query.DS before the base save runs.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;

namespace PelvaTor
{
	/// <summary>
	/// Ředitor zobrazení pro vkládání prvků Osnovy účtů (COA), 
	/// s obsahem karet pro Prvek a Přiřazení účtů.
	/// </summary>
	public class TzCOAElementEditorWithAssignment:TzCOAElementEditor
	{
		/// <summary>
		/// Balíceí prvek stránek (karet) s identifikací.
		/// </summary>
		protected TzTabControl tab_Control;
		/// <summary>
		/// Stránka (karta) pro základní vlastnosti prvku Osnovy účtů (COA).
		/// </summary>
		protected TzTabPage page_Element;
		/// <summary>
		/// Řídící znak přiřazení.
		/// </summary>
		protected TzCOATreeViewAssignmentControl assignmentControl;
		/// <summary>
		/// Stránka (karta) pro identifikaci přiřazení.
		/// </summary>
		protected TzTabPage page_Assignment;

		/// <summary>
		/// Inicializace ředitoru zobrazení.
		/// </summary>
		public override void InitEditor()
		{
			base.InitEditor();
			// InitializeComponent adds the tab control to the inherited panel_Main, so it runs
			// after the base initialization.
			InitializeComponent();
		}

		/// <summary>
		/// Incializace textů.
		/// </summary>
		public override void Localization()
		{
			base.Localization();
			page_Assignment.TextID = 13901;
		}

		/// <summary>
		/// Získá a zobrazí data.
		/// </summary>
		/// <param name="ds">Sada dat.</param>
		public override void GetData(DataSet ds)
		{
			base.GetData(ds);
			// The same dataset the base editor loaded also fills the assignment tree.
			assignmentControl.FillData(ds);
		}

		/// <summary>
		/// Uloží editovaná data.
		/// </summary>
		public override bool SaveData()
		{
			DataTable tb_Assigment = assignmentControl.Save();
			// A null result adds no table, and the base save still runs.
			if (tb_Assigment != null)
			{
				// The table is added before base.SaveData so it is already in query.DS when that
				// save runs.
				query.DS.Tables.Add(tb_Assigment);
			}
			return base.SaveData();
		}

		/// <summary>
		/// The tab control fills panel_Main, and the assignment control fills its page. Layout
		/// stays suspended until all sizes and children are set.
		/// </summary>
		private void InitializeComponent()
		{
			this.tab_Control = new PelriDor.TzTabControl();
			this.page_Element = new PelriDor.TzTabPage();
			this.page_Assignment = new PelriDor.TzTabPage();
			this.assignmentControl = new PelriDor.TzCOATreeViewAssignmentControl();
			this.panel_Main.SuspendLayout();
			this.tab_Control.SuspendLayout();
			this.page_Assignment.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel_Main
			// 
			this.panel_Main.Controls.Add(this.tab_Control);
			this.panel_Main.Size = new System.Drawing.Size(640, 280);
			// 
			// tab_Control
			// 
			this.tab_Control.Controls.Add(this.page_Element);
			this.tab_Control.Controls.Add(this.page_Assignment);
			this.tab_Control.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tab_Control.ItemSize = new System.Drawing.Size(20, 20);
			this.tab_Control.Location = new System.Drawing.Point(0, 0);
			this.tab_Control.Name = "tab_Control";
			this.tab_Control.SelectedIndex = 0;
			this.tab_Control.Size = new System.Drawing.Size(640, 280);
			this.tab_Control.TabIndex = 0;
			// 
			// page_Element
			// 
			this.page_Element.AccessArea = IxtaVik.TzAccessArea.None;
			this.page_Element.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(255)))), ((int)(((byte)(239)))));
			this.page_Element.Location = new System.Drawing.Point(4, 24);
			this.page_Element.Name = "page_Element";
			this.page_Element.Padding = new System.Windows.Forms.Padding(3);
			this.page_Element.Size = new System.Drawing.Size(632, 252);
			this.page_Element.TabIndex = 0;
			this.page_Element.Text = "Edit element";
			this.page_Element.TooltipText = "";
			this.page_Element.UseVisualStyleBackColor = true;
			// 
			// page_Assignment
			// 
			this.page_Assignment.AccessArea = IxtaVik.TzAccessArea.None;
			this.page_Assignment.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(255)))), ((int)(((byte)(239)))));
			this.page_Assignment.Controls.Add(this.assignmentControl);
			this.page_Assignment.Location = new System.Drawing.Point(4, 24);
			this.page_Assignment.Name = "page_Assignment";
			this.page_Assignment.Padding = new System.Windows.Forms.Padding(3);
			this.page_Assignment.Size = new System.Drawing.Size(632, 252);
			this.page_Assignment.TabIndex = 1;
			this.page_Assignment.Text = "Assignment";
			this.page_Assignment.TooltipText = "";
			this.page_Assignment.UseVisualStyleBackColor = true;
			// 
			// assignmentControl
			// 
			this.assignmentControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.assignmentControl.Location = new System.Drawing.Point(3, 3);
			this.assignmentControl.Name = "assignmentControl";
			this.assignmentControl.Size = new System.Drawing.Size(626, 246);
			this.assignmentControl.TabIndex = 0;
			// 
			// TzCOAElementEditorWithAssignment
			// 
			this.MinimumSize = new System.Drawing.Size(640, 320);
			this.Name = "TzCOAElementEditorWithAssignment";
			this.Size = new System.Drawing.Size(640, 320);
			this.panel_Main.ResumeLayout(false);
			this.tab_Control.ResumeLayout(false);
			this.page_Assignment.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
