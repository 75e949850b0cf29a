using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Linq;
using System.Threading.Tasks;
using DradeRia.PaymentOrder;
using PelriDor;
using IxtaVik;
using SelviRel;
using PelvaTor.Features.BC;

namespace PelvaTor {

	/// <summary>
	/// Summary description for BankAccountDVManager.
	/// </summary>
	public class TzBankAccountDVManager: TzDataViewManager {
		#region variables
		TzGridNumberEdit gne_CreditLine;
		TzGridNumberEdit gne_Balance;
		TzGridNumberEdit gne_Disposable;
		TzGridNumberEdit gne_PaymentRun;
		TzGridNumberEdit gne_Available;
		TzFilterTextBox ftb_esrPartyNum;
		TzBankButtonEdit be_Bank;
		TzBankConnectionButtonEdit be_BankConnection;
		TzAccountButtonEdit be_Account;
		TzGridComboBox gcb_BankAccountType;
		TzGridRadioButton radioButton;

		/// <summary>
		/// Column name
		/// </summary>
		const string COL_ESR_PARTYNUM = "esrPartyNum";

		#endregion

		private bool _lockEvents = false;
		private bool _isEsrPaymethodSupported = true;

		/// <summary>
		/// Constructor, use this constructor to call in list package in server
		/// </summary>
		/// <param name="onlyActive"></param>
		public TzBankAccountDVManager(bool onlyActive):base(null,TzDataViewEnum.CreateList,TzDataViewMode.OpenNone,TzDVStateEnum.Normal,false,!onlyActive,true) 
		{
			if(onlyActive) {
				this.DataView.State		= TzDataViewState.ShowCriteria;
				this.DataView[TzBankAccountDataView.IsInactive].CriteriaField.SingleValue	= false;
				this.GetDataView();
			}

		}

		public TzBankAccountDVManager(UI ui,TzDataViewMode mode): base(ui,TzDataViewEnum.CreateList,mode,TzDVStateEnum.Normal,false,true) 
		{
		}

		protected override void InitGrid() {
			base.InitGrid();
			Pane.Name			= "MD_BankAccount_ReadingPane";
			Pane.Caption		= "";
			ReadingItem act = new ReadingItem();
			act.Caption			= "Selected Data";
			act.Height			= 100;
			act.Location		= new Point(6, 8);
			act.Name			= "Selected Data";
			act.SubItems.Add(new ReadingSubItem("name","Name"));
			act.SubItems.Add(new ReadingSubItem("bank","Bank"));
			act.SubItems.Add(new ReadingSubItem("currency","Currency"));
			act.SubItems.Add(new ReadingSubItem("account","Account"));
			act.SubItems.Add(new ReadingSubItem("accountNum","Account Num"));
			act.SubItems.Add(new ReadingSubItem("payType","PayType"));
			act.SubItems.Add(new ReadingSubItem("isDefault","Is Default"));
			act.SubItems.Add(new ReadingSubItem("isInactive","Inactive"));
			act.SubItems.Add(new ReadingSubItem("senderID","Sender ID"));
			act.Width			= 300;
			act.WidthCaption	= 50;
			Pane.Items.Add(act);
		}

