/*
 * A button-edit control that lists pay methods with their GL account details in seven columns.
 * InitControl defines the columns, and name, account code and account name are searchable. Both
 * ImportFromTable overloads clear the list and set DefaultValue to a fresh PayMethod. They then
 * convert each source row to a PayMethod and pass it to NewItem(PayMethod). NewItem maps the
 * pay-method fields into the row cells and hides balance cells as the record's hidden flags
 * require.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using ObbenixEnums;
using IxtaVik;
using PelriDor;
using DradaVel;

namespace PelvaTor
{
	/// <summary>
	/// Represents the new <see cref="TzGLAccountButtonEdit"/> class.
	/// </summary>
    public class TzGLAccountButtonEdit : TzButtonEdit
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="TzGLAccountButtonEdit"/> class.
        /// </summary>
        public TzGLAccountButtonEdit() 
            : base()
        {
        }
        #endregion

        #region Overrides
        protected override void InitControl()
        {
            base.InitControl();

            // Runs after base.InitControl, so the texts, widths and size set there override base
            // defaults.
            InitializeComponent();

            BeginUpdate();
            Grid.Name = "GLAccountButtonEditGrid";

            // Column order matters: DefaultColumnIndex 1 below refers to the second column added,
            // accountCode.
            Columns.Clear();
            TzColumn col = new TzColumn("name", "Name");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 100;
            col.CaptionID = 107002;

            Columns.Add(col, -1);
            AddSearchColumn(col);

            col = new TzColumn("accountCode", "Code");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Center;
            col.Visible = true;
            col.Width = 50;
            col.CaptionID = 107003;
            
            Columns.Add(col, -1);
            AddSearchColumn(col);

            col = new TzColumn("accountName", "Acc.");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 200;
            col.CaptionID = 107004;
            
            Columns.Add(col, -1);
            AddSearchColumn(col);

            col = new TzColumn("currencyCode", "Curr.");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Center;
            col.Visible = true;
            col.Width = 50;
            col.CaptionID = 107005;

            Columns.Add(col, -1);

            col = new TzColumn("accTypeName", "Type");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Left;
            col.Visible = true;
            col.Width = 70;
            col.CaptionID = 107006;
            
            Columns.Add(col, -1);

            // Each money column gets its own TzGridNumberEdit instance instead of sharing one
            // editor.
            TzGridNumberEdit gne = new TzGridNumberEdit();
            gne.InputType = TzInputType.MONEY;

            col = new TzColumn("balance", "Balance");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Right;
            col.Visible = true;
            col.Width = 80;
            col.CaptionID = 107007;
            col.EditControl = gne;

            Columns.Add(col, -1);

            TzGridNumberEdit gne2 = new TzGridNumberEdit();
            gne2.InputType = TzInputType.MONEY;

            col = new TzColumn("balanceFC", "Balance FC");
            col.AllowEdit = true;
            col.AllowResize = true;
            col.AllowSort = true;
            col.TextAlign = HorizontalAlignment.Right;
            col.Visible = true;
            col.Width = 80;
            // Currency, type and both balance columns are not added as search columns.
            col.CaptionID = 35013; // BalanceFC;
            col.EditControl = gne2;

            Columns.Add(col, -1);
            
            EndUpdate();

            // Index 1 is accountCode, because name was added first.
            DefaultColumnIndex = 1;
        }

        protected override void DoneControl()
        {
            base.DoneControl();
        }

        public override void ImportFromTable(DataTable dt)
        {
            BeginUpdate();
            Clear();

            // An empty PayMethod becomes the control's DefaultValue each time the list is
            // reloaded.
            PayMethod dr = new PayMethod();

            DefaultValue = dr;

            // Items are collected first and added with one AddRange inside BeginUpdate/EndUpdate.
            ArrayList rArr = new ArrayList();

            foreach(DataRow row in dt.Rows)
            {
                PayMethod p = new PayMethod();
                // The DataRow overload of Import takes an extra false argument, which the
                // TzDataRow overload below does not.
                p.Import(row, false);

                TzRow item = NewItem(p);

                rArr.Add(item);
            }
            Items.AddRange(rArr);
            EndUpdate();
        }

        /// <summary>
        /// Same steps as the DataTable overload, but the rows are already TzDataRow and Import
        /// takes just the row.
        /// </summary>
        public override void ImportFromTable(TzDataTable dt)
        {
            BeginUpdate();
            Clear();

            PayMethod dr = new PayMethod();

            DefaultValue = dr;

            ArrayList rArr = new ArrayList();

            foreach (TzDataRow row in dt.Rows)
            {
                PayMethod p = new PayMethod();
                p.Import(row);

                TzRow item = NewItem(p);

                rArr.Add(item);
            }
            Items.AddRange(rArr);
            EndUpdate();
        }

        /// <summary>
        /// Builds one grid row from a pay method: text fields are trimmed strings, the balances are
        /// decimals, and the whole PayMethod goes into Tag.
        /// </summary>
        public TzRow NewItem(PayMethod dr)
        {
            TzRow row = NewItem();
            row["name"].Value = dr[TzPayMethodFilter.NAME].StringTrimValue;
            row["accountCode"].Value = dr[TzPayMethodFrnFilter.ACCOUNT_CODE].StringTrimValue;
            row["accountName"].Value = dr[TzPayMethodFrnFilter.ACCOUNT_NAME].StringTrimValue;
            row["currencyCode"].Value = dr[TzPayMethodFrnFilter.CURRENCY_CODE].StringTrimValue;
            row["accTypeName"].Value = dr[TzPayMethodFrnFilter.ACCTYPE_NAME].StringTrimValue;
            row["balance"].Value = dr[TzPayMethodFrnFilter.ACCOUNT_BALANCE].DecimalValue;
            row["balanceFC"].Value = dr[TzPayMethodFrnFilter.ACCOUNT_BALANCEFC].DecimalValue;
            // HIDDEN hides both balance cells, while HIDDEN_FC hides only the foreign-currency
            // one. For example, HIDDEN false and HIDDEN_FC true shows balance and hides balanceFC;
            // HIDDEN true hides both whatever HIDDEN_FC is.
            row["balance"].Visible = !dr[TzPayMethodFrnFilter.HIDDEN].BooleanValue;
            row["balanceFC"].Visible = !dr[TzPayMethodFrnFilter.HIDDEN_FC].BooleanValue && !dr[TzPayMethodFrnFilter.HIDDEN].BooleanValue;
            // Callers get the source PayMethod back from the selected item's Tag.
            row.Tag = dr;

            return row;
        }
        #endregion 
        #region InitializeComponent
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonText = "GL Accounts";
            this.ButtonWidth = 86;
            this.ButtonWidthPercent = 45;
            this.Caption = "GL Accounts";
            this.Name = "TzGLAccountButtonEdit";
            this.Size = new System.Drawing.Size(192, 20);
        }
        #endregion
    }
}
