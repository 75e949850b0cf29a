/*
 * Provides a button-edit picker over bank accounts. GetData runs the GetBankAccountList query
 * through the client manager and returns the BankAccount table. RefreshDataTable passes that table
 * to the base class through OnRefreshDataTable. InitControl declares the grid columns, the default
 * column and the row key, and trims the button menu. ComboItem builds each list entry from the
 * base text plus the account's name.
 */
namespace PelvaTor
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Data;
    using IxtaVik;
    using PelriDor;

    public class BankAccountButtonEdit : TableButtonEdit
    {
        public bool isMarkMoney = false;
        public bool isMoney = false;

        /// <summary>
        /// Returns null if the query reports any error. On success the table is removed from the
        /// result DataSet before the using blocks dispose both queries, so it comes back detached
        /// from that DataSet.
        /// </summary>
        public DataTable GetData(TzClientManager manager)
        {
            DataTable table;
            using (TzQuery query = new TzQuery(TzCommand.GetBankAccountList))
            {
                using (TzQuery resultQuery = manager.ProcessQuery(query))
                {
                    if (resultQuery.Result != TzCommandError.NoError)
                    {
                        return null;
                    }
                    table = resultQuery.DS.Tables["BankAccount"];
                    resultQuery.DS.Tables.Remove(table);
                }
            }
            return table;
        }

        protected override void InitControl()
        {
            base.InitControl();

            InitializeComponent();

            // At run time, localized text IDs replace the literal button text and caption set by
            // InitializeComponent; in the designer the literals stay.
            if (!DesignMode)
            {
                this.ButtonTextID = 111000; //"Accounts...";
                this.CaptionID = 111001; //"Accounts";
            }
            // Each call passes the field name, a localized header with fallback text, a boolean
            // flag and a width.
            AddColumn("accountCode", TzLocalization.CreateText(7603, "Acc. Code"), true, 55);
            AddColumn("accountName", TzLocalization.CreateText(7618, "Acc. Name"), true, 80);
            AddColumn("bankCode", TzLocalization.CreateText(101207, "Code"), true, 40);
            AddColumn("name", TzLocalization.CreateText(7600, "Name"), true, 170);
            AddColumn("currencyCode", TzLocalization.CreateText(7602, "Curr."), false, 50);
            AddColumn("accountNum", TzLocalization.CreateText(7604, "Acc.#"), false, 60);
            AddColumn("bankName", TzLocalization.CreateText(7601, "Bank Name"), true, 90);
            AddColumn("iban", TzLocalization.CreateText(7605, "Iban"), false, 90);
            AddColumn("bankAccountType", TzLocalization.CreateText(7607, "Type"), false, 90);
            AddColumn("accountBalance", TzLocalization.CreateText(7609, "Curr. Balance"), false, 90);
            DefaultColumn = "accountCode";
            IDColumn = "bankAccountID";

            // Drops the New and Properties entries and their separator from the button's menu, so
            // the picker offers neither action.
            m_Button.Items.Remove(mi_New);
            m_Button.Items.Remove(mi_Properties);
            m_Button.Items.Remove(mi_Separator);
        }

        protected override void DoneControl()
        {
            base.DoneControl();
        }

        /// <summary>
        /// The base refresh always runs first. When AllowRefresh is false, the method returns false
        /// without querying. Otherwise the table, which is null if the query failed, goes to
        /// OnRefreshDataTable, and the method still returns true.
        /// </summary>
        public override bool RefreshDataTable()
        {
            base.RefreshDataTable();

            if (!AllowRefresh)
            {
                return false;
            }

            DataTable table = GetData(TzClient.Manager);
            OnRefreshDataTable(table);
            return true;
        }

        public override void OnGridColumnProcessing(DataGridViewColumn gridColumn)
        {
            base.OnGridColumnProcessing(gridColumn);
            // Only the bank code column is forced to left alignment; the other columns keep the
            // base styling.
            if (gridColumn.Name == "bankCode")
            {
                gridColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
        }

        protected override string ComboItem(int index)
        {
            // With base text "B01" and name "Main", the entry reads "B01 - Main".
            return String.Format("{0} - {1}", base.ComboItem(index), GetValue(index, "name"));
        }

        #region Component Designer generated code
        /// <summary>
        /// These literal values are what the designer shows; InitControl swaps in localized IDs
        /// outside design mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonText = "Accounts...";
            this.ButtonWidth = 89;
            this.ButtonWidthPercent = 40;
            this.Caption = "Accounts";
            this.Name = "TzAccountButtonEdit";
            this.Size = new System.Drawing.Size(224, 22);
        }
        #endregion
    }

}