		protected override void InitSchema() {
			base.InitSchema();
			TzColumn tcBankAccountName				= new TzColumn("name","Name");
			tcBankAccountName.Width					= 140;
			tcBankAccountName.CaptionID				= 7600;
			this.Schema.Add(TzBankAccountDataView.Name,tcBankAccountName);
			
			this.be_Bank							= new TzBankButtonEdit();
			this.be_Bank.Caption					= "Banks";
			this.be_Bank.EditStyle					= TzButtonEditStyle.DropDown;
			this.be_Bank.ButtonWidth				= 20;
			this.be_Bank.ButtonText					= "...";
			this.be_Bank.FixedButton				= true;
						
			TzColumn tcBankAccountBankId			= new TzColumn("bank","Bank");
			tcBankAccountBankId.Width				= 68;
			tcBankAccountBankId.EditControl			= this.be_Bank;
			tcBankAccountBankId.CaptionID			= 7601;
			this.Schema.Add(TzBankAccountDataView.BankID,tcBankAccountBankId);

			TzColumn tcBankAccountCurrency			= new TzColumn("currency","Currency");
			tcBankAccountCurrency.Width				= 65;
			tcBankAccountCurrency.AllowEdit			= false;
			tcBankAccountCurrency.CaptionID			= 7602;
			this.Schema.Add(TzBankAccountDataView.Currency,tcBankAccountCurrency);
						
			this.be_Account							= new TzAccountButtonEdit();
			this.be_Account.Caption					= "Accounts";
			this.be_Account.EditStyle				= TzButtonEditStyle.DropDown;
			this.be_Account.ButtonWidth				= 20;
			this.be_Account.ButtonText				= "...";
			this.be_Account.FixedButton				= true;

			TzColumn tcBankAccountAccountId			= new TzColumn("account","Account");
			tcBankAccountAccountId.Width			= 68;
			tcBankAccountAccountId.EditControl		= this.be_Account;
			tcBankAccountAccountId.CaptionID		= 7603;
			this.Schema.Add(TzBankAccountDataView.AccountID,tcBankAccountAccountId);

			TzColumn tcBankAccountAccountName		= new TzColumn("accountName","Acc. Name");
			tcBankAccountAccountName.Width			= 80;
			tcBankAccountAccountName.CaptionID		= 7618;
			this.Schema.Add(TzBankAccountDataView.AccountName,tcBankAccountAccountName);

			TzColumn tcBankAccountAccountNum		= new TzColumn("accountNum","Account#");
			tcBankAccountAccountNum.Width			= 78;
			tcBankAccountAccountNum.CaptionID		= 7604;
			this.Schema.Add(TzBankAccountDataView.AccountNm,tcBankAccountAccountNum);

			TzColumn tcBankAccountIban				= new TzColumn("iban","IBAN");
			tcBankAccountIban.Width					= 145;
			tcBankAccountIban.AllowEdit				= true;
			tcBankAccountIban.CaptionID				= 7605;
			this.Schema.Add(TzBankAccountDataView.Iban,tcBankAccountIban);

			TzColumn tcBankAccountAltIban			= new TzColumn("altIban",TzLocalization.Localize("ID_GRID_COL_ALT_IBAN"));
			tcBankAccountAltIban.Width				= 145;
			tcBankAccountAltIban.AllowEdit			= true;
			this.Schema.Add(TzBankAccountDataView.AltIban, tcBankAccountAltIban);

			TzGridNumberEdit tgneCreditLine			= new TzGridNumberEdit();
			tgneCreditLine.InputType				= TzInputType.Decimal;
			tgneCreditLine.DefaultValue				= 0;
			this.gne_CreditLine						= tgneCreditLine;
			TzColumn tcBankAccountCreditLine		= new TzColumn("creditLine","Credit Line");
			tcBankAccountCreditLine.Width			= 68;
			tcBankAccountCreditLine.EditControl		= this.gne_CreditLine;
			tcBankAccountCreditLine.AllowEdit		= true;
			tcBankAccountCreditLine.CaptionID		= 7606;
			tcBankAccountCreditLine.TextAlign		= HorizontalAlignment.Right;
			this.Schema.Add(TzBankAccountDataView.CreditLine,tcBankAccountCreditLine);

			this.gcb_BankAccountType				= new TzGridComboBox();
			TzColumn tcBankAccountBankAccountTypeId	= new TzColumn("bankAccountType","Bank Acc. Type");
			tcBankAccountBankAccountTypeId.Width	= 95;
			tcBankAccountBankAccountTypeId.EditControl	= this.gcb_BankAccountType;
			tcBankAccountBankAccountTypeId.CaptionID	= 7607;
			this.Schema.Add(TzBankAccountDataView.BankAccountTypeID,tcBankAccountBankAccountTypeId);

			this.radioButton						= new TzGridRadioButton();
			TzColumn tcBankAccountIsDefault			= new TzColumn("isDefault","Default");
			tcBankAccountIsDefault.Width			= 68;
			tcBankAccountIsDefault.EditControl		= this.radioButton;
			tcBankAccountIsDefault.CaptionID		= 7608;
			this.Schema.Add(TzBankAccountDataView.IsDefault,tcBankAccountIsDefault);

			TzColumn tcBankAccountIsInactive		= new TzColumn("isInactive","Inactive");					
			tcBankAccountIsInactive.Width			= 80;
			tcBankAccountIsInactive.EditControl		= new TzGridCheckBox();
			tcBankAccountIsInactive.CaptionID		= 21606;
			this.Schema.Add(TzBankAccountDataView.IsInactive,tcBankAccountIsInactive);

			TzGridNumberEdit tgneBalance			= new TzGridNumberEdit();
			tgneBalance.InputType					= TzInputType.Decimal;
			tgneBalance.DefaultValue				= 0;
			this.gne_Balance						= tgneBalance;
			TzColumn tcBankAccountBalance			= new TzColumn("accountBalance","Balance");
			tcBankAccountBalance.AllowEdit			= false;
			tcBankAccountBalance.Width				= 68;
			tcBankAccountBalance.EditControl		= this.gne_Balance;
			tcBankAccountBalance.TextAlign			= HorizontalAlignment.Right;
			tcBankAccountBalance.CaptionID			= 7609;
			this.Schema.Add(TzBankAccountDataView.Balance,tcBankAccountBalance);

			TzGridNumberEdit tgneDisposable			= new TzGridNumberEdit();
			tgneDisposable.InputType				= TzInputType.Decimal;
			tgneDisposable.DefaultValue				= 0;
			this.gne_Disposable						= tgneDisposable;
			TzColumn tcBankAccountDisposable		= new TzColumn("disposable","Disposable");
			tcBankAccountDisposable.AllowEdit		= false;
			tcBankAccountDisposable.Width			= 68;
			tcBankAccountDisposable.EditControl		= this.gne_Disposable;
			tcBankAccountDisposable.TextAlign		= HorizontalAlignment.Right;
			tcBankAccountDisposable.CaptionID		= 7613;
			this.Schema.Add(TzBankAccountDataView.Disposable,tcBankAccountDisposable);

			TzGridNumberEdit tgnePaymentRun			= new TzGridNumberEdit();
			tgnePaymentRun.InputType				= TzInputType.Decimal;
			tgnePaymentRun.DefaultValue				= 0;
			this.gne_PaymentRun						= tgnePaymentRun;
			TzColumn tcBankAccountPaymentRun		= new TzColumn("paymentRun","Payment Run");
			tcBankAccountPaymentRun.AllowEdit		= false;
			tcBankAccountPaymentRun.Width			= 68;
			tcBankAccountPaymentRun.EditControl		= this.gne_PaymentRun;
			tcBankAccountPaymentRun.TextAlign		= HorizontalAlignment.Right;
			tcBankAccountPaymentRun.CaptionID		= 7614;
			this.Schema.Add(TzBankAccountDataView.PaymentRun,tcBankAccountPaymentRun);

			TzGridNumberEdit tgneAvailable			= new TzGridNumberEdit();
			tgneAvailable.InputType					= TzInputType.Decimal;
			tgneAvailable.DefaultValue				= 0;
			this.gne_Available						= tgneAvailable;
			TzColumn tcBankAccountAvailable			= new TzColumn("available","Available");
			tcBankAccountAvailable.Width			= 68;
			tcBankAccountAvailable.EditControl		= this.gne_Available;
			tcBankAccountAvailable.TextAlign		= HorizontalAlignment.Right;
			tcBankAccountAvailable.CaptionID		= 7615;
			this.Schema.Add(TzBankAccountDataView.Available,tcBankAccountAvailable);

			be_BankConnection							= new TzBankConnectionButtonEdit();
			be_BankConnection.Caption					= "Banks Connections Settings";
			be_BankConnection.CaptionID					= 7616;
			be_BankConnection.EditStyle					= TzButtonEditStyle.DropDown;
			be_BankConnection.ButtonWidth				= 20;
			be_BankConnection.ButtonTextID				= 0;
			be_BankConnection.ButtonText				= "...";
			be_BankConnection.FixedButton				= true;

			TzColumn tcBankConnectionSettingsId			= new TzColumn("bankConnection","Bank Connection");
			tcBankConnectionSettingsId.Width			= 120;
			tcBankConnectionSettingsId.EditControl		= this.be_BankConnection;
			tcBankConnectionSettingsId.CaptionID		= 7617;
			tcBankConnectionSettingsId.AllowEdit		= netClient.Access(TzAccessArea.MD_BankConnectionSettings, TzAccessMethod.ACCEPT_ALL);
			this.Schema.Add(TzBankAccountDataView.BankConnectionID,tcBankConnectionSettingsId);

			TzColumn tcSenderID							= new TzColumn("senderID", "Sender ID");
			tcSenderID.Width							= 100;
			tcSenderID.CaptionID						= 7621;
			this.Schema.Add(TzBankAccountDataView.SenderID, tcSenderID);

			// Public settings
			TzGridButton publicSettingsGridEdit  = new TzGridButton();
			publicSettingsGridEdit.Click	     += new EventHandler(be_PublicSettings_Click);
			publicSettingsGridEdit.Alignment	 = StringAlignment.Center;
			publicSettingsGridEdit.Text			 = TzLocalization.Localize("ID_BANK_SETTINGS");

			TzColumn tcPublicSettings			 = new TzColumn("publicSettings", TzLocalization.Localize("ID_BANK_SETTINGS"))
			{
				Width		= 120,
				TextAlign	= HorizontalAlignment.Center,
				EditControl = publicSettingsGridEdit
			};
			this.Schema.Add(TzBankAccountDataView.PublicSettings, tcPublicSettings);

			_isEsrPaymethodSupported = true;
			if (_isEsrPaymethodSupported)
			{
				ftb_esrPartyNum = new TzFilterTextBox();
				ftb_esrPartyNum.Filter = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
				TzColumn tcBankAccountEsrPartyNm = new TzColumn(COL_ESR_PARTYNUM, "ESR Party#");
				tcBankAccountEsrPartyNm.Width = 145;
				tcBankAccountEsrPartyNm.AllowEdit = true;
				tcBankAccountEsrPartyNm.EditControl = this.ftb_esrPartyNum;
				ftb_esrPartyNum.MaxLength = 9;
				tcBankAccountEsrPartyNm.CaptionID = 7610;
				this.Schema.Add(TzBankAccountDataView.EsrPartyNm, tcBankAccountEsrPartyNm);
			}
			TzColumn warning                       = new TzColumn("hasWarning", TzLocalization.Localize("ID_HAS_BA_WARNINGS"));
			warning.Width							= 100;
			warning.EditControl						= new TzGridCheckBox();
			warning.AllowEdit						= false;
			this.Schema.Add(TzBankAccountDataView.CheckForErrors, warning);
		}

