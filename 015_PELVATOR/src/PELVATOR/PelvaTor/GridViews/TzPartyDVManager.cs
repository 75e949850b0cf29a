/*
 * Shows parties, or their debtor or creditor variants, in a grid with a preview pane, a context
 * menu and a second toolbar. The view kind in m_dvEnum decides which data-view enum family the
 * columns and flag items are keyed by. FillData rebuilds every row from a server DataSet and then
 * picks the selected row from SelectedPartyFID. Selecting a row asks the server for that party's
 * details and fills the pane from the reply. Any successful party command in the watched range
 * sets SelectedPartyFID and reloads the view, so that same rule picks the row again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using PelvaTor.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
	/// <summary>
	/// The grid, pane, schema and netClient members used here come from TzDataViewManager; the
	/// overrides below are reached through its init, fill and teardown sequence.
	/// </summary>
	public class TzPartyDVManager : TzDataViewManager
	{
		/// <summary>
		/// Built in InitControl and disposed in DoneControl; exposed read-only through ToolBar2.
		/// </summary>
		private TzToolStrip		toolbar2;
		private TzToolStripButton	tb_NewParty;

		/// <summary>
		/// Taken from TzClient.Manager in InitControl; InitGrid subscribes to its events and
		/// DoneGrid removes them, both only when it is non-null.
		/// </summary>
		private TzClient	manager;
		/// <summary>
		/// mi_Merge and tss_Merge are created in InitGrid, so WithMerge must not be read or set
		/// before that has run.
		/// </summary>
		private TzMenuItem	mi_Merge;

		private ToolStripSeparator tss_Merge;

		/// <summary>
		/// Selection rule applied at the end of FillData: -1 keeps the current screen position, 0
		/// clears the selection, and any other value selects the row whose party ID matches.
		/// </summary>
		public int SelectedPartyFID { get; set; } = -1;

		/// <summary>
		/// Creates a party view without a UI object, passing the configure callback on to the base;
		/// the base flags differ from those of the UI-based constructors.
		/// </summary>
		public TzPartyDVManager(TzDataViewMode mode, Action<TzDataViewManager> configureHandler)
			: base(null, TzDataViewEnum.PartyDataView, mode, TzDVStateEnum.None, false, true, true, configureHandler) {}

		/// <summary>
		/// For derived views that supply their own view kind, such as the debtor or creditor grids,
		/// in normal view mode and without a configure callback.
		/// </summary>
		protected TzPartyDVManager(TzDataViewEnum dvEnum)
			: base(null, dvEnum, TzDataViewMode.NormalView, TzDVStateEnum.None, false, true, true, null) {}

		public TzPartyDVManager(UI ui, TzDataViewMode mode)
			: base(ui, TzDataViewEnum.PartyDataView, mode, TzDVStateEnum.None, true, true, false, null) {}

		protected TzPartyDVManager(UI ui, TzDataViewMode mode, TzDataViewEnum dvEnum)
			: base(ui, dvEnum, mode, TzDVStateEnum.None, true, true, false, null) {}

		/// <summary>
		/// Maps the view kind to the state that AddColumn and InitSchema switch on; any kind other
		/// than the debtor or creditor view falls back to Party.
		/// </summary>
		public virtual TzPartyViewDefaultState DefaultState
		{
			get
			{
				switch (m_dvEnum)
				{
					case TzDataViewEnum.DebtorDataView:
						return TzPartyViewDefaultState.Debtor;
					case TzDataViewEnum.CreditorDataView:
						return TzPartyViewDefaultState.Creditor;
					default:
						return TzPartyViewDefaultState.Party;
				}
			}
		}

		/// <summary>
		/// Returns the debtor-flag item from the enum family of the current view, e.g.
		/// TzCreditorDataView.IsHaveDebtor on the creditor view, so callers need not know which
		/// family is active.
		/// </summary>
		public virtual TzDataViewItem IsHaveDebtorItem
		{
			get
			{
				switch (m_dvEnum)
				{
					case TzDataViewEnum.DebtorDataView:
						return DataView[TzDebtorDataView.IsHaveDebtor];
					case TzDataViewEnum.CreditorDataView:
						return DataView[TzCreditorDataView.IsHaveDebtor];
					default:
						return DataView[TzPartyDataView.IsHaveDebtor];
				}
			}
		}

		/// <summary>
		/// Same mapping as IsHaveDebtorItem, for the creditor flag.
		/// </summary>
		public virtual TzDataViewItem IsHaveCreditorItem
		{
			get
			{
				switch (m_dvEnum)
				{
					case TzDataViewEnum.DebtorDataView:
						return DataView[TzDebtorDataView.IsHaveCreditor];
					case TzDataViewEnum.CreditorDataView:
						return DataView[TzCreditorDataView.IsHaveCreditor];
					default:
						return DataView[TzPartyDataView.IsHaveCreditor];
				}
			}
		}

		public TzToolStrip ToolBar2
		{
			get { return toolbar2; }
		}

		/// <summary>
		/// Shows or hides the Merge item and its leading separator together, so no orphan separator
		/// is left; the getter reads only the item.
		/// </summary>
		public bool WithMerge
		{
			get { return mi_Merge.Visible; }
			set { mi_Merge.Visible = tss_Merge.Visible = value; }
		}

		/// <summary>
		/// Builds the second toolbar with its New Party button, then runs the base initialisation;
		/// the button goes through netClient.NewParty, just like the New context menu item.
		/// </summary>
		protected override void InitControl(bool autoGetDataView)
		{
			manager = TzClient.Manager;

			toolbar2 = new TzToolStrip("Party Address") { Name = "toolbar2", TextID = 26500 };
			tb_NewParty = new TzToolStripButton("New Party") { TextID = 26501 };
			tb_NewParty.Click += new EventHandler(tb_NewParty_OnClick);
			toolbar2.Items.Add(tb_NewParty);

			base.InitControl(autoGetDataView);
		}

		/// <summary>
		/// Each control is disposed once and nulled, so a repeated call skips it; callbacks
		/// registered with Grid as their key in OnSelectedRowChanged are dropped before the base
		/// teardown.
		/// </summary>
		protected override void DoneControl()
		{
			if (toolbar2 != null)
			{
				toolbar2.Dispose();
				toolbar2 = null;
			}

			if (tb_NewParty != null)
			{
				tb_NewParty.Dispose();
				tb_NewParty = null;
			}

			if (netClient != null)
				netClient.UnregisterCallbacks(Grid, null);

			base.DoneControl();
		}

		/// <summary>
		/// Grid is left writable but cannot add rows, and every column is read-only, so changes go
		/// through dialogs and server commands rather than in-cell editing.
		/// </summary>
		protected override void InitGrid()
		{
			base.InitGrid();

			Grid.ReadOnly = false;
			Grid.CanAddNewRow = false;

			Grid.DeleteMessageID = 26839;
			Grid.MenuItemDeleteID = 26821;

			// The resource names must match embedded resources exactly; otherwise
			// GetManifestResourceStream returns null and the Bitmap constructor throws.
			TzMenuItem mi_New = new TzMenuItem("New", new EventHandler(mi_New_OnClick)) { TextID = 26819, Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.New.bmp")) };
			TzMenuItem mi_PP = new TzMenuItem("Properties", new EventHandler(mi_Properties_OnClick)) { TextID = 26820, Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("PelvaTor.Resources.Icons.Help.ico")) };

			mi_Merge = new TzMenuItem("Merge");
			TzLocalization.Localize(mi_Merge, "ID_PARTY_MERGE", null, false);
			mi_Merge.Click += new EventHandler(mi_Merge_Click);

			tss_Merge = new ToolStripSeparator();

			// Merge and its surrounding separators are enabled at grid level, Properties only on a
			// row, and New always.
			Grid.AddMenuItem(tss_Merge, TzContextMenuItemEnabled.Grid);
			Grid.AddMenuItem(mi_Merge, TzContextMenuItemEnabled.Grid);
			Grid.AddMenuItem(new ToolStripSeparator(), TzContextMenuItemEnabled.Grid);

			Grid.AddMenuItem(mi_PP, TzContextMenuItemEnabled.Row);
			Grid.AddMenuItem(mi_New, TzContextMenuItemEnabled.Always);

			Pane.ButtonOpenID = 26900;
			Pane.IsButtonVisible = true;

			// The pane gets two boxes, info and contact; their names and sub-item names are the
			// keys OnUpdatePane writes to.
			ReadingItem info = new ReadingItem();
			ReadingItem contact = new ReadingItem();

			info.CaptionID = 26901;
			info.Height = 168;
			info.Location = new Point(6, 8);
			info.Name = "info";
			info.SubItems.Add(new ReadingSubItem("partyNum", 26902));
			info.SubItems.Add(new ReadingSubItem("shortName", 26903));
			info.SubItems.Add(new ReadingSubItem("name", 26904));
			info.SubItems.Add(new ReadingSubItem("line1", 26905));
			info.SubItems.Add(new ReadingSubItem("line2", 26906));
			info.SubItems.Add(new ReadingSubItem("isPrivate", 26907));
			info.SubItems.Add(new ReadingSubItem("country", 26908));
			info.SubItems.Add(new ReadingSubItem("zip", 26909));
			info.SubItems.Add(new ReadingSubItem("city", 26910));
			info.SubItems.Add(new ReadingSubItem("address1", 26911));
			info.SubItems.Add(new ReadingSubItem("address2", 26912));
			info.SubItems.Add(new ReadingSubItem("language", 26913));
			info.SubItems.Add(new ReadingSubItem("remarks", 26914));
			info.Width = 250;
			info.WidthCaption = 50;

			contact.CaptionID = 26915;
			contact.Height = 168;
			contact.Location = new Point(226, 8);
			contact.Name = "contact";
			contact.SubItems.Add(new ReadingSubItem("firstName", 26916));
			contact.SubItems.Add(new ReadingSubItem("jobTitle", 26917));
			contact.SubItems.Add(new ReadingSubItem("telephone", 26918));
			contact.SubItems.Add(new ReadingSubItem("mobile", 26919));
			contact.SubItems.Add(new ReadingSubItem("email", 26920));
			contact.SubItems.Add(new ReadingSubItem("tel", 26921));
			contact.Width = 200;
			contact.WidthCaption = 50;

			Pane.Items.Add(info);
			Pane.Items.Add(contact);

			// QueryProcessed drives the reload after party commands; see client_QueryProcessed.
			if (manager != null)
			{
				manager.OnGetParty += new QueryEventHandler(manager_OnGetParty);
				manager.QueryProcessed += new QueryEventHandler(client_QueryProcessed);
			}
		}

		/// <summary>
		/// Removing a freshly created delegate works because delegates compare by target and
		/// method, so the handlers added in InitGrid are the ones detached.
		/// </summary>
		protected override void DoneGrid()
		{
			base.DoneGrid();
			if (manager != null)
			{
				manager.OnGetParty -= new QueryEventHandler(manager_OnGetParty);
				manager.QueryProcessed -= new QueryEventHandler(client_QueryProcessed);
			}
		}

		/// <summary>
		/// Registers the column under the enum item of the active family and ignores the other two;
		/// e.g. on the debtor view partyNum is keyed by TzDebtorDataView.PartyNum.
		/// </summary>
		private void AddColumn(TzColumn column, Enum partyItem, Enum debtorItem, Enum creditorItem)
		{
			switch (DefaultState)
			{
				case TzPartyViewDefaultState.Party:
					Schema.Add(partyItem, column);
					break;
				case TzPartyViewDefaultState.Debtor:
					Schema.Add(debtorItem, column);
					break;
				case TzPartyViewDefaultState.Creditor:
					Schema.Add(creditorItem, column);
					break;
			}
		}

		/// <summary>
		/// Column names given here are the keys FillRow writes into, so a name changed in one place
		/// must be changed in the other.
		/// </summary>
		protected override void InitSchema()
		{
			base.InitSchema();

			AddColumn(new TzColumn("partyNum", "Party#") { TextAlign = HorizontalAlignment.Right, Width = 35, AllowEdit = false, CaptionID = 26800 },
				TzPartyDataView.PartyNum, TzDebtorDataView.PartyNum, TzCreditorDataView.PartyNum);
			AddColumn(new TzColumn("freePartyNum", "Free#") { TextAlign = HorizontalAlignment.Right, Width = 35, AllowEdit = false, CaptionID = 26840 },
				TzPartyDataView.FreePartyNum, TzDebtorDataView.FreePartyNum, TzCreditorDataView.FreePartyNum);
			AddColumn(new TzColumn("shortName", "Short Name") { Width = 65, AllowEdit = false, CaptionID = 26801 },
				TzPartyDataView.ShortName, TzDebtorDataView.ShortName, TzCreditorDataView.ShortName);
			AddColumn(new TzColumn("name", "Name") { Width = 198, AllowEdit = false, CaptionID = 26802 },
				TzPartyDataView.Name, TzDebtorDataView.Name, TzCreditorDataView.Name);
			AddColumn(new TzColumn("isPrivate", "Is Private") { Width = 45, AllowEdit = false, EditControl = new TzGridCheckBox(), CaptionID = 26805 },
				TzPartyDataView.IsPrivate, TzDebtorDataView.IsPrivate, TzCreditorDataView.IsPrivate);
			AddColumn(new TzColumn("isHaveDebtor", "Debtor") { Width = 45, AllowEdit = false, EditControl = new TzGridCheckBox(), CaptionID = 26806 },
				TzPartyDataView.IsHaveDebtor, TzDebtorDataView.IsHaveDebtor, TzCreditorDataView.IsHaveDebtor);
			AddColumn(new TzColumn("isHaveCreditor", "Creditor") { Width = 45, AllowEdit = false, EditControl = new TzGridCheckBox(), CaptionID = 26807 },
				TzPartyDataView.IsHaveCreditor, TzDebtorDataView.IsHaveCreditor, TzCreditorDataView.IsHaveCreditor);
			AddColumn(new TzColumn("country", "Country") { Width = 30, AllowEdit = false, CaptionID = 26808 },
				TzPartyDataView.Country, TzDebtorDataView.Country, TzCreditorDataView.Country);
			AddColumn(new TzColumn("zip", "ZIP Code") { Width = 50, AllowEdit = false, CaptionID = 26809 },
				TzPartyDataView.Zip, TzDebtorDataView.Zip, TzCreditorDataView.Zip);
			AddColumn(new TzColumn("city", "City") { Width = 115, AllowEdit = false, CaptionID = 26810 },
				TzPartyDataView.City, TzDebtorDataView.City, TzCreditorDataView.City);
			AddColumn(new TzColumn("address1", "Address 1") { Width = 132, AllowEdit = false, CaptionID = 26811 },
				TzPartyDataView.Address1, TzDebtorDataView.Address1, TzCreditorDataView.Address1);
			AddColumn(new TzColumn("address2", "Address 2") { Width = 75, AllowEdit = false, CaptionID = 26812, Visible = false },
				TzPartyDataView.Address2, TzDebtorDataView.Address2, TzCreditorDataView.Address2);
			AddColumn(new TzColumn("language", "Language") { Width = 30, AllowEdit = false, CaptionID = 26813 },
				TzPartyDataView.Language, TzDebtorDataView.Language, TzCreditorDataView.Language);
			AddColumn(new TzColumn("remarks", "Notes") { Width = 55, AllowEdit = false, CaptionID = 26814 },
				TzPartyDataView.Remarks, TzDebtorDataView.Remarks, TzCreditorDataView.Remarks);
			AddColumn(new TzColumn("telephone", "Tel.") { Width = 83, AllowEdit = false, CaptionID = 26815 },
				TzPartyDataView.Telephone, TzDebtorDataView.Telephone, TzCreditorDataView.Telephone);
			AddColumn(new TzColumn("telefax", "Fax") { Width = 55, AllowEdit = false, CaptionID = 26816 },
				TzPartyDataView.Fax, TzDebtorDataView.Fax, TzCreditorDataView.Fax);
			AddColumn(new TzColumn("email", "E-mail") { Width = 123, AllowEdit = false, CaptionID = 26817 },
				TzPartyDataView.Email, TzDebtorDataView.Email, TzCreditorDataView.Email);
			AddColumn(new TzColumn("web", "Web Address") { Width = 113, AllowEdit = false, CaptionID = 26818, Visible = false },
				TzPartyDataView.WebAddress, TzDebtorDataView.WebAddress, TzCreditorDataView.WebAddress);
			AddColumn(new TzColumn("line1", "Name 1") { Width = 75, AllowEdit = false, CaptionID = 26803, Visible = false },
				TzPartyDataView.Name1, TzDebtorDataView.Name1, TzCreditorDataView.Name1);
			AddColumn(new TzColumn("line2", "Name 2") { Width = 75, AllowEdit = false, CaptionID = 26804, Visible = false },
				TzPartyDataView.Name2, TzDebtorDataView.Name2, TzCreditorDataView.Name2);

			// Modify date uses a date picker as its display control; like the other person and
			// audit columns here it starts hidden.
			TzGridDatePicker dpModifyDate = new TzGridDatePicker();
			AddColumn(new TzColumn("modifyDate", "Modify Date") { Width = 75, AllowEdit = false, EditControl = dpModifyDate, CaptionID = 3071, Visible = false },
				TzPartyDataView.ModifyDate, TzDebtorDataView.ModifyDate, TzCreditorDataView.ModifyDate);
			AddColumn(new TzColumn("userName", "UserName") { Width = 75, AllowEdit = false, CaptionID = 3072, Visible = false },
				TzPartyDataView.UserName, TzDebtorDataView.UserName, TzCreditorDataView.UserName);
			AddColumn(new TzColumn("personTitle", "Title") { Width = 40, AllowEdit = false, CaptionID = 26841, Visible = false },
				TzPartyDataView.PersonTitle, TzDebtorDataView.PersonTitle, TzCreditorDataView.PersonTitle);
			AddColumn(new TzColumn("personFirstName", "First Name") { Width = 100, AllowEdit = false, CaptionID = 26842, Visible = false },
				TzPartyDataView.PersonFirstName, TzDebtorDataView.PersonFirstName, TzCreditorDataView.PersonFirstName);
			AddColumn(new TzColumn("personMiddleName", "Middle Name") { Width = 100, AllowEdit = false, CaptionID = 26843, Visible = false },
				TzPartyDataView.PersonMiddleName, TzDebtorDataView.PersonMiddleName, TzCreditorDataView.PersonMiddleName);
			AddColumn(new TzColumn("personLastName", "Last Name") { Width = 100, AllowEdit = false, CaptionID = 26844, Visible = false },
				TzPartyDataView.PersonLastName, TzDebtorDataView.PersonLastName, TzCreditorDataView.PersonLastName);
			AddColumn(new TzColumn("personTitleSuffix", "Title Suffix") { Width = 40, AllowEdit = false, CaptionID = 26845, Visible = false },
				TzPartyDataView.PersonTitleSuffix, TzDebtorDataView.PersonTitleSuffix, TzCreditorDataView.PersonTitleSuffix);
			AddColumn(new TzColumn("personJobTitle", "Job Title") { Width = 40, AllowEdit = false, CaptionID = 26846, Visible = false },
				TzPartyDataView.PersonJobTitle, TzDebtorDataView.PersonJobTitle, TzCreditorDataView.PersonJobTitle);
			AddColumn(new TzColumn("personTelephone", "Direct Tel.") { Width = 60, AllowEdit = false, CaptionID = 26847, Visible = false },
				TzPartyDataView.PersonTelephone, TzDebtorDataView.PersonTelephone, TzCreditorDataView.PersonTelephone);
			AddColumn(new TzColumn("personMobile", "Mobile Tel.") { Width = 60, AllowEdit = false, CaptionID = 26848, Visible = false },
				TzPartyDataView.PersonMobile, TzDebtorDataView.PersonMobile, TzCreditorDataView.PersonMobile);
			AddColumn(new TzColumn("personEmail", "Person Email") { Width = 70, AllowEdit = false, CaptionID = 26849, Visible = false },
				TzPartyDataView.PersonEmail, TzDebtorDataView.PersonEmail, TzCreditorDataView.PersonEmail);
			AddColumn(new TzColumn("personSalutation", "Salutation") { Width = 100, AllowEdit = false, CaptionID = 26850, Visible = false },
				TzPartyDataView.PersonSalutation, TzDebtorDataView.PersonSalutation, TzCreditorDataView.PersonSalutation);

			// The extra string-filter items differ by view: Party gets both Comman1 and Comman2,
			// Debtor only Comman1 with caption 26851, Creditor only Comman1 with caption 26852.
			switch (DefaultState)
			{
				case TzPartyViewDefaultState.Party:
					{
						Schema.Add(new TzSchemaItem(TzPartyDataView.Comman1, new TzSimpleStringFilter(), 26851));
						Schema.Add(new TzSchemaItem(TzPartyDataView.Comman2, new TzSimpleStringFilter(), 26852));
						break;
					}
				case TzPartyViewDefaultState.Debtor:
					{
						Schema.Add(new TzSchemaItem(TzDebtorDataView.Comman1, new TzSimpleStringFilter(), 26851));
						break;
					}
				case TzPartyViewDefaultState.Creditor:
					{
						Schema.Add(new TzSchemaItem(TzCreditorDataView.Comman1, new TzSimpleStringFilter(), 26852));
						break;
					}
			}

			// These three columns take their captions from localization keys instead of caption
			// IDs.
			AddColumn(new TzColumn("uid", TzLocalization.Localize("ID_UID")) { Width = 63, AllowEdit = false },
				TzPartyDataView.Uid, TzDebtorDataView.Uid, TzCreditorDataView.Uid);
			AddColumn(new TzColumn("lei", TzLocalization.Localize("ID_LEI")) { Width = 120, AllowEdit = false },
				TzPartyDataView.Lei, TzDebtorDataView.Lei, TzCreditorDataView.Lei);
			AddColumn(new TzColumn("hasWarning", TzLocalization.Localize("ID_HAS_PM_WARNINGS")) { Width = 45, AllowEdit = false, EditControl = new TzGridCheckBox() },
				TzPartyDataView.HasPMWarnings, TzDebtorDataView.HasPMWarnings, TzCreditorDataView.HasPMWarnings);
		}

		/// <summary>
		/// The base uses this query to load the view with the UpdatePartyDataView command.
		/// </summary>
		public override TzQuery GetQuery()
		{
			return new TzQuery(this, TzCommand.UpdatePartyDataView);
		}

		/// <summary>
		/// Row.Tag keeps the party record, and DeleteRows, ShowProperties and OnSelectedRowChanged
		/// read it back from there; most text fields are trimmed, while the person fields and user
		/// name are stored as returned.
		/// </summary>
		private void FillRow(TzRow row, TzPartyDataRow partyInfo)
		{
			row.Tag = partyInfo;

			row["partyNum"].Value = partyInfo[TzPartyFilter.PartyId].IntValue;
			row["freePartyNum"].Value = partyInfo[TzPartyFilter.ExternalId].StringTrimValue;
			row["shortName"].Value = partyInfo[TzPartyFilter.ShortName].StringTrimValue;
			row["name"].Value = partyInfo[TzPartyFilter.Name].StringTrimValue;
			row["line1"].Value = partyInfo[TzPartyFilter.Line1].StringTrimValue;
			row["line2"].Value = partyInfo[TzPartyFilter.Line2].StringTrimValue;
			row["country"].Value = partyInfo[TzPartyFrnFilter.Country].StringTrimValue;
			row["zip"].Value = partyInfo[TzPartyFilter.Zip].StringTrimValue;
			row["city"].Value = partyInfo[TzPartyFilter.City].StringTrimValue;
			row["address1"].Value = partyInfo[TzPartyFilter.Address1].StringTrimValue;
			row["address2"].Value = partyInfo[TzPartyFilter.Address2].StringTrimValue;
			row["language"].Value = partyInfo[TzPartyFrnFilter.Language].StringTrimValue;
			row["remarks"].Value = partyInfo[TzPartyFilter.Remarks].StringTrimValue;
			row["telephone"].Value = partyInfo[TzPartyFilter.Telephone].StringTrimValue;
			row["telefax"].Value = partyInfo[TzPartyFilter.Fax].StringTrimValue;
			row["email"].Value = partyInfo[TzPartyFilter.Email].StringTrimValue;
			row["web"].Value = partyInfo[TzPartyFilter.Web].StringTrimValue;
			row["isPrivate"].Value = partyInfo[TzPartyFilter.PrivateFlag].BooleanValue;
			row["modifyDate"].Value = partyInfo[TzPartyFilter.UserTstamp].DateTimeValue;
			row["userName"].Value = partyInfo[TzPartyFrnFilter.UserName].StringValue;
			row["isHaveDebtor"].Value = partyInfo[TzPartyFrnFilter.IsHaveDebtor].BooleanValue;
			row["isHaveCreditor"].Value = partyInfo[TzPartyFrnFilter.IsHaveCreditor].BooleanValue;
			row["personTitle"].Value = partyInfo[TzPartyFrnFilter.PersonTitle].StringValue;
			row["personFirstName"].Value = partyInfo[TzPartyFrnFilter.PersonFirstName].StringValue;
			row["personMiddleName"].Value = partyInfo[TzPartyFrnFilter.PersonMiddleName].StringValue;
			row["personLastName"].Value = partyInfo[TzPartyFrnFilter.PersonLastName].StringValue;
			row["personTitleSuffix"].Value = partyInfo[TzPartyFrnFilter.PersonTitleSuffix].StringValue;
			row["personJobTitle"].Value = partyInfo[TzPartyFrnFilter.PersonJobTitle].StringValue;
			row["personTelephone"].Value = partyInfo[TzPartyFrnFilter.PersonTelephone].StringValue;
			row["personMobile"].Value = partyInfo[TzPartyFrnFilter.PersonMobile].StringValue;
			row["personEmail"].Value = partyInfo[TzPartyFrnFilter.PersonEmail].StringValue;
			row["personSalutation"].Value = partyInfo[TzPartyFrnFilter.PersonSalutation].StringValue;

			// A VAT code whose integer value is zero or negative shows as an empty cell; a
			// positive code shows in its string form.
			row["uid"].Value = partyInfo[TzPartyFilter.ExternalVatCode].IntValue <= 0 ? string.Empty : partyInfo[TzPartyFilter.ExternalVatCode].StringValue;
			row["lei"].Value = partyInfo[TzPartyFilter.Lei].StringValue;
			row["hasWarning"].Value = partyInfo[TzPartyFrnFilter.HasPMWarning].BooleanValue;

			// Keeps the pane in step when the refreshed row is the one currently selected.
			if (row == Grid.SelectedRow)
				OnUpdatePane(partyInfo);
		}

		/// <summary>
		/// Clears and refills the grid inside BeginUpdate/EndUpdate, adding all rows at once
		/// through AddRange, then applies the SelectedPartyFID rule.
		/// </summary>
		public override void FillData(DataSet ds)
		{
			base.FillData(ds);
			try
			{
				Grid.BeginUpdate();
				Grid.ClearRows();

				DataTable dt = netClient.UpdatePartyDataTable(ds);

				TzRow selectedRow = null;

				List<TzRow> rows = new List<TzRow>(dt.Rows.Count);
				foreach (DataRow r in dt.Rows)
				{
					TzRow row = Grid.NewRow();
					TzPartyDataRow partyInfo = new TzPartyDataRow(r);

					// Remembers the row to select; if no party matches, selectedRow stays null and
					// the later assignment clears the selection.
					if (partyInfo.ID == SelectedPartyFID)
						selectedRow = row;

					FillRow(row, partyInfo);
					rows.Add(row);
				}
				Grid.Rows.AddRange(rows);

				// Keeps the same visual slot: e.g. first visible row 10 plus offset 3 gives index
				// 13, clamped to 11 if only 12 rows remain; an empty grid gives -1, so nothing is
				// selected.
				if(SelectedPartyFID == -1)
				{
					int newPos = Grid.FirstVisibleRowNumber + Grid.OrientedSelectedRowIndex;
					if(newPos >= Grid.Rows.Count)
					{
						newPos = Grid.Rows.Count - 1;
					}

					if(newPos != -1)
					{
						Grid.SelectedRow = Grid.Rows[newPos];
					}
				}
				else if (SelectedPartyFID == 0)
				{
					Grid.SelectedRow = null; 
				}
				else
				{
					Grid.SelectedRow = selectedRow;
				}
			}
			catch (Exception exc)
			{
				// Errors are shown instead of thrown, and EndUpdate in finally always pairs with
				// BeginUpdate.
				TzClient.ShowException(exc);
			}
			finally
			{
				Grid.EndUpdate();
			}

			// Focus is taken only when a row ended up selected.
			if (Grid.SelectedRow != null)
				Focus();
		}

		/// <summary>
		/// The grid's own removal is cancelled; IDs from each row's Tag go to the server, and the
		/// grid changes only when the view is reloaded afterwards.
		/// </summary>
		public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows)
		{
			args.Cancel = true;

			List<int> parties = new List<int>(rows.Length);
			foreach (TzRow row in rows)
			{
				TzDataRow partyInfo = row.Tag as TzDataRow;
				parties.Add(partyInfo.ID);
			}
			netClient.DeleteParties(parties);
		}

		/// <summary>
		/// Stores the selected party's ID so a later reload reselects it, then asks netClient to
		/// fetch that party.
		/// </summary>
		public override void ShowProperties()
		{
			base.ShowProperties();
			if (Grid.SelectedRow != null && Grid.SelectedRow.Tag != null)
			{
				TzPartyDataRow partyInfo = Grid.SelectedRow.Tag as TzPartyDataRow;
				SelectedPartyFID = partyInfo.ID;
				netClient.GetParty(partyInfo.ID);
			}
		}

		/// <summary>
		/// Does nothing once disposed or while the preview is hidden; otherwise it first blanks the
		/// pane with an empty record, then requests fresh details asynchronously.
		/// </summary>
		protected override void OnSelectedRowChanged(TzRow row)
		{
			if (this.disposed || !GridPane.PreviewVisible)
				return;

			TzPartyDataRow partyInfo = new TzPartyDataRow();
			OnUpdatePane(partyInfo);

			if (row != null && row.Tag != null)
			{
				partyInfo = Grid.SelectedRow.Tag as TzPartyDataRow;
				using (TzQuery query = new TzQuery(this, TzCommand.GetPartyInfo))
				{
					// The request carries a single-row table named Party with one int column
					// holding the party ID; OnGetPartyInfo reads the reply from a table of the
					// same name.
					DataTable dt = query.DS.Tables.Add("Party");
					dt.Columns.Add("partyID", typeof(int));
					DataRow r = dt.NewRow();
					r[0] = partyInfo.ID;
					dt.Rows.Add(r);

					if (netClient != null)
						netClient.QueryWithCallback(Grid, query, OnGetPartyInfo);
				}
			}
		}

		/// <summary>
		/// Resets the selection to -1 before the base handling, so the next fill keeps position
		/// rather than searching for a party ID from the previous context.
		/// </summary>
		protected override void OnClientChanged()
		{			
			SelectedPartyFID = -1;
			base.OnClientChanged();
		}

		/// <summary>
		/// Same reset as on client change, for a change of fiscal year.
		/// </summary>
		protected override void OnFiscalYearChanged()
		{
			SelectedPartyFID = -1;
			base.OnFiscalYearChanged();
		}

		private TzRow GetRowByID(int id)
		{
			foreach (TzRow row in Grid.Rows)
				if (((TzPartyDataRow)row.Tag).ID == id)
					return row;
			return null;
		}

		/// <summary>
		/// Reply handler for the GetPartyInfo request; it is skipped while disposing, fills the
		/// pane from the first returned row if there is one, and shows the query's message on
		/// failure.
		/// </summary>
		private void OnGetPartyInfo(TzQuery query)
		{
			if (this.isDisposing)
				return;

			if (query.Result == TzCommandError.Succeed)
			{
				DataTable dt = query.DS.Tables["Party"];

				if (dt.Rows.Count > 0)
					OnUpdatePane(new TzPartyDataRow(dt.Rows[0]));
			}
			else
				query.ShowMessage();
		}

		/// <summary>
		/// Fills both pane boxes between BeginUpdate and EndUpdate; the party number is blank for a
		/// new record, and the caption comes from the record's ToString.
		/// </summary>
		private void OnUpdatePane(TzPartyDataRow partyInfo)
		{
			Pane.BeginUpdate();
			Pane.Caption = partyInfo.ToString();
			Pane.Items["info"].SubItems["partyNum"].Value = partyInfo.IsNew ? "" : ((TzPartyDataRow)partyInfo)["partyNum"].StringTrimValue;
			Pane.Items["info"].SubItems["shortName"].Value = partyInfo["shortName"].StringTrimValue;
			Pane.Items["info"].SubItems["name"].Value = partyInfo["name"].StringTrimValue;
			Pane.Items["info"].SubItems["line1"].Value = partyInfo["line1"].StringTrimValue;
			Pane.Items["info"].SubItems["line2"].Value = partyInfo["line2"].StringTrimValue;
			Pane.Items["info"].SubItems["isPrivate"].Value = partyInfo["isPrivate"].BooleanValue;
			Pane.Items["info"].SubItems["country"].Value = partyInfo["country"].StringTrimValue;
			Pane.Items["info"].SubItems["zip"].Value = partyInfo["zip"].StringTrimValue;
			Pane.Items["info"].SubItems["city"].Value = partyInfo["city"].StringTrimValue;
			Pane.Items["info"].SubItems["address1"].Value = partyInfo["address1"].StringTrimValue;
			Pane.Items["info"].SubItems["address2"].Value = partyInfo["address2"].StringTrimValue;
			Pane.Items["info"].SubItems["language"].Value = partyInfo["language"].StringTrimValue;
			Pane.Items["info"].SubItems["remarks"].Value = partyInfo["remarks"].StringTrimValue;
			// First and last name are joined with a space, so two empty names give a single space.
			Pane.Items["contact"].SubItems["firstName"].Value = (partyInfo[TzPartyFrnFilter.PersonFirstName].StringTrimValue + " " + partyInfo[TzPartyFrnFilter.PersonLastName].StringTrimValue);
			Pane.Items["contact"].SubItems["jobTitle"].Value = partyInfo[TzPartyFrnFilter.PersonJobTitle].StringTrimValue;
			Pane.Items["contact"].SubItems["telephone"].Value = partyInfo[TzPartyFrnFilter.PersonTelephone].StringTrimValue;
			Pane.Items["contact"].SubItems["mobile"].Value = partyInfo[TzPartyFrnFilter.PersonMobile].StringTrimValue;
			Pane.Items["contact"].SubItems["email"].Value = partyInfo[TzPartyFrnFilter.PersonEmail].StringTrimValue;
			// The tel entry shows the party's telephone, while telephone above shows the contact
			// person's direct line.
			Pane.Items["contact"].SubItems["tel"].Value = partyInfo[TzPartyFilter.Telephone].StringTrimValue;
			Pane.EndUpdate();
		}

		private void mi_New_OnClick(object sender, EventArgs args)
		{
			netClient.NewParty();
		}

		private void mi_Properties_OnClick(object sender, EventArgs args)
		{
			ShowProperties();
		}

		private void tb_NewParty_OnClick(object sender, EventArgs e)
		{
			netClient.NewParty();
		}

		/// <summary>
		/// Opens the merge wizard for this view; on OK the merge target becomes the party to select
		/// and the view is reloaded.
		/// </summary>
		private void mi_Merge_Click(object sender, EventArgs e)
		{
			using (FormPartyMergeWizard form = new FormPartyMergeWizard())
			{
				form.InitFrom(this);
				if (form.ShowDialog(Grid) == DialogResult.OK)
				{
					SelectedPartyFID = form.TargetPartyID;
					GetDataView(true);
				}
			}
		}

		private void manager_OnGetParty(TzQuery query)
		{
		}

		/// <summary>
		/// Reacts only to successful commands whose enum value lies between UpdateParty and
		/// DeleteCreditor inclusive, so this check depends on the order of TzCommand values; every
		/// such command triggers a reload.
		/// </summary>
		private void client_QueryProcessed(TzQuery query)
		{
			if (query.Result == TzCommandError.Succeed)
			{
				TzCommand command = query.Cmd;
				if (command >= TzCommand.UpdateParty && command <= TzCommand.DeleteCreditor)
				{
					switch(query.Cmd)
					{
						// After a delete the removed party cannot be reselected, so the position
						// rule is used instead.
						case TzCommand.DeleteParties:
							{
								SelectedPartyFID = -1;
								break;
							}
					}

					switch(query.Cmd)
					{
						case TzCommand.UpdateParty:
						case TzCommand.UpdateDebtor:
						case TzCommand.UpdateCreditor:
							{
								// Starts at 0, which clears the selection, and takes the party ID
								// from the first non-empty table, checking Party, then Debtor,
								// then Creditor; e.g. an UpdateDebtor reply whose Party table is
								// empty and whose Debtor row has party ID 42 selects party 42
								// after the reload.
								SelectedPartyFID = 0;
								DataTable dtParty = query.DS.Tables["Party"];
								DataTable dtDebtor = query.DS.Tables["Debtor"];
								DataTable dtCreditor = query.DS.Tables["Creditor"];

								if (dtParty != null && dtParty.Rows.Count > 0)
									SelectedPartyFID = dtParty.Rows[0].ToRow().ID;
								else if (dtDebtor != null && dtDebtor.Rows.Count > 0)
									SelectedPartyFID = dtDebtor.Rows[0].ToRow()[TzDebtorFilter.PartyId].IntValue;
								else if (dtCreditor != null && dtCreditor.Rows.Count > 0)
									SelectedPartyFID = dtCreditor.Rows[0].ToRow()[TzCreditorFilter.PartyId].IntValue;
								break;
							}
					}

					GetDataView(true);
				}
			}
		}
	}
}
