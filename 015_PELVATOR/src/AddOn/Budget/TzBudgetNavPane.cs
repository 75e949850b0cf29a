/*
 * Runs the budgeting pane: a tree of budgets with their cost centers, and a grid of per-account
 * budget amounts split into month or quarter columns. Selecting a tree node sends a GetBudget
 * query, and Manager_OnGetBudget rebuilds the grid from a Budget and Periods data set through
 * ClearData and then SetData. The tree is rebuilt in Manager_OnGetBudgets and patched in place in
 * Manager_OnSaveBudget. Most cell edits are saved at once with a synchronous query, and the
 * redistributed period values in the reply are copied back into the matching rows. InitMode
 * creates the grid and toolbar and subscribes the Manager events; DoneMode removes them again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PelvaTor.Action;
using TelbeNix;
using PelriDor;
using IxtaVik;
using SortOrder = System.Windows.Forms.SortOrder;

namespace PelvaTor.Action.Budget
{
	// Ja/Nein-Feld der Budget-Info (nicht PelvaTor.TzBoolItem der Import-Einstellungen)
	using TzBoolItem = IxtaVik.TzBoolItem;

	/// <summary>
	/// The budget pane
	/// </summary>
	public class TzBudgetNavPane : TzNavPane
	{
		/// <summary>
		/// Links a generated grid column to the server's column name and to the period date read
		/// for that column from the Periods table, so an edit can be saved with the right date.
		/// </summary>
		internal class DataValue
		{
			public string	column;
			public DateTime	date;
			
			internal DataValue( string column, DateTime date )
			{
				this.column = column;
				this.date	= date ;
			}
		}

		private TzRadioButton rb_Quoter;
		private TzRadioButton rb_Month;
		private Panel panelUp;
		private Panel panelMain;
		private TreeView tv_Budget;
		private TzContextMenuStrip cm_Budget;

		/// <summary>
		/// Index 0 holds the blank icon and index 1 the checked one; AddNode and
		/// Manager_OnSaveBudget use index 1 to mark the default budget.
		/// </summary>
		private ImageList		m_ImageList		= null;
		/// <summary>
		/// Account IDs of the rows last loaded by SetData.
		/// </summary>
		private ArrayList		currentAccounts	= null;
		private TzGrid			dg_Budget		= null;
		/// <summary>
		/// Maps a server column name to its generated grid column name. SetData fills it, and
		/// dg_Budget_BeforeRowEdited uses it to copy the Periods reply of a save back into the
		/// grid.
		/// </summary>
		private Dictionary<string, string>	dictColumns;
		/// <summary>
		/// Generated period column names. SetTotal sums only these, which keeps Year, editedYear
		/// and difference out of the total.
		/// </summary>
		private List<string>				gridColumnNames;
		/// <summary>
		/// Maps a generated grid column name to its server column and period date, the reverse of
		/// dictColumns plus the date.
		/// </summary>
		private Dictionary<string, DataValue>	dictData;
		private TzToolStrip		toolbar = null;
		private TzToolStripButton	tb_NewBudget = null;
		/// <summary>
		/// Budget whose properties are requested. NewBudget sets it to -1 for a new budget, and
		/// cm_Properties sets it from the selected tree node.
		/// </summary>
		private Int32 selectedBudgetID = -1;
		private TzHelpProvider helpProvider = null;

		/// <summary>
		/// Compared with the reply's row count in Manager_OnGetBudgets to choose which node to
		/// select; it is cleared after each load.
		/// </summary>
		private List<int>					list_budgetIDs = new List<int>();
		/// <summary>
		/// Budget infos of the current tree, passed to the import wizard and kept in step by
		/// Manager_OnSaveBudget.
		/// </summary>
		private List<TzBudgetInfo>				list_Budgets = new List<TzBudgetInfo>();

		/// <summary>
		/// Node that was painted with the substitute highlight when the tree lost focus; its colors
		/// are restored on the next AfterSelect.
		/// </summary>
		public TreeNode previousSelectedNode = null;

		/// <summary>
		/// Maps the radio buttons to a period. It is None only when neither is checked, which makes
		/// GetBudget clear the grid instead of querying.
		/// </summary>
		private TzBudgetPeriods Period
		{
			get
			{
				if ( rb_Quoter.Checked )
					return TzBudgetPeriods.Quart;
				else if ( rb_Month.Checked )
					return TzBudgetPeriods.Month;
				else
					return TzBudgetPeriods.None;
			}
		}

		/// <summary>
		/// The ID of selected budget
		/// </summary>
		public Int32 BudgetID
		{
			// Level 0 nodes carry a TzBudgetInfo and level 1 nodes carry a cost center ID, so a
			// cost center selection resolves to its parent budget; with no selection the result is
			// -1.
			get 
			{ 
				if ( tv_Budget.SelectedNode == null )
					return -1;
				TreeNode node = tv_Budget.SelectedNode.Level == 0 ? tv_Budget.SelectedNode : tv_Budget.SelectedNode.Parent;
				return ((node.Tag as TzBudgetInfo)["budgetID"] as TzIntItem).IntValue; 	
			}
		}
		
		/// <summary>
		/// The ID of current costcenter in the budget
		/// </summary>
		public Int32 CostCenterID
		{
			get 
			{ 
				// Only a level 1 node carries a cost center ID in its Tag; a selected budget or no
				// selection gives -1.
				if ( tv_Budget.SelectedNode != null )
				{
					if ( tv_Budget.SelectedNode.Level == 1 )
					{
						return (Int32)tv_Budget.SelectedNode.Tag;
					}
				}

				return -1; 	
			}
		}

				
		/// <summary>
		/// The constructor
		/// </summary>
		/// <param name="ui">The User Interface reference</param>
		public TzBudgetNavPane( PelriDor.UI ui ) : base( ui, ModeActionEnum.BudgetMode, TzLicenseItemType.Budgeting, TzAccessArea.Budget, TzHelpTopic.BudgetPane )
		{
		}
		/// <summary>
		/// Innitialize the NavPane
		/// </summary>
		protected override void InitControl()
		{

			// InitializeComponent creates tv_Budget and the radio buttons, so it must run before
			// the image list, help keyword and handlers are attached to them.
			base.InitControl();
			InitializeComponent();

			m_ImageList = ImageListExtentions.Create();
			m_ImageList.ImageSize = new Size(16, 16);
			m_ImageList.Images.Add( new Bitmap( Assembly.GetExecutingAssembly().GetManifestResourceStream( "PelvaTor.Resources.Icons.Blank.ico" ) ) );
			m_ImageList.Images.Add( new Bitmap( Assembly.GetExecutingAssembly().GetManifestResourceStream( "PelvaTor.Resources.Icons.CheckedBlank.ico" ) ) );
			tv_Budget.ImageList = m_ImageList;

			TzMenuItem newItem = new TzMenuItem( "New Budget",new EventHandler( cm_NewClicked) ) 
			{	Image = System.Drawing.Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.New.bmp")),
				TextID = 82100
			};
			TzMenuItem deleteItem = new TzMenuItem( "Delete", new EventHandler(cm_DeleteClicked  ) )
			{	Image = System.Drawing.Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Delete.ico")),
				TextID = 82101
			};
			TzMenuItem importItem = new TzMenuItem( "Import from Excel", new EventHandler( cm_ImportClicked) ) 
			{	TextID = 82103 };
			TzMenuItem exportItem = new TzMenuItem( "Export to Excel",new EventHandler( cm_ExportClicked) ) 
			{	TextID = 82104 };

			TzMenuItem propertiesItem = new TzMenuItem( "Properties", new EventHandler(cm_Properties  ) )
			{	Image = System.Drawing.Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Help.ico")),
				TextID = 82102
			};

			// The separators count when indexing: New ends up at 0, Import at 2, Export at 4,
			// Delete at 6 and Properties at 8. tv_Budget_MouseDown enables Items[4] by that
			// position.
			cm_Budget = new TzContextMenuStrip();
			cm_Budget.Name = "cm_Budget";
			cm_Budget.Items.Add( newItem );
			cm_Budget.Items.Add( new ToolStripSeparator() );
			cm_Budget.Items.Add( importItem );
			cm_Budget.Items.Add( new ToolStripSeparator() );
			cm_Budget.Items.Add( exportItem );
			cm_Budget.Items.Add( new ToolStripSeparator() );
			cm_Budget.Items.Add( deleteItem );
			cm_Budget.Items.Add( new ToolStripSeparator() );
			cm_Budget.Items.Add( propertiesItem );
			this.ContextMenuStrip = cm_Budget;

			// Registers these two radio buttons in the base class list in place of whatever it
			// held.
			rbuttons.Clear();
			rbuttons.AddRange( 
				new TzRadioButton[] {
										rb_Month,
										rb_Quoter 
									}
				);

			helpProvider = new TzHelpProvider();
			helpProvider.SetHelpKeyword( tv_Budget, TzHelpTopic.BudgetTreeView );

			// tv_Budget gets two AfterSelect handlers: this one restores node colors, and
			// tv_Budget_AfterSelect, wired in InitializeComponent, reloads the grid.
			tv_Budget.Validating  += new System.ComponentModel.CancelEventHandler( Tv_Budget_Validating );
			tv_Budget.AfterSelect += new TreeViewEventHandler(Tv_Budget_AfterSelect);

			// Overrides the false set in InitializeComponent, so the built-in highlight disappears
			// when the tree loses focus. Tv_Budget_Validating paints a dark gray substitute
			// instead.
			tv_Budget.HideSelection = true;
		}

		/// <summary>
		/// Runs when focus leaves the tree. The painted node is remembered so Tv_Budget_AfterSelect
		/// can undo its colors once a selection is made.
		/// </summary>
		private void Tv_Budget_Validating( object sender, CancelEventArgs e )
		{
			if(tv_Budget.SelectedNode != null)
			{
				tv_Budget.SelectedNode.BackColor = Color.DarkGray;
				tv_Budget.SelectedNode.ForeColor = Color.White;

				previousSelectedNode = tv_Budget.SelectedNode;
			}
		}

		/// <summary>
		/// Resets the remembered node to the tree's own colors. previousSelectedNode keeps its
		/// value, so later selections reset the same node again.
		/// </summary>
		private void Tv_Budget_AfterSelect( object sender, TreeViewEventArgs e )
		{
			if(previousSelectedNode != null)
			{
				previousSelectedNode.BackColor = tv_Budget.BackColor;
				previousSelectedNode.ForeColor = tv_Budget.ForeColor;
			}
		}

		/// <summary>
		/// Free the mode
		/// </summary>
		protected override void DoneControl()
		{
			base.DoneControl();

			if ( helpProvider != null )
			{
				helpProvider.Dispose();
				helpProvider = null;
			}
		}
		protected override void Localization()
		{
			base.Localization();
			rb_Quoter.TextID = 80001;
			rb_Month.TextID = 80002;
		}
		/// <summary>
		/// The Manager events are subscribed before GetBudgets sends the first tree query, so the
		/// tree handler is attached when the data arrives.
		/// </summary>
		protected override void InitMode()
		{
			base.InitMode();
			dg_Budget						= new TzGrid();
			dg_Budget.Name					= "dgBudget";
			dg_Budget.Dock					= DockStyle.Fill;
            dg_Budget.DeleteMessageID = 80305; // Are you sure want to delete budget for account?
			// Rows come only from the server, so the grid offers no new row. Deletes pass through
			// dg_Budget_BeforeRowDeleted, which can cancel them.
			dg_Budget.CanAddNewRow		= false;
			dg_Budget.BeforeRowEdited		+= new RowBeforeEditedEventHandler( dg_Budget_BeforeRowEdited );
			dg_Budget.BeforeRowsDeleted		+= new RowsBeforeEventHandler( dg_Budget_BeforeRowDeleted );
			dg_Budget.AfterRowsDeleted		+= new RowsEventHandler( dg_Budget_AfterRowsDeleted );


			Parent.DataControlAdd( dg_Budget );

			toolbar = new TzToolStrip( "Budget" )
			{	TextID = 80200 };

			tb_NewBudget	 = new TzToolStripButton("New Budget") {TextID=80201};
			tb_NewBudget.Click	+= new EventHandler(tb_NewBudget_OnClick);

			toolbar.Items.Add( tb_NewBudget ); 
			Parent.AddBar( toolbar );

			TzClient.Manager.OnGetBudget  					       += new DataSetEventHandler( Manager_OnGetBudget );
			TzClient.Manager.OnGetBudgets 					       += new DataSetEventHandler( Manager_OnGetBudgets );
			TzClient.Manager.OnSaveBudget 					       += new DataSetEventHandler( Manager_OnSaveBudget );
			TzClient.Manager.OnDeleteBudget 				       += new DataSetEventHandler( Manager_OnDeleteBudget );
			TzClient.Manager.OnGetBudgetProperties	 		       += new DataSetEventHandler( Manager_OnGetBudgetProperties );



			GetBudgets();
		}
		
		/// <summary>
		/// Free the mode NavPane
		/// </summary>
		protected override void DoneMode()
		{
            // Undoes InitMode. The grid is removed and disposed with its handlers detached, and
            // the Manager events are unsubscribed, after which replies no longer reach this pane.
            Parent.RemoveBar( toolbar );

    		if ( dg_Budget != null ) 
			{
				Parent.DataControlRemove( dg_Budget, false );
				dg_Budget.BeforeRowEdited -= new RowBeforeEditedEventHandler( dg_Budget_BeforeRowEdited );
				dg_Budget.BeforeRowsDeleted -= new RowsBeforeEventHandler( dg_Budget_BeforeRowDeleted );
				dg_Budget.AfterRowsDeleted	-= new RowsEventHandler( dg_Budget_AfterRowsDeleted );
				dg_Budget.Dispose();	
				dg_Budget = null;
			}
			
			TzClient.Manager.OnGetBudget  			-= new DataSetEventHandler( Manager_OnGetBudget );
			TzClient.Manager.OnGetBudgets 			-= new DataSetEventHandler( Manager_OnGetBudgets );						      
			TzClient.Manager.OnSaveBudget 			-= new DataSetEventHandler( Manager_OnSaveBudget );						  
			TzClient.Manager.OnDeleteBudget 				   -= new DataSetEventHandler( Manager_OnDeleteBudget );				   
			TzClient.Manager.OnGetBudgetProperties    -= new DataSetEventHandler( Manager_OnGetBudgetProperties );
			base.DoneMode();
		}

		/// <summary>
		/// Setup this layout and page after changing the current client
		/// </summary>
		protected override void OnClientChanged()
		{
			base.OnClientChanged();
			// A client change reloads the whole budget tree, and Manager_OnGetBudgets picks the
			// selection again.
			GetBudgets();
		}

		/// <summary>
		/// Setup this layout and page after changing the current fiscal year
		/// </summary>
		protected override void OnFiscalYearChanged()
		{
			base.OnFiscalYearChanged();

            GetBudgets(); 
		}

		/// <summary>
		/// Returns the speedlinks
		/// </summary>
		/// <returns>the speedlinks </returns>
		protected override List<ISpeedLink> GetLinks()
		{
			return new List<ISpeedLink>()
			{
				new UIPaneItemSubMode(this, ModeActionEnum.NewBudget)
			};
		}

		/// <summary>
		/// provides reaction on a radiobuttons
		/// </summary>
		protected override void RBMethod()
		{
			// A period switch first stores the new period as the default, then reloads the
			// selected budget so the grid columns follow the new split.
			base.RBMethod ();

			SetBudgetPeriodDefault();
            GetBudget();
		}

		/// <summary>
		/// Is cancel changing mode
		/// </summary>
		/// <returns>true if changing the mode is cancelled</returns>
		protected override bool OnCancelChangeMode()
		{
			// Returns true, which keeps the current mode, only when some row has a non-zero
			// difference and the user answers No.
			return CheckAccountsForDifference();
		}

		/// <summary>
		/// Changes the Mode
		/// </summary>
		/// <param name="subMode">The SubMode</param>
		/// <returns>True if the mode changes</returns>
		public override bool GoToMode( UIPaneItemSubMode subMode )
		{
			if ( !base.GoToMode( subMode ) )
				return false;

			// Once the base class has switched, the NewBudget submode opens the properties dialog
			// for a new budget.
			if ( (ModeActionEnum)subMode.ActionEnum == ModeActionEnum.NewBudget )
			{
				NewBudget();
			}

			return true;
		}
		public void NewBudget()
		{
			// With -1, Manager_OnGetBudgetProperties opens the dialog with an empty name, an empty
			// comment and the default flag off.
			selectedBudgetID = -1;
			GetBudgetProperties();
		}



		/// <summary>
		/// Gets Budgets
		/// </summary>
		/// <returns></returns>
		private TzCommandError GetBudgets()
		{
			// Query returns only an error code and nothing here reads data; the tree is rebuilt in
			// Manager_OnGetBudgets.
			TzQuery query = new TzQuery( this, TzCommand.GetBudgetTree );
			TzCommandError result = TzClient.Manager.Query( query );
			query.Dispose();
			return result;

		}

		/// <summary>
		/// Saves 
		/// </summary>
		/// <param name="accountFID"></param>
		/// <param name="date"></param>
		/// <param name="amount"></param>
		/// <returns></returns>
		private TzQuery SaveAmount( int accountFID, DateTime date, decimal amount, bool isYear )
		{
			// Builds a single-row SaveBudget request and processes it synchronously. The caller
			// disposes the returned query and reads its Result and Periods table.
			using( TzQuery query = new TzQuery( this, TzCommand.SaveBudget ) )
			{
				DataTable dtInfo = query.DS.Tables.Add( "Budget" );
			
				dtInfo.Columns.Add( "budgetID",   typeof(Int32));
				dtInfo.Columns.Add( "costCenterFID", typeof(Int32));
				dtInfo.Columns.Add( "accountFID", typeof(Int32));
				dtInfo.Columns.Add( "periodDate", typeof(DateTime));
				dtInfo.Columns.Add( "amount",	  typeof(decimal));
				dtInfo.Columns.Add( "periods",	  typeof(Int32));
				dtInfo.Columns.Add( "editedPeriod",	  typeof(Int32));

				DataRow row = dtInfo.NewRow();

				// BudgetID and CostCenterID come from the tree selection, so an edit saves against
				// whichever node is selected; a budget node gives costCenterFID -1.
				row["budgetID"]			= BudgetID;
				row["costCenterFID"]	= CostCenterID;
				row["amount"]			= amount;
				row["periodDate"]		= date;
				row["accountFID"]		= accountFID;
				// periods tells the server the current split, and editedPeriod says what changed:
				// Year when the Year column was edited, otherwise the same split as periods.
				row["periods"]			= (int)Period;

				if(isYear == true)
					row["editedPeriod"]	= TzBudgetPeriods.Year;
				else
					row["editedPeriod"]	= Period;

				dtInfo.Rows.Add( row );
				return TzClient.Manager.ProcessQuery( query );
			}
		}

		/// <summary>
		/// Gets account list
		/// </summary>
		private void GetAccountList()
		{
			TzQuery query = new TzQuery( this, TzCommand.GetAccounts );
			TzClient.Manager.Query( query );
			query.Dispose();
		}

		private void SetBudgetPeriodDefault()
		{
			// Sends the current period as an Int32 defValue in a one-row SetDefault request,
			// processed synchronously; the reply is not checked.
			TzBudgetPeriods period = this.Period;
			
			TzQuery query = new TzQuery( this, TzCommand.SetDefault );
			DataTable dtInfo = query.DS.Tables.Add( "IsDefault" );
			dtInfo.Columns.Add( "defEnum",		typeof(Int32));
			dtInfo.Columns.Add( "defTable",		typeof(Int32));
			dtInfo.Columns.Add( "defValue",		typeof(Int32));
			DataRow row = dtInfo.NewRow();
			row["defEnum"]	= 17;
			row["defTable"]	= 47;
			row["defValue"]	= (int)period;
			
			dtInfo.Rows.Add( row );
			TzClient.Manager.ProcessQuery( query );
			query.Dispose();
		}
		
		private void GetBudget()
		{
			tv_Budget.Focus();

			TzBudgetPeriods period = this.Period;
			TreeNode node = tv_Budget.SelectedNode;

			// With no selected node or no checked period there is nothing to show, so the grid
			// falls back to its fixed columns.
			if ( node != null && period != TzBudgetPeriods.None )
			{
				// For a cost center node the budget ID comes from the parent node and costCenterID
				// from the node's Tag; a budget node sends -1 for the cost center.
				Int32 budgetID = (node.Level == 0 ? (node.Tag as TzBudgetInfo)["budgetID"] : (node.Parent.Tag as TzBudgetInfo)["budgetID"]).IntValue;
				Int32 costCenterID = node.Level == 0 ? -1 : (Int32)node.Tag;
			
				TzQuery query = new TzQuery( this, TzCommand.GetBudget );
				DataTable dtInfo = query.DS.Tables.Add( "Budget" );
				dtInfo.Columns.Add( "budgetID",   typeof(Int32));
				dtInfo.Columns.Add( "costCenterID", typeof(Int32));

				DataRow row = dtInfo.NewRow();
				
				row["budgetID"]		= budgetID; 
				row["costCenterID"]	= costCenterID; 
				dtInfo.Rows.Add( row );
			
				TzClient.Manager.Query( query );
				query.Dispose();
			}
			else
				ClearData();
		}

		/// <summary>
		/// Synchronous counterpart used by ExportToExcel. It returns a copy of the reply data set,
		/// or null when the command fails.
		/// </summary>
		private DataSet GetBudget( int budgetID, int costCenterID )
		{
			DataSet	ds	= null;

			using( TzQuery query = new TzQuery( this, TzCommand.GetBudget ) )
			{
				DataTable dtInfo = query.DS.Tables.Add( "Budget" );
				dtInfo.Columns.Add( "budgetID",   typeof(Int32));
				dtInfo.Columns.Add( "costCenterID", typeof(Int32));

				DataRow row = dtInfo.NewRow();
				
				row["budgetID"]		= budgetID; 
				row["costCenterID"]	= costCenterID; 
				dtInfo.Rows.Add( row );
			
				using( TzQuery query1 = TzClient.Manager.ProcessQuery( query, false ) )
				{
					if ( query1.Result == TzCommandError.None )
						ds	= query1.DS.Copy();
				}
			}

			return( ds );
		}


		/// <summary>
		/// Clears data
		/// </summary>
		private void ClearData()
		{
			// Resets the grid to six fixed columns. SetData appends the period columns after them,
			// which is why Manager_OnGetBudget calls ClearData first. SelectAllColumn is cleared
			// before the columns go and is set again to the autoCalculation check box column.
			dg_Budget.Focus();
			dg_Budget.BeginUpdate();
			dg_Budget.SelectAllColumn = null;
			dg_Budget.ClearRows();
			dg_Budget.Columns.Clear();

			TzColumn column;
			
			// Code and Name are read-only and shaded. Year is the editable yearly total, while
			// editedYear (the sum of the periods) and difference are computed.
			column	= new TzColumn("Code", "Account");
			column.Width = 60;
			column.CaptionID = 80300;
			column.AllowEdit = false;
			dg_Budget.Columns.Add(column, -1);
			column.BackColor = Color.FromArgb(236, 233, 216);

			column = new TzColumn( "Name", "Name" );
			column.Width = 140;
			column.CaptionID = 80301;
			column.AllowEdit = false;
			dg_Budget.Columns.Add( column, -1 );
			column.BackColor = Color.FromArgb(236, 233, 216);

			column = new TzColumn( "Year", "Year" );
			column.Width = 90;
			column.CaptionID = 80302;
			column.AllowEdit = true;
			column.TextAlign = HorizontalAlignment.Right;
			TzGridNumberEdit numberEdit = new TzGridNumberEdit();
			numberEdit.TextAlign = HorizontalAlignment.Right;
			numberEdit.InputType = TzInputType.Decimal;
			column.EditControl = numberEdit;
			dg_Budget.Columns.Add( column, -1 );

			column = new TzColumn( "editedYear", "Calc. Amount" );
			column.Width = 90;
			column.CaptionID = 80303;
			column.AllowEdit = false;
			numberEdit  = new TzGridNumberEdit();
			numberEdit.InputType = TzInputType.Decimal;
			column.EditControl = numberEdit;
			column.TextAlign = HorizontalAlignment.Right;
			column.BackColor = Color.FromArgb(236, 233, 216);
			dg_Budget.Columns.Add(column, -1);

			column = new TzColumn( "difference", "Diff." );
			column.Width = 50;
			column.CaptionID = 80306;
			column.AllowEdit = false;
			numberEdit  = new TzGridNumberEdit();
			numberEdit.InputType = TzInputType.Decimal;
			column.EditControl = numberEdit;
			column.TextAlign = HorizontalAlignment.Right;
			column.BackColor = Color.FromArgb(236, 233, 216);
			dg_Budget.Columns.Add( column, -1 );

			// Toggling this check box reaches dg_Budget_BeforeRowEdited like any other cell edit.
			column = new TzColumn( "autoCalculation", "auto" );
			column.Width = 60;
			column.CaptionID = 80307;
			column.AllowEdit = true;
			column.EditControl = new TzGridCheckBox();
			dg_Budget.Columns.Add( column, -1 );

			dg_Budget.SelectAllColumn = column;

			dg_Budget.EndUpdate();
		}
		/// <summary>
		/// Saves budget
		/// </summary>
		/// <param name="budgetID"></param>
		/// <param name="name"></param>
		/// <param name="comment"></param>
		/// <param name="isDefault"></param>
		/// <param name="templateFID"></param>
		private void SaveBudget(int budgetID, string name, string comment, bool isDefault, int templateFID)
		{
			// Sends name, comment and template in an AddBudget request. An empty IsDefault table
			// is added only when isDefault is true, so the flag travels as the presence of that
			// table.
			TzQuery query = new TzQuery( this, TzCommand.AddBudget );
			DataTable dtInfo = query.DS.Tables.Add( "Budget" );
			dtInfo.Columns.Add( "budgetID",   typeof(Int32) );
			dtInfo.Columns.Add( "name",		  typeof(String)	);
			dtInfo.Columns.Add( "comment",	  typeof(String)	);
			dtInfo.Columns.Add( "templateFID", typeof(Int32) );

			DataRow row			    = dtInfo.NewRow();
			row["budgetID"]			= budgetID;
			row["name"]				= name;
			row["comment"]			= comment;
			row["templateFID"]		= templateFID;

			dtInfo.Rows.Add( row );

			if(isDefault == true)
			{
				DataTable dtDefault = query.DS.Tables.Add( "IsDefault" );
				dtDefault.Columns.Add( "defBudgetFID", typeof( Int32 ) );
			}
			TzClient.Manager.Query( query );
			query.Dispose();
		}
		/// <summary>
		/// Deletes costCenter
		/// </summary>
		/// <param name="budgetFID"></param>
		/// <param name="costCenterFID"></param>
		private void DeleteCostCenter( Int32 budgetFID, Int32 costCenterFID )
        {
            // On success the selected tree node is removed, so the cost center node must still be
            // selected when this runs, as it is when cm_DeleteClicked calls it.
            using ( TzQuery query = new TzQuery( this, TzCommand.DeleteBudgetCC ) )
            {
                DataTable dtInfo = query.DS.Tables.Add( "Budget" );
                dtInfo.Columns.Add( "budgetID", typeof( Int32 ) );
                dtInfo.Columns.Add( "costCenterFID", typeof( Int32 ) );

                DataRow   row      = dtInfo.NewRow();
                row[ "budgetID" ]      = budgetFID;
                row[ "costCenterFID" ] = costCenterFID;
                dtInfo.Rows.Add( row );
                using ( TzQuery queryresult = TzClient.Manager.ProcessQuery( query ) )
                {
                    if ( queryresult.Result == TzCommandError.None )
                    {
                        tv_Budget.SelectedNode.Remove();
                    }
                }
            }
        }

		/// <summary>
		/// Deletes budget
		/// </summary>
		/// <param name="budgetID"></param>
		private void DeleteBudget( Int32 budgetID )
		{
			// On success the whole tree is reloaded rather than one node removed; both query
			// objects are disposed afterwards.
			TzQuery query = new TzQuery( this, TzCommand.DeleteBudget );
			DataTable dtInfo = query.DS.Tables.Add( "Budget" );
			dtInfo.Columns.Add( "budgetID",   typeof(Int32));

			DataRow row = dtInfo.NewRow();
			
			row["budgetID"]		= budgetID; 
			dtInfo.Rows.Add( row );
			TzQuery repQuery = TzClient.Manager.ProcessQuery( query );

			if ( repQuery.Result == TzCommandError.None )
			{
				this.GetBudgets();
			}

			query.Dispose();
			repQuery.Dispose();
		}
		/// <summary>
		/// Gets Budget properties
		/// </summary>
		private void GetBudgetProperties()
		{
			// Sends selectedBudgetID; the dialog itself is opened in
			// Manager_OnGetBudgetProperties.
			TzQuery query = new TzQuery( this, TzCommand.GetBudgetProperties );
			DataTable dtInfo = query.DS.Tables.Add( "Budget" );
			dtInfo.Columns.Add( "budgetID",   typeof(Int32));
			dtInfo.Rows.Add( new object[] { this.selectedBudgetID } );

			TzClient.Manager.Query( query );
			query.Dispose();
		}


		/// <summary>
		/// Finds the budget node in the tree
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		private TreeNode FindNode( TzBudgetInfo info )
		{
			// Compares budget IDs of top-level nodes only, since cost center nodes hold no
			// TzBudgetInfo; returns null when none matches.
			foreach ( TreeNode node in tv_Budget.Nodes )
			{
				if ( ( (node.Tag as TzBudgetInfo)["budgetID"] as TzIntItem ).IntValue == (info["budgetID"] as TzIntItem ).IntValue )
					return node;
			}

			return null;
		}
		/// <summary>
		/// Adds budget node to tree
		/// </summary>
		/// <param name="info"></param>
		/// <returns>TreeViewNode</returns>
		private TreeNode AddNode( TzBudgetInfo info )
		{		
			// The checked icon (index 1) marks the default budget. The info goes into the Tag,
			// where BudgetID, FindNode and the menu handlers read it.
			bool isDefault = (info["isDefault"] as TzBoolItem).BooleanValue;
			
			TreeNode newNode = new TreeNode((info["name"] as TzStringItem).StringTrimValue);
			if ( isDefault == true )
			{
				newNode.SelectedImageIndex	= 1;
				newNode.ImageIndex			= 1;
			}
			else
			{
				newNode.SelectedImageIndex	= 0;
				newNode.ImageIndex			= 0;
			}
			newNode.Tag					= info;
			newNode.Text				= ( info["name"] as TzStringItem ).StringTrimValue;
			
			tv_Budget.Nodes.Add( newNode );
			return newNode;
		}

		/// <summary>
		/// Checks for difference
		/// </summary>
		/// <returns></returns>
		private bool CheckAccountsForDifference()
		{
			// Collects the codes of rows whose Year differs from the sum of their periods; for
			// example, codes 4000 and 4100 appear as "4000, 4100" in the warning.
			List<string> list = new List<string>();
			bool result = false;

			foreach ( TzRow row in dg_Budget.Rows )
			{
				decimal diff = row[ "difference" ].DecimalValue;
				if ( diff != decimal.Zero )
				{
					string code = row[ "Code" ].StringTrimValue;
					list.Add( code );
				}
			}

			result = list.Count > 0;
			if ( result )
			{
				string accounts = "";
				foreach( string code in list )
				{
					// The separator is left off after the element found at the last index.
					accounts += list.IndexOf( code ) == ( list.Count - 1 ) ? code : code + ", ";
				}
				
				result = MessageBox.Show( this, TzLocalization.CreateText( 80308, "There is a difference on account(s) {0}. Do you really want to exit budgeting?", accounts ), TzLocalization.CreateText( 520040, "Warning" ), MessageBoxButtons.YesNo, MessageBoxIcon.Warning ) == DialogResult.No;
			}

			return result;
		}

		/// <summary>
		/// Updates status bar
		/// </summary>
		private void UpdateStatusBar()
		{
			// Shows the grid row count in the status bar when the client has a UI.
			if ( client.UI != null )
				client.UI.SetRowsCount( dg_Budget.Rows.Count );

		}

		/// <summary>
		/// Returns the sum of the period columns of the row
		/// </summary>
		/// <returns>The total of the periods</returns>
		private decimal SetTotal(TzRow row)
		{
			// Sums only the generated period columns in gridColumnNames; for example, four
			// quarters of 250 give 1000 whatever Year holds.
			decimal sum = 0;

			foreach (TzColumn column in dg_Budget.Columns)
			{
				if (gridColumnNames.Contains(column.Name))
				{
					sum += row[column].DecimalValue;
				}
			}
			return(sum);
		}

		/// <summary>
		/// Sets data
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="dtDate"></param>
		private void SetData( DataTable dt, DataTable dtDate  )
		{
			// Appends one grid column per period column of dt and one grid row per account, then
			// sorts by code and loads the saved grid settings.
			dg_Budget.Focus();
			ArrayList accounts			= new ArrayList();
			dg_Budget.BeginUpdate();
			TzGridNumberEdit numberEdit = new TzGridNumberEdit();
			numberEdit.TextAlign		= HorizontalAlignment.Right;
			numberEdit.InputType		= TzInputType.Decimal;
			DataRow rowDate				= dtDate.Rows[0];

			dictColumns					= new Dictionary<string, string>();
			gridColumnNames				= new List<string>();
			dictData					= new Dictionary<string, DataValue>();

			// A dt with more than 12 columns is treated as monthly. With the four columns skipped
			// below, twelve months make 16 and four quarters make 8. Columns are numbered in
			// order, such as colQuarter1 to colQuarter4.
			string prefix				= dt.Columns.Count > 12 ? "colMonth" : "colQuarter";

			Int32 i	= 1;
			// The column named by the current posting filter's short name is skipped like the
			// name, code and cost center flag columns. In a save reply, dg_Budget_BeforeRowEdited
			// reads the account ID from it.
			string envFilter			= TzAttributProvider.GetShortName(TzPostingFilter.Current);

			foreach( DataColumn dtColumn in dt.Columns )
			{
				if ( dtColumn.ColumnName != envFilter && dtColumn.ColumnName != "accountName" &&
					dtColumn.ColumnName != "accountCode"  && 
					dtColumn.ColumnName != "isCostCenterBudget" )
				{
					string columnName1			= dtColumn.ColumnName;
					string columnName			= prefix + i++.ToString();
					dictColumns.Add( columnName1, columnName);
					gridColumnNames.Add( columnName );

					// A server column name may contain the [%Quarter] placeholder, which is
					// replaced by the localized word for the caption.
					string columnCaption		= columnName1.Replace( "[%Quarter]", TzLocalization.CreateText( 80304, "Quarter" ) );
			
					TzColumn column			= new TzColumn(columnName, columnCaption );

					column.Width			= 90;
					// One number editor instance is shared by all period columns.
					column.EditControl		= numberEdit;
					column.TextAlign		= HorizontalAlignment.Right;

					// The date comes from the first row of the Periods table under the same column
					// name, so that table needs a DateTime column for every period column.
					dictData.Add( columnName, new DataValue( columnName1, (DateTime)rowDate[columnName1] ) );
					dg_Budget.Columns.Add( column, -1 );
				}
			}
			
			List<TzRow> rows = new List<TzRow>( dt.Rows.Count );
			foreach ( DataRow dtRow in dt.Rows )
			{
				TzRow newRow						= dg_Budget.NewRow();
				TzBudgetPeriodDataRow periodRow		= new TzBudgetPeriodDataRow();
				periodRow.Import( dtRow, false );

				Int32 accountID = periodRow[ TzBudgetPeriodFilter.AccountFID ].IntValue; 
				accounts.Add( accountID );

				decimal totalSum				= 0;

				foreach ( string column in dictData.Keys )
				{
					DataValue val				= ( DataValue )dictData[column];
					
					// Amounts are rounded to three decimals. Year and editedYear both start as the
					// row total, so a freshly loaded row shows a difference of zero.
					decimal sum					= Math.Round(Convert.ToDecimal( dtRow[val.column] ), 3 );
					newRow[column].Value		= sum;
					totalSum		  			+= sum;
				}

				newRow["Year"].Value			= totalSum;
				newRow["editedYear"].Value			= totalSum;
				newRow["Name"].Value			= periodRow[ TzBudgetPeriodFrnFilter.AccountName ].StringTrimValue;
				newRow["Code"].Value			= periodRow[ TzBudgetPeriodFrnFilter.AccountCode ].StringTrimValue;
				newRow["autoCalculation"].Value	= client.ClientCfg.AutoDistributeBudgetAmounts;
				newRow.Tag						= periodRow;

				// Rows flagged isCostCenterBudget are read-only and shaded light gray.
				bool isDisabled					= Convert.ToBoolean( dtRow[ "isCostCenterBudget" ] );

				newRow.Editable					= !isDisabled;
				if ( isDisabled )
					newRow.BackColor			= Color.LightGray;

				rows.Add( newRow );
				UpdateDifference( newRow );
			}

			// Rows are added in one call after each one's difference is set, and only then sorted
			// by code.
			dg_Budget.Rows.AddRange( rows );
			dg_Budget.Sort( "Code", SortOrder.Ascending );

			// After the saved grid settings are loaded, the auto column is kept at least 60 wide.
			TzConfigManager.Instance.LoadItem( dg_Budget );
			
			if ( dg_Budget.Rows.Count > 0 )
				dg_Budget.SelectedRow = dg_Budget.Rows[0];

			if ( dg_Budget.Columns[ "autoCalculation" ].Width < 60 )
				dg_Budget.Columns[ "autoCalculation" ].Width = 60;

			dg_Budget.EndUpdate();
			currentAccounts = accounts;
		}


		/// <summary>
		/// Update diff ...
		/// </summary>
		/// <param name="row"></param>
		private void UpdateDifference( TzRow row )
		{
			// difference is Year minus editedYear. For example, Year 1200 against periods summing
			// to 1000 gives 200, while Year 900 gives -100, shown in red.
			decimal cost				= Convert.ToDecimal( row[ "Year" ].Value);
			decimal totalCost			= Convert.ToDecimal( row[ "editedYear" ].Value );
			decimal diff				= cost - totalCost;

			row[ "difference" ].Value	= diff;
			row[ "difference" ].ForeColor = diff < decimal.Zero ? Color.Red : Color.Empty;
		}


		/// <summary>
		/// Handles the import from Excel
		/// </summary>
		private void ImportFromExcel()
		{
			// The wizard gets the loaded budgets, and the tree is reloaded only when it closes
			// with OK.
			using ( TzFormBudgetImportWizard  form = new TzFormBudgetImportWizard( list_Budgets ) )
			{
				if ( form.ShowDialog() == DialogResult.OK )
				{
					GetBudgets();
				}
			}
		}

		/// <summary>
		/// Exports to Excel
		/// </summary>
		private void ExportToExcel()
		{
			// Exports one sheet per cost center. A budget node gives its own figures under ID -1
			// plus each child cost center; a cost center node gives only itself. Each is fetched
			// synchronously, and one failed fetch ends the export before anything is written.
			Int32 budgetID = BudgetID;
            if ( budgetID == -1 )
            	return;

			string templateName = String.Empty;

			Int32 costCenterID = tv_Budget.SelectedNode.Level == 1 ? 
				( Int32 )tv_Budget.SelectedNode.Tag : -1;

			Dictionary<Int32, string> costCenters = new Dictionary<Int32, string>();
			costCenters.Add( costCenterID, tv_Budget.SelectedNode.Text );
			
			if ( costCenterID == -1 )
			{
				foreach( TreeNode node in tv_Budget.SelectedNode.Nodes )
				{
					costCenters.Add( ( Int32 )node.Tag, node.Text );
				}
			}
			
			// Keyed by node text; each entry holds the sheet's rows as lists of cell values.
			Dictionary<string, List<List<object>>> dictResult =
				new Dictionary<string, List<List<object>>>();
			
			// Defines the structure
			List<string> columns	= new List<string>();
			
			string  accountColumnCaption	= TzLocalization.CreateText( 80300, "Account" );
			string  nameColumnCaption		= TzLocalization.CreateText( 80301, "Name" );
			string  yearColumnCaption		= TzLocalization.CreateText( 80302, "Year" );
			string  calcAmtColumnCaption	= TzLocalization.CreateText( 80303, "Calc. Amount" );
			string  diffColumnCaption		= TzLocalization.CreateText( 80306, "Diff." );
			string  autoColumnCaption		= TzLocalization.CreateText( 80307, "auto" );

			columns.Add( accountColumnCaption );
			columns.Add( nameColumnCaption );
			columns.Add( yearColumnCaption );
			columns.Add( calcAmtColumnCaption );
			columns.Add( diffColumnCaption );
			columns.Add( autoColumnCaption );
			
			foreach ( Int32 id in costCenters.Keys )
			{
				DataSet result = GetBudget( budgetID, id );
				if ( result == null )
					return;

				dictResult.Add( costCenters[id], new List<List<object>>() );

				DataTable dt = result.Tables[ "Budget" ];
				DataTable dtDate = result.Tables[ "Periods" ];

				Dictionary<string, DataValue>	budgets;

				Int32 i		= 1;
				budgets		= new Dictionary<string, DataValue>(); 
				string prefix	= dt.Columns.Count > 12 ? "colMonth" : "colQuarter";


				string envFilter			= TzAttributProvider.GetShortName(TzPostingFilter.Current);
				DataRow rowDate				= dtDate.Rows[0];

				foreach( DataColumn dtColumn in dt.Columns )
				{
					if ( dtColumn.ColumnName != envFilter && dtColumn.ColumnName != "accountName" &&
						dtColumn.ColumnName != "accountCode"  && 
						dtColumn.ColumnName != "isCostCenterBudget" )
					{
						string columnName	= dtColumn.ColumnName;							
						string columnName1	= prefix + i++.ToString();
						string columnCaption		= columnName.Replace( "[%Quarter]", TzLocalization.CreateText( 80304, "Quarter" ) );
						budgets.Add( columnName1, new DataValue( columnName, (DateTime)rowDate[columnName] ) );
					}
				}

				foreach( string columnName in budgets.Keys )
				{
					if ( !columns.Contains( columnName ) )
						columns.Add( columnName );
				}

				List<List<object>> rows	= dictResult[ costCenters[id] ];

				decimal		rowSum;
				DataValue	val;

				foreach( DataRow dtRow in dt.Rows )
				{
					rows.Add( new List<object>() );
					List<object> row
						= rows[ rows.Count - 1 ];
					// Each row starts as empty strings, one per header column, so period columns
					// absent for this sheet stay blank.
					for( int j = 0; j < columns.Count; j++ )
						row.Add( String.Empty );
					
					TzBudgetPeriodDataRow periodRow		= new TzBudgetPeriodDataRow();
					periodRow.Import( dtRow, false );

					rowSum = 0;
					foreach( string column in budgets.Keys )
					{
						val = ( DataValue )budgets[ column ];

						decimal amount	= 
							Math.Round( Convert.ToDecimal( dtRow[ val.column ] ), 3 );
						
						row[columns.IndexOf( column ) ] = amount;
						
						rowSum	+= amount;
					}

					// Unlike the grid, the export writes Year and Calc. Amount as the same rounded
					// sum, a difference of 0 and auto as true.
					row[ columns.IndexOf( yearColumnCaption ) ]		= rowSum;
					row[ columns.IndexOf( calcAmtColumnCaption ) ]	= rowSum;
					row[ columns.IndexOf( diffColumnCaption ) ]		= 0;
					row[ columns.IndexOf( nameColumnCaption ) ]					= periodRow[ TzBudgetPeriodFrnFilter.AccountName ].
						StringTrimValue; 
					row[ columns.IndexOf(accountColumnCaption) ]				= periodRow[ TzBudgetPeriodFrnFilter.AccountCode ].
						StringTrimValue;
					row[ columns.IndexOf(autoColumnCaption) ]		= true;
				}
			}
			
			TzTableDescriptor.TzExcelManager.Export( dictResult, columns, templateName );
		}

		/// <summary>
		/// Every selection reloads the grid for the selected budget or cost center.
		/// Manager_OnGetBudgets detaches this handler while it clears the tree.
		/// </summary>
		private void tv_Budget_AfterSelect( object sender, TreeViewEventArgs e )
		{
			GetBudget();
			tv_Budget.Focus();
		}

		private void tv_Budget_MouseDown( object sender, System.Windows.Forms.MouseEventArgs e )
		{
			// Selects the node under the cursor first, so a right click or double click acts on
			// the clicked node rather than the previous selection.
			TreeNode selNode = tv_Budget.GetNodeAt( e.X, e.Y );
			if ( selNode != null && selNode != tv_Budget.SelectedNode )
				tv_Budget.SelectedNode = selNode;
			
			// Checking  a mouse button
			if ( e.Button == MouseButtons.Right )
			{
				// Items[4] is Export, enabled only when a node is selected.
				if ( tv_Budget.SelectedNode != null )
					cm_Budget.Items[ 4 ].Enabled = true;
				else
					cm_Budget.Items[ 4 ].Enabled = false;
			}
			else if ( e.Button == MouseButtons.Left && e.Clicks == 2 )
				if ( tv_Budget.SelectedNode!= null && selNode == tv_Budget.SelectedNode )
					this.cm_Properties( sender, e );
		}

		public void cm_NewClicked( System.Object sender, System.EventArgs e )
		{
			NewBudget();
		}

		private void cm_ImportClicked( System.Object sender, System.EventArgs e )
		{
			ImportFromExcel();
    	}

		private void cm_ExportClicked( System.Object sender, System.EventArgs e )
		{
			ExportToExcel();
		}

		private void cm_DeleteClicked( System.Object sender, System.EventArgs e )
		{
			// On a budget node the whole budget is deleted after confirmation; on a cost center
			// node only that cost center is removed from its parent budget.
			if ( tv_Budget.SelectedNode == null )
                return;
            
			if ( tv_Budget.SelectedNode.Level == 0 )
            {
				TzBudgetInfo info = tv_Budget.SelectedNode.Tag as TzBudgetInfo;
                if ( MessageBox.Show ( TzLocalization.CreateText ( 80004, "Delete Selected Budget ?" ), TzLocalization.CreateText ( 80005, "Budgets" ),
                   MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) == DialogResult.OK )
					DeleteBudget( ( info["budgetID"] as TzIntItem ).IntValue );
            }

            else
            {
                Int32 cost					= (Int32)tv_Budget.SelectedNode.Tag;
                Int32 budget				= this.BudgetID;

                if ( MessageBox.Show ( TzLocalization.CreateText ( 80006, "Delete selected costCenter from budget?"  ), TzLocalization.CreateText ( 80005, "Budgets" ),
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question ) == DialogResult.OK )

                    DeleteCostCenter( budget, cost );
            }
		}

		private void cm_Properties( System.Object sender, System.EventArgs e )
		{
			// Properties
			if ( tv_Budget.SelectedNode == null )
				return;
			// Resolves to the budget node even when a cost center is selected.
			TzBudgetInfo info	= ( tv_Budget.SelectedNode.Level  == 0 ? tv_Budget.SelectedNode : tv_Budget.SelectedNode.Parent ).Tag as TzBudgetInfo;
			this.selectedBudgetID	=  (info["budgetID"] as TzIntItem ).IntValue;

			GetBudgetProperties();
		}

		private void tb_NewBudget_OnClick( object sender, EventArgs e )
		{
			NewBudget();
		}

		void dg_Budget_AfterRowsDeleted(TzRow[] rows)
		{
			UpdateStatusBar();
		}

		/// <summary>
		/// The row already holds the new value here, since it is read back as the amount to save.
		/// Setting args.Cancel rejects the edit when the save fails.
		/// </summary>
		private void dg_Budget_BeforeRowEdited( GridEventArgs args, TzRow row, string columnName )
		{
			bool isAuto			= Convert.ToBoolean(row[ "autoCalculation" ].Value);
			Int32 accountFID	= ( row.Tag as TzBudgetPeriodDataRow )[ TzBudgetPeriodFilter.AccountFID ].IntValue;
			bool isEditedYear	= columnName == "Year";

			// Turning auto on replays the edit as a Year edit, so the yearly total is saved and
			// redistributed. Turning it off only recomputes editedYear and the difference locally.
			if ( columnName == "autoCalculation")
			{
				if ( isAuto == true )
				{
					this.dg_Budget_BeforeRowEdited( args, row, "Year" );
					return;
				}
				else
				{
					row["editedYear"].Value = SetTotal(row);
					UpdateDifference( row );
					return;
				}
			}
			
			DateTime date = DateTime.MinValue;
			// The amount is rounded to two decimals and written back when rounding changed it; for
			// example, 10.456 becomes 10.46.
			decimal amount = Math.Round ( row[ columnName ].DecimalValue, 2 );
			if ( amount != row[ columnName ].DecimalValue )
				row[ columnName ].Value = amount;

			// Without auto, a Year edit is not saved. Only editedYear and the difference are
			// recomputed; for example, Year 1200 over periods of 1000 shows 200.
			if ( isAuto == false && columnName == "Year" )
			{
				row["editedYear"].Value = SetTotal( row );
				UpdateDifference( row );
				return;
			}
			
			// Period columns get their date from dictData; the Year column keeps
			// DateTime.MinValue.
			if ( dictData.ContainsKey( columnName ) )
				date = dictData[ columnName ].date;

            using ( TzQuery query = SaveAmount( accountFID, date, amount, isEditedYear ) )
            {
				if ( query.Result != TzCommandError.None )
				{
					args.Cancel = true;
					return;
				}

				// The reply's Periods table holds rows for the affected accounts. Each is matched
				// to its grid row by the account ID in the posting filter column, and every grid
				// row is indexed by account first.
				DataTable result			= query.DS.Tables[ "Periods" ];

				dg_Budget.BeginUpdate();

				Hashtable dictRows			= new Hashtable();
				foreach ( TzRow budgetRow in dg_Budget.Rows )
				{
					accountFID					= ( budgetRow.Tag as TzBudgetPeriodDataRow )[ TzBudgetPeriodFilter.AccountFID ].IntValue;
					dictRows.Add( accountFID, budgetRow );
				}

				string envFilter = TzAttributProvider.GetShortName(TzPostingFilter.Current);
				foreach ( DataRow dtRow in result.Rows )
				{
					accountFID							= Convert.ToInt32( dtRow[envFilter] );
					TzRow budgetRow						= ( TzRow )dictRows[ accountFID ];
				
					foreach ( DataColumn dtColumn in result.Columns )
					{
						string columnName1 = dtColumn.ColumnName;
						// Only server columns that SetData mapped are copied; other columns of the
						// reply are ignored.
						if ( dictColumns.ContainsKey( columnName1 ) )
						{
							string gridColumnName			= dictColumns[ columnName1 ];
							budgetRow[ gridColumnName ].Value	= Convert.ToDecimal( dtRow[dtColumn] );
						}
					}
					budgetRow["editedYear"].Value	= SetTotal( budgetRow );
					UpdateDifference(budgetRow);
				}

				dg_Budget.EndUpdate();
			}
		}

		/// <summary>
		/// Sends one DeleteBudgetAccount row per deleted grid row, each with the current budget and
		/// cost center. A failed command cancels the deletion in the grid.
		/// </summary>
		private void dg_Budget_BeforeRowDeleted( GridRowsEventArgs args, TzRow[] rows )
		{
			using ( TzQuery query = new TzQuery( this, TzCommand.DeleteBudgetAccount ) )
			{
				DataTable dtInfo = query.DS.Tables.Add( "Budget" );
				dtInfo.Columns.Add( "budgetID",				typeof( Int32 ) );
				dtInfo.Columns.Add( "costCenterFID",		typeof( Int32 ) );
				dtInfo.Columns.Add( "accountFID",			typeof( Int32 ) );

                foreach ( TzRow row in rows )
                {
                	Int32 accountFID			= ( row.Tag as TzBudgetPeriodDataRow )[ TzBudgetPeriodFilter.AccountFID ].IntValue;

					DataRow dtRow				= dtInfo.NewRow();
					dtRow[ "budgetID" ]			= this.BudgetID;
					dtRow[ "costCenterFID" ]	= this.CostCenterID;
					dtRow[ "accountFID" ]		= accountFID;
					dtInfo.Rows.Add( dtRow );
				}

				using ( TzQuery queryResult = TzClient.Manager.ProcessQuery( query ) )
				{
					if ( queryResult.Result != TzCommandError.None )
						args.Cancel = true;
				}
			}
		}

		private void Manager_OnGetBudget( DataSet ds )
		{
			DataTable dtInfo					= ds.Tables["Budget"];
			DataTable dtDate					= ds.Tables["Periods"];
			
			ClearData();
			SetData( dtInfo, dtDate );

			UpdateStatusBar();
		}

		private void Manager_OnGetBudgets( DataSet ds )
		{
			DataTable dtInfo					= ds.Tables["Budget"];
			DataTable dtCenters					= ds.Tables["BudgetCostCenters"];
			// Both defaults come from the first IsDefault row: the default period and the default
			// budget ID.
			int isDefault						= (int)ds.Tables["IsDefault"].Rows[0]["defBudgetPeriodFID"];
			int isDefaultBudget					= (int)ds.Tables["IsDefault"].Rows[0]["defBudgetFID"];
			

            TzBudgetPeriods period = (TzBudgetPeriods)isDefault;

            // The radio change is made while client.UserLocker is locked, and the finally block
            // unlocks it even if setting Checked throws. Any period other than Month checks
            // quarters.
            client.UserLocker.Lock();
            try
            {
                if ( period == TzBudgetPeriods.Month )
                    rb_Month.Checked = true;
                else
                    rb_Quoter.Checked = true;
            }
            finally
            {
                client.UserLocker.Unlock();
            }

			tv_Budget.BeginUpdate();
			// tv_Budget_AfterSelect is detached while the nodes are cleared, so clearing does not
			// run a grid reload.
			tv_Budget.AfterSelect -= new TreeViewEventHandler( tv_Budget_AfterSelect );
			tv_Budget.Nodes.Clear();
			tv_Budget.AfterSelect += new TreeViewEventHandler( tv_Budget_AfterSelect );
			Dictionary<Int32, TreeNode> dictBudgetNode = new Dictionary<Int32, TreeNode>();
			list_Budgets.Clear();

			TreeNode nodeSelected		= null;
			// endEdit is true when the reply has exactly one row more than list_budgetIDs holds.
			// The budget whose ID is not in that list is then selected; otherwise the default
			// budget is selected.
			bool endEdit				= ( dtInfo.Rows.Count == list_budgetIDs.Count + 1 );

			foreach ( DataRow row in dtInfo.Rows )
			{
				TzBudgetInfo info = new TzBudgetInfo();
				info.Import( dtInfo, row );

				int budgetID = ( info["budgetID"] as TzIntItem ).IntValue;
				
				// The default flag is taken from the IsDefault table, not from the budget row
				// itself.
				if ( budgetID == isDefaultBudget )
					( info["isDefault"] as TzBoolItem ).Value = true;

				TreeNode node = AddNode( info );
				
				if( !endEdit && ( info["isDefault"] as TzBoolItem ).BooleanValue ||  endEdit && !list_budgetIDs.Contains(budgetID) )
					nodeSelected = node;
				
				// Cost centers are attached below through this map, keyed by info.ID.
				dictBudgetNode.Add( ( info.ID as TzIntItem ).IntValue, node );
				list_Budgets.Add( info );
			}

			if ( nodeSelected != null )
				tv_Budget.SelectedNode = nodeSelected;
			list_budgetIDs.Clear();
			
			foreach ( DataRow dr in dtCenters.Rows )
			{
				int costCenterID			= System.Convert.ToInt32( dr[ "costCenterFID"	] );
				int budgetID				= System.Convert.ToInt32( dr[ "budgetFID"		] );
				string costCenterName		= System.Convert.ToString( dr[ "costCenterName" ] ).Trim();
				// Every cost center row must point to a budget in the same reply; otherwise the
				// whole load stops with an exception.
				if ( !dictBudgetNode.ContainsKey( budgetID ) )
					throw new Exception( "TzBudgetNavPane.Manager_OnGetBudgets: there is " + 
						"link from dtBudgetCostCenters to non existing budget" );
				
				TreeNode budgetNode			= dictBudgetNode[ budgetID ];
				TreeNode node					= new TreeNode();
				node.Text				= costCenterName;
				node.Tag				= costCenterID;
				budgetNode.Nodes.Add( node );
			}

			tv_Budget.ExpandAll();
			tv_Budget.EndUpdate();

			// With no budgets no node gets selected, so the grid is reset explicitly.
			if ( dtInfo.Rows.Count == 0 )
			{
				ClearData();
			}
		}

		private void Manager_OnSaveBudget( DataSet ds )
        {
			// Applies a save reply to the tree without a full reload. Existing budget nodes are
			// updated in place, new ones are added, and list_Budgets is kept in step.
			DataTable dtInfo = ds.Tables["Budget"];
			int isDefaultBudget = (int)ds.Tables["IsDefault"].Rows[0]["defBudgetFID"];
			
            tv_Budget.BeginUpdate();
			foreach ( DataRow row in dtInfo.Rows )
			{
				TzBudgetInfo info			= new TzBudgetInfo();
				info.Import( dtInfo, row );
				bool isDefault = false;

				if ( ( info["budgetID"] as TzIntItem ).IntValue == isDefaultBudget )
					isDefault = true;
				(info["isDefault"] as TzBoolItem).Value = isDefault;
				
				TreeNode node				= FindNode( info );
                if ( node != null )
                {
					node.Tag				= info;
					node.Text				= ( info["name"] as TzStringItem ).StringTrimValue;
					if ( isDefault == true )
					{
						node.SelectedImageIndex	= 1;
						node.ImageIndex			= 1;
					}
					else
					{
						node.SelectedImageIndex	= 0;
						node.ImageIndex			= 0;
					}
					for ( int i = 0; i < list_Budgets.Count; i++ ) 
					{
						if ( (info.ID as TzIntItem ).IntValue == ( list_Budgets[ i ].ID as TzIntItem ).IntValue )
						{
							list_Budgets[ i ] = info;
							break; 
						}
					}
                }
                else
                {
                    node					= AddNode( info );
					list_Budgets.Add( info );
                }


				
				// Only one budget can show as default, so every other node with the checked icon
				// is reset, and its info flag is cleared.
				if ( isDefault == true )
				{
					foreach ( TreeNode n in tv_Budget.Nodes )
					{
						if ( n != node && n.ImageIndex == 1 )
						{
							n.ImageIndex			= 0;
							n.SelectedImageIndex	= 0;
							info					= ( TzBudgetInfo )n.Tag;
							( info["isDefault"] as TzBoolItem ).Value = false;
						}
					}
				}
                
				Dictionary<int, TreeNode> dictNodes	= 
					new Dictionary<int, TreeNode>();
				
				// Reconciles child nodes with the reply. For example, with existing children {3,
				// 5} and reply centers {5, 7}, node 5 stays, node 3 is removed and node 7 is
				// added.
				foreach ( TreeNode child in node.Nodes )
				{
					dictNodes.Add( ( int )child.Tag, child );
				}
				
				DataTable dtCenters					= ds.Tables[ "BudgetCostCenters" ];

				Dictionary<int, string> dictCenters = new Dictionary<int, string>();
				foreach ( DataRow dr in dtCenters.Rows )
				{
					int costCenterID				= System.Convert.ToInt32( dr[ "costCenterFID"	] );
					string costCenterName			= System.Convert.ToString( dr[ "costCenterName" ] ).Trim();
					dictCenters.Add( costCenterID, costCenterName ); 
				}

				List<int> removeIds					= new List<int>();
				
				foreach ( int id in dictNodes.Keys )
				{
					if ( dictCenters.ContainsKey( id ) )
						removeIds.Add( id );
				}
				
				foreach ( int id in removeIds )
				{
					dictCenters.Remove( id );
					dictNodes.Remove( id );
				}
				
				foreach ( int id in dictNodes.Keys )
				{
                    dictNodes[id].Remove();
				}
				dictNodes.Clear();
				
				foreach ( int id in dictCenters.Keys )
				{
					TreeNode boardNode				= new TreeNode();
					boardNode.Text					= dictCenters[ id ];
					boardNode.Tag					= id;
					node.Nodes.Add( boardNode );
				}
				
				// Assigning the node that is already selected raises no AfterSelect, so in that
				// case the grid reload handler is called directly.
				if ( node != tv_Budget.SelectedNode )
				{
					tv_Budget.SelectedNode			= node;
				}
				else
				{
					this.tv_Budget_AfterSelect( null,
						new TreeViewEventArgs( node ) );
				}
			}
			tv_Budget.ExpandAll();
			tv_Budget.EndUpdate();
    	}
		
		private void Manager_OnDeleteBudget(DataSet ds)
		{
		}

		private void Manager_OnGetBudgetProperties( DataSet ds )
		{
			// For a new budget (-1) or no selection the dialog gets empty texts and false.
			// Otherwise name, comment and default flag come from the budget node of the current
			// selection.
			string templateName = string.Empty;
			string comment = string.Empty;
			bool bDefault = false;
						
			if ( this.selectedBudgetID != -1 && tv_Budget.SelectedNode != null )
			{
                TzInfo info = ( tv_Budget.SelectedNode.Level  == 0 ? tv_Budget.SelectedNode : tv_Budget.SelectedNode.Parent ).Tag as TzBudgetInfo;
				templateName	= (info["name"] as TzStringItem ).StringTrimValue;
				comment			= (info["comment"] as TzStringItem).StringTrimValue;
				bDefault		= (info["isDefault"] as TzBoolItem).BooleanValue;
			}

			TzFormBudgetProperties form = new TzFormBudgetProperties( selectedBudgetID );
			form.FillData( templateName, comment, bDefault, ds );
			// The dialog is modal and is disposed once it closes.
			form.ShowDialog( TzClient.MainForm );
			form.Dispose();
		}

		/// <summary>
		/// Builds the layout: the radio panel is docked on top, above the tree filling the rest.
		/// Quarters are checked at start, and the AfterSelect wired here is the grid-loading
		/// handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelUp = new System.Windows.Forms.Panel();
			this.rb_Month = new PelriDor.TzRadioButton();
			this.rb_Quoter = new PelriDor.TzRadioButton();
			this.panelMain = new System.Windows.Forms.Panel();
			this.tv_Budget = new System.Windows.Forms.TreeView();
			this.panelUp.SuspendLayout();
			this.panelMain.SuspendLayout();
			this.m_Panel.SuspendLayout();
			// 
			// panelUp
			// 
			this.panelUp.Controls.Add( this.rb_Month );
			this.panelUp.Controls.Add( this.rb_Quoter );
			this.panelUp.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelUp.Location = new System.Drawing.Point( 0, 0 );
			this.panelUp.Name = "panelUp";
			this.panelUp.Size = new System.Drawing.Size( 232, 56 );
			this.panelUp.TabIndex = 0;
			// 
			// rb_Month
			// 
			this.rb_Month.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.rb_Month.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb_Month.Location = new System.Drawing.Point( 8, 32 );
			this.rb_Month.Name = "rb_Month";
			this.rb_Month.Size = new System.Drawing.Size( 216, 24 );
			this.rb_Month.TabIndex = 1;
			this.rb_Month.Text = "Monts";
			// 
			// rb_Quoter
			// 
			this.rb_Quoter.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.rb_Quoter.Checked = true;
			this.rb_Quoter.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rb_Quoter.Location = new System.Drawing.Point( 8, 8 );
			this.rb_Quoter.Name = "rb_Quoter";
			this.rb_Quoter.Size = new System.Drawing.Size( 224, 24 );
			this.rb_Quoter.TabIndex = 0;
			this.rb_Quoter.TabStop = true;
			this.rb_Quoter.Text = "Quoter";
			// 
			// panelMain
			// 
			this.panelMain.Controls.Add( this.tv_Budget );
			this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelMain.Location = new System.Drawing.Point( 0, 56 );
			this.panelMain.Name = "panelMain";
			this.panelMain.Size = new System.Drawing.Size( 232, 280 );
			this.panelMain.TabIndex = 1;
			// 
			// tv_Budget
			// 
			this.tv_Budget.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tv_Budget.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tv_Budget.HideSelection = false;
			this.tv_Budget.ImageIndex = -1;
			this.tv_Budget.Location = new System.Drawing.Point( 0, 0 );
			this.tv_Budget.Name = "tv_Budget";
			this.tv_Budget.SelectedImageIndex = -1;
			this.tv_Budget.Size = new System.Drawing.Size( 232, 280 );
			this.tv_Budget.TabIndex = 0;
			this.tv_Budget.MouseDown += new System.Windows.Forms.MouseEventHandler( this.tv_Budget_MouseDown );
			this.tv_Budget.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.tv_Budget_AfterSelect );
			// 
			// m_Panel
			// 
			this.m_Panel.Controls.Add( this.panelMain );
			this.m_Panel.Controls.Add( this.panelUp );
			// 
			// TzBudgetNavPane
			// 
			this.Name = "TzBudgetNavPane";
			this.Size = new System.Drawing.Size( 232, 336 );
			this.panelUp.ResumeLayout( false );
			this.panelMain.ResumeLayout( false );
			this.m_Panel.ResumeLayout( false );
		}
	}
}