		protected override void OnSelectedRowChanged(TzRow row) {
			TzDataRow dr = null;
			TzDataRow dbBank = null;
			TzDataRow drAccount = null;
			TzDataRow drBankAccountType = null;
		
			if(row != null && row != this.Grid.RowNew && row != this.Grid.RowSearch ) {
				dr = row.Tag as TzDataRow;
				dbBank = row["bank"].Value as TzDataRow;
				drAccount = row["account"].Value as TzDataRow;
				drBankAccountType = row["bankAccountType"].Value as TzDataRow;
			}
			else {
				dr = new TzDataRow(TzTable.BankAccount);
				dbBank = new TzDataRow(TzTable.Bank);
				drAccount = new TzDataRow(TzTable.Account);
				drBankAccountType = new TzDataRow(TzTable.ResBankAccountType);
			}
			this.Pane.Caption = "Bank Account Number: " + dr[TzBankAccountFilter.AccountNm].StringTrimValue;
			this.Pane.Items["Selected Data"].SubItems["name"].Value = dr[TzBankAccountFilter.AccountName].StringTrimValue;
			this.Pane.Items["Selected Data"].SubItems["accountNum"].Value = dr[TzBankAccountFilter.AccountNm].StringTrimValue;
			this.Pane.Items["Selected Data"].SubItems["isDefault"].Value = dr[TzBankAccountFrnFilter.IsDefault].StringTrimValue;
			this.Pane.Items["Selected Data"].SubItems["bank"].Value = dbBank[TzBankFilter.Bank].StringTrimValue;
			this.Pane.Items["Selected Data"].SubItems["account"].Value = drAccount[TzAccountFrnFilter.AccountNm].StringTrimValue;
			this.Pane.Items["Selected Data"].SubItems["currency"].Value = drAccount[TzAccountFrnFilter.CurrencyCode].StringTrimValue;
			this.Pane.Items["Selected Data"].SubItems["payType"].Value = drBankAccountType[TzBankAccountTypeFilter.LocName].StringTrimValue;
			this.Pane.Items["Selected Data"].SubItems["isInactive"].Value = dr[TzBankAccountFilter.IsInactive].StringTrimValue;
			this.Pane.Items["Selected Data"].SubItems["senderID"].Value = dr[TzBankAccountFilter.SenderID].StringTrimValue;
		}

		public override void FillSchema(DataSet ds) {
			base.FillSchema(ds);
			if(this.Grid != null) {
				TzDataTable dt				= new TzDataTable(ds.Tables["Account"]);
				TzDataTable dtBank			= new TzDataTable(ds.Tables["Bank"]);
				TzDataTable dtBankAccountType	= new TzDataTable(ds.Tables["BankAccountType"]);
				TzDataTable dtBCSettings	= new TzDataTable(ds.Tables["BankConnectionSettings"]);

				this.be_Bank.ImportFromTable(dtBank);
				this.Grid.RowNew["bank"].Value			= this.be_Bank.DefaultValue;
				this.be_Account.ImportFromTable(dt);
				this.Grid.RowNew["account"].Value		= this.be_Account.DefaultValue;
				this.gcb_BankAccountType.Items.Clear();
				foreach(TzDataRow dr in dtBankAccountType.Rows) {
					dr.ToStringMethod					= BankAccountTypeToString;
					this.gcb_BankAccountType.Items.Add(dr);
				}
				this.gcb_BankAccountType.DefaultValue	= this.gcb_BankAccountType.Items[0];
				this.Grid.RowNew["bankAccountType"].Value	= this.gcb_BankAccountType.DefaultValue;
				this.be_BankConnection.ImportFromTable(dtBCSettings);
				this.Grid.RowNew["bankConnection"].Value	= this.be_BankConnection.DefaultValue;
			}
		}

		public override TzQuery GetQuery() {
			return new TzQuery(this,TzCommand.GetDataView);
		}


		public override void FillData(DataSet ds) {
			base.FillData(ds);
			DataTable dataTable		= ds.Tables["BankAccount"];
			TzRow gridRow			= null;

			this.Grid.BeginUpdate();
			this.Grid.ClearRows();

			ArrayList rows			= new ArrayList(dataTable.Rows.Count);
			foreach(DataRow dataRow in dataTable.Rows) {
				TzBankAccountDataRow bankAccountInfo	= new TzBankAccountDataRow();
				bankAccountInfo.Import(dataRow);
				gridRow						= this.Grid.NewRow();
				this.FillRow(gridRow,bankAccountInfo);
				rows.Add(gridRow);
			}
			this.Grid.Rows.AddRange(rows);
			this.Grid.EndUpdate();			
			this.Grid.SelectFirstRow();
		}

		public override void NewRow(GridEventArgs args,TzRow row) {
			TzDataRow accountInfo					= new TzDataRow(TzTable.BankAccount);
			accountInfo[TzBankAccountFilter.AccountNm].Value	= Convert.ToString(row["accountNum"].Value).Trim();
			accountInfo[TzBankAccountFilter.Iban].Value		= Convert.ToString(row["iban"].Value).Trim();
			accountInfo[TzBankAccountFilter.AltIban].Value	= Convert.ToString(row["altIban"].Value).Trim();

			if (this._isEsrPaymethodSupported)
			{
				accountInfo[TzBankAccountFilter.EsrPartyNm].Value = Convert.ToString(row[COL_ESR_PARTYNUM].Value).Trim();
			}

			accountInfo[TzBankAccountFilter.CreditLine].Value	= Convert.ToDecimal(row["creditLine"].Value);
			accountInfo[TzBankAccountFilter.IsInactive].Value = Convert.ToBoolean(row["isInactive"].Value);
			accountInfo[TzBankAccountFilter.SenderID].Value     = Convert.ToString(row["senderID"].Value);

			TzDataRow drBank								= row["bank"].Value as TzDataRow;
			accountInfo[TzBankAccountFilter.BankID].Value	= drBank.PKey.IntValue;

			TzDataRow drSettings									= row["bankConnection"].Value as TzDataRow;
			accountInfo[TzBankAccountFilter.BankConnectionID].Value	= drSettings.ID;

			//It seems the roundtrip with the database removes the trailing spaces which is why these ways work. 
			//We might be better off by not removing the trailing spaces.

			TzDataRow drAccount								= row["account"].Value as TzDataRow;
			accountInfo[TzBankAccountFilter.AccountID].Value	= drAccount.ID;
			accountInfo[TzBankAccountFrnFilter.AccountLongNm].Value	= drAccount[TzAccountFrnFilter.AccountNm].StringValue;
			accountInfo[TzBankAccountFrnFilter.CurrencyCode].Value	= drAccount[TzAccountFrnFilter.CurrencyCode].StringTrimValue;
			row["currency"].Value							= drAccount[TzAccountFrnFilter.CurrencyCode].StringTrimValue;

			TzDataRow drBankAccountType							= row["bankAccountType"].Value as TzDataRow;
			accountInfo[TzBankAccountFilter.BankAccountTypeID].Value	= drBankAccountType.PKey.IntValue;
      
			if(row["name"].StringTrimValue == "") 
			{
				accountInfo[TzBankAccountFilter.AccountName].Value    = this.CreateBankAccountName(row);
			} else {
				accountInfo[TzBankAccountFilter.AccountName].Value    = row["name"].StringTrimValue;
			}

			using(TzQuery query			= new TzQuery(this,TzCommand.InsertDataView)) {
				query.DS.Tables.Add(accountInfo.ExportToDataTable());
				using(TzQuery response	= TzClient.Manager.ProcessQuery(query)) {
					if(response.Result != TzCommandError.None) {
						args.Cancel		= true;
					}
					else {
						TzDataTable dtResponse	= new TzDataTable(response.DS.Tables["BankAccount"]);
						accountInfo				= dtResponse.Rows[0];
						this.FillRow(row,accountInfo);
					}
				}
			}

			base.NewRow(args,row);
		}

		public override void SaveRow(GridEventArgs args, TzRow row, string columnName) {
			TzDataRow accountInfo					= row.Tag as TzDataRow;
			accountInfo["accountNum"].Value	= Convert.ToString(row["accountNum"].Value).Trim();

			if (this._isEsrPaymethodSupported)
			{
				accountInfo[COL_ESR_PARTYNUM].Value = Convert.ToString(row[COL_ESR_PARTYNUM].Value).Trim();
			}

			accountInfo["creditLine"].Value	= Convert.ToDecimal(row["creditLine"].Value);
			accountInfo["isInactive"].Value	= Convert.ToBoolean(row["isInactive"].Value);
			accountInfo["senderID"].Value     = Convert.ToString(row["senderID"].Value);

			//The IBAN# could and should be saved in the correct format. The TzTextBox will complain if tried to save
			//changes in it where those user changes don't match the TzInputType.
			string iban					= Convert.ToString(row["iban"].Value).Trim();
			iban						= Regex.Replace(iban,@"\s","").ToUpper();
			accountInfo["iban"].Value		= iban;
			row["iban"].Value			= iban;

			accountInfo["altIban"].Value	= Convert.ToString(row["altIban"].Value);
			accountInfo["name"].Value		= Convert.ToString(row["name"].Value).Trim();

			TzDataRow drBank							= row["bank"].Value as TzDataRow;
			accountInfo["bankFID"].Value		= drBank["bankID"].IntValue;

			TzDataRow drBankConnection					= row["bankConnection"].Value as TzDataRow;
			accountInfo["bankConnectionSettingsFID"].Value	= drBankConnection["bankConnectionSettingsID"].IntValue;

			//It seems the roundtrip with the database removes the trailing spaces which is why these ways work. 
			//We might be better off by not removing the trailing spaces.
			TzDataRow drAccount							= row["account"].Value as TzDataRow;
			accountInfo[TzBankAccountFilter.AccountID].Value	= drAccount.ID;
			accountInfo[TzBankAccountFrnFilter.AccountLongNm].Value	= drAccount[TzAccountFrnFilter.AccountNm].StringValue;
			accountInfo[TzBankAccountFrnFilter.CurrencyCode].Value	= drAccount[TzAccountFrnFilter.CurrencyCode].StringTrimValue;
			row["currency"].Value						= drAccount[TzAccountFrnFilter.CurrencyCode].StringTrimValue;

			TzDataRow drBankAccountTypeEx					= row["bankAccountType"].Value as TzDataRow;
			accountInfo["bankAccountTypeFID"].Value		= drBankAccountTypeEx["bankAccountTypeID"].IntValue;

			bool checkForErrors			= (columnName == "iban" && accountInfo["iban"].StringTrimValue != string.Empty);
			using(TzQuery query			= new TzQuery(this,TzCommand.InsertDataView)) {
				query.DS.Tables.Add(accountInfo.ExportToDataTable());
				using(TzQuery response	= TzClient.Manager.ProcessQuery(query)) {
					if(response.Result != TzCommandError.None) {
						args.Cancel		= true;
						return;
					}

					DataTable dtResponse			= response.DS.Tables["BankAccount"];
					accountInfo						= new TzDataRow(dtResponse.Rows[0]);							

					string responseIban				= Convert.ToString(dtResponse.Rows[0]["iban"]);
					int bankID						= Convert.ToInt32(dtResponse.Rows[0]["bankFID"]);

					if(checkForErrors) {
						if(responseIban == string.Empty) { 
							MessageBox.Show(this.GridPane, TzLocalization.CreateText(7611, "Incorrect IBAN#"),
								TzLocalization.CreateText(520040, "Warning"),
								MessageBoxButtons.OK,MessageBoxIcon.Warning);
							args.Cancel				= true;
							return;
						}
						if(bankID == -1) {
							MessageBox.Show(this.GridPane, TzLocalization.CreateText(7612, "Bank not found"),
								TzLocalization.CreateText(520040, "Warning"),
								MessageBoxButtons.OK,MessageBoxIcon.Warning);
							return;
						}
					}

					row["hasWarning"].Value			= accountInfo[TzBankAccountFrnFilter.HasWarning].BooleanValue;
					if(row.Tag != null) {
						((TzDataRow)row.Tag)[TzBankAccountFrnFilter.AccountID].Value	= accountInfo[TzBankAccountFrnFilter.AccountID].Value;
					}

					// Reget the bank from cache because this bank could have add the new info about country.
					foreach(TzRow tmp in this.be_Bank.Items) {
						TzDataRow tmpdr				= (TzDataRow)tmp.Tag;
						if(tmpdr.ID == bankID) {
							row["bank"].Value		= tmpdr;
							return;
						}
					}
				}
			}

		}

		public override void DefaultRow(GridEventArgs args,TzRow row,string columnName) {
			TzDataRow drDefault					= row.Tag as TzDataRow;
			if(!drDefault["isDefault"].BooleanValue) {
				TzQuery query						= new TzQuery(this,TzCommand.SetDefault);

				DataTable dtParams					= query.DS.Tables.Add("IsDefault");
				dtParams.Columns.Add("defEnum",typeof(System.Int32));
				dtParams.Columns.Add("defTable",typeof(System.Int32));
				dtParams.Columns.Add("defValue",typeof(System.Int32));

				DataRow drParams					= dtParams.NewRow();
				drParams["defEnum"]					= 5;
				drParams["defTable"]				= 47;
				drParams["defValue"]				= drDefault.PKey.IntValue;
				dtParams.Rows.Add(drParams);

				TzQuery response					= TzClient.Manager.ProcessQuery(query);
				if (response.Result != TzCommandError.None) {
					args.Cancel						= true;
				} 
				else {
					foreach(TzRow tmpRow in this.Grid.Rows) {
						if(tmpRow != row) {
							TzDataRow	tmpDr		= tmpRow.Tag as TzDataRow;
							if(tmpDr["isDefault"].BooleanValue ) {
								tmpDr["isDefault"].Value	= false;
								tmpRow[columnName].Value						= false;
							}
						}
					}
					row[columnName].Value			= true;
					drDefault["isDefault"].Value	= true;
				}
				query.Dispose();
				response.Dispose();
			}
		}

		public override void DeleteRows(GridRowsEventArgs args, TzRow[] rows) {
			args.Cancel		= TzDataViewManager.RemoveRows(rows,TzCommand.DeleteDataView);
			base.DeleteRows(args, rows);
		}

		private void FillRow(TzRow gridRow, TzDataRow bankAccountInfo) {
			TzDataRow drBC							= null;
			TzDataRow drBank						= null;
			if(bankAccountInfo["bankFID"].IntValue != -1) {
				foreach(TzRow bb in this.be_Bank.Items) {
					TzDataRow dr					= bb.Tag as TzDataRow;
					if(dr["bankID"].IntValue == bankAccountInfo["bankFID"].IntValue) {
						drBank						= dr;
						break;
					}
				}
				if(drBank == null) {
					throw new Exception("bankFID: " + bankAccountInfo["bankFID"].IntValue.ToString() + " not found");
				}
			} else {
				drBank									= this.be_Bank.DefaultValue as TzDataRow;
			}
			if(bankAccountInfo["bankConnectionSettingsFID"].IntValue != -1) {
				foreach(TzRow bc in this.be_BankConnection.Items) {
					TzDataRow	dr					= bc.Tag as TzDataRow;
					if(dr["bankConnectionSettingsID"].IntValue == bankAccountInfo["bankConnectionSettingsFID"].IntValue) {
						drBC				= dr;
						break;
					}
				}
				if(drBC == null) {
					throw new Exception("bankConnectionSettingsFID: " + bankAccountInfo["bankConnectionSettingsFID"].IntValue.ToString() + " not found");
				}
			} else {
				drBC									= this.be_BankConnection.DefaultValue as TzDataRow;
			}
			TzDataRow drAccount						= null;
			if(bankAccountInfo[TzBankAccountFilter.AccountID].IntValue != -1) {
				foreach(TzRow bb in this.be_Account.Items) {
					TzDataRow dr					= bb.Tag as TzDataRow;
					if(dr.PKey.IntValue == bankAccountInfo[TzBankAccountFilter.AccountID].IntValue) {
						drAccount					= dr;
						break;
					}
				}
				if(drAccount == null) {
					throw new Exception("accountFID: " + bankAccountInfo[TzBankAccountFilter.AccountID].IntValue.ToString() + " not found");
				}
			} else {
				drAccount								= this.be_Account.DefaultValue as TzDataRow;
			}
			TzDataRow drBankAccountType			= null;
			if(bankAccountInfo[TzBankAccountFilter.BankAccountTypeID].IntValue != -1) {
				foreach(TzDataRow dr in this.gcb_BankAccountType.Items) {
					if(dr.PKey.IntValue == bankAccountInfo[TzBankAccountFilter.BankAccountTypeID].IntValue) {
						drBankAccountType			= dr;
						break;
					}
				}
				if(drBankAccountType == null) {
					throw new Exception("bankAccountTypeFID: " + bankAccountInfo[TzBankAccountFilter.BankAccountTypeID].IntValue.ToString() + " not found");
				}
			} else {
				drBankAccountType=new TzDataRow(TzTable.ResBankAccountType);
				bankAccountInfo.ToStringMethod=BankAccountTypeToString;
			}
			gridRow.Tag								= bankAccountInfo;
			gridRow["name"].Value					= bankAccountInfo["name"].StringTrimValue;
			gridRow["accountNum"].Value				= bankAccountInfo["accountNum"].StringTrimValue;
			gridRow["iban"].Value					= bankAccountInfo["iban"].StringTrimValue;
			gridRow["altIban"].Value				= bankAccountInfo["altIban"].StringTrimValue;

			if (this._isEsrPaymethodSupported)
			{
				gridRow[COL_ESR_PARTYNUM].Value = bankAccountInfo[COL_ESR_PARTYNUM].StringTrimValue;
			}

			gridRow["creditLine"].Value				= bankAccountInfo["creditLine"].DecimalValue;
			gridRow["isDefault"].Value				= bankAccountInfo["isDefault"].BooleanValue;
			gridRow["isInactive"].Value				= bankAccountInfo[TzBankAccountFilter.IsInactive].BooleanValue;
			gridRow["senderID"].Value               = bankAccountInfo["senderID"].StringTrimValue;
			gridRow["accountBalance"].Value			= bankAccountInfo["accountBalance"].DecimalValue;
			gridRow["disposable"].Value				= bankAccountInfo["disposable"].DecimalValue;
			gridRow["paymentRun"].Value				= bankAccountInfo["paymentRun"].DecimalValue;
			gridRow["available"].Value				= bankAccountInfo["available"].DecimalValue;
			gridRow["creditLine"].ForeColor			= Color.Blue;
			gridRow["accountBalance"].ForeColor		= Color.Blue;
			gridRow["disposable"].ForeColor			= Color.Blue;
			gridRow["paymentRun"].ForeColor			= Color.Blue;
			gridRow["available"].ForeColor			= Color.Blue;

			gridRow["bank"].Value					= drBank;
			gridRow["account"].Value				= drAccount;
			gridRow["accountName"].Value			= drAccount[TzAccountFrnFilter.AccountName].StringTrimValue;
			gridRow["bankConnection"].Value			= drBC;
			gridRow["currency"].Value				= drAccount["currencyCode"].StringTrimValue;
			gridRow["bankAccountType"].Value		= drBankAccountType;
			gridRow["hasWarning"].Value				= bankAccountInfo[TzBankAccountFrnFilter.HasWarning].BooleanValue;

		}

		private string CreateBankAccountName(TzRow row) {
			string ret = string.Empty;
			TzDataRow dr = row["account"].Value as TzDataRow;
			if(dr != null) {
				ret += dr[TzAccountFrnFilter.AccountName].StringTrimValue + "-" + dr[TzAccountFrnFilter.AccountNm].StringTrimValue + "-" + dr[TzAccountFrnFilter.CurrencyCode].StringTrimValue;
			}
			return ret;
		}

		private string BankAccountTypeToString(TzDataRow row) {
			return row["locName"].StringTrimValue;
		}

		/// <summary>
		/// Call the form to make the public setup for bank accounts
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void be_PublicSettings_Click(object sender, EventArgs e)
		{
			TzDataRow dr = this.Grid.SelectedRow?.Tag as TzDataRow;
			if (dr == null || this._lockEvents)
			{
				return;
			}
			try
			{
				this._lockEvents = true;

				Application.DoEvents();
				await Task.Yield();

				using (FormBankPublicSettings form = new FormBankPublicSettings())
				{
					if (form.ShowDialog(System.Windows.Forms.Form.ActiveForm, dr))
					{
						PublicSettings settings = form.GetSettings();
						using (TzQuery sendQuery = new TzQuery(this, TzCommand.BankPublicSettings))
						{
							TzDataRow drBankAccount   = new TzDataRow(TzTable.BankAccount);
							drBankAccount[TzBankAccountFilter.BankAccountID].Value = dr[TzBankAccountFilter.BankAccountID].IntValue;
							drBankAccount[TzBankAccountFilter.PublicSettings].Value = PublicSettingsSerializer.Serialize(settings);
							sendQuery.DS.Tables.Add(drBankAccount.ExportToDataTable());

							using (TzQuery resendQuery = await TzClient.Manager.TaskQuery(sendQuery))
							{
								if (this.disposed || resendQuery.Result != TzCommandError.None)
								{
									return;
								}
								dr[TzBankAccountFilter.PublicSettings].Value = drBankAccount[TzBankAccountFilter.PublicSettings].Value;
								this.GetDataView();
							}
						}
					}
				}
			}
			finally
			{
				this._lockEvents = false;
			}
		}
	}
}
