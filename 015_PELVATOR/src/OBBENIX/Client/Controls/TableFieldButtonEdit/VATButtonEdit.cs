/*
 * A button-edit control that lists VAT codes fetched through a TableQuery. Its columns are code,
 * description and rate, plus a display-name column when UseDisplayName is set. The constructor
 * sets UseDisplayName before InitControl runs, because column setup and SetData both read it.
 * VATButtonEditSpec is the variant created with display names on.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using PelvaTor.Properties;
using IxtaVik;
using PelriDor;

namespace PelvaTor
{
    public class VATButtonEditSpec : VATButtonEdit
    {
        public VATButtonEditSpec() : base(true)
        { }
    }

    public class VATButtonEdit : TableButtonEdit
    {
        public VATButtonEdit() : this(false)
        { }

        /// <summary>
        /// InitControl runs only after UseDisplayName is set, because it decides the extra column
        /// and DefaultColumn from that flag.
        /// </summary>
        public VATButtonEdit(bool useDisplayName) : base(false) // tue NICHT InitControl aufrufen!
        {
            this.UseDisplayName = useDisplayName;
            InitControl();
        }

        public bool UseDisplayName { get; private set; }

        /// <summary>
        /// Returns null when the query fails. The "VAT" table is taken out of the result's DataSet,
        /// so it outlives the disposed result and can be handed on.
        /// </summary>
        public DataTable GetData(TzClientManager manager)
        {
            using (var query = new TzQuery(TzCommand.TableQuery))
            {
                using (var result = manager.ProcessQuery(query))
                {
                    if (result.Result != TzCommandError.OK)
                        return null;

                    var table = result.DS.Tables["VAT"];
                    result.DS.Tables.Remove(table);
                    return table;
                }
            }
        }

        protected override void SetData(DataTable dt)
        {
            // A TzDataRow for TzTable.VAT is exported into the table when the table is empty, or
            // when its first row does not carry vatID -1.
            if (dt.Rows.Count == 0 || DataRowHelper.GetSafeValue<int>(dt.Rows[0], "vatID", -1) != -1)
            {
                var dr = new TzDataRow(TzTable.VAT);
                dr.ExportToDataRow(dt);
            }

            if (this.UseDisplayName)
                BuildRowsDisplayName(dt);

            base.SetData(dt);
        }

        /// <summary>
        /// Looks up the row by its "code" value and formats it the same way as the combo text.
        /// </summary>
        public string GetDisplayName(string vatCode)
        {
            var index = this.FindIndex("code", vatCode);
            return this.ComboItem(index);
        }

        #region Init control
        protected override void InitControl()
        {
            base.InitControl();

            InitializeComponent();

            if (!DesignMode)
            {
                this.ButtonTextID = 101816;
                this.CaptionID = ButtonTextID;
            }

            this.AddColumn("code", TzLocalization.CreateText(10200, "Code"), true, 20);
            this.AddColumn("description", TzLocalization.CreateText(10206, "Description"), true, 0);
            this.AddColumn("rate", TzLocalization.CreateText(10203, "Rate"), true, 20);
            this.IDColumn = "vatID";

            if (this.UseDisplayName)
            {
                this.AddColumn("name", TzLocalization.Localize("ID_VAT_CONTROL_DISPLAYNAME"), true, 0);
                this.DefaultColumn = "name";
            }
            else
                this.DefaultColumn = "code";

            // Takes the New and Properties entries and their separator out of the button's menu.
            m_Button.Items.Remove(mi_New);
            m_Button.Items.Remove(mi_Properties);
            m_Button.Items.Remove(mi_Separator);
        }
        protected override void DoneControl()
        {
            base.DoneControl();
        }

        protected void BuildRowsDisplayName(DataTable dt)
        {
            if (dt != null)
            {
                if (!dt.Columns.Contains("name"))
                    dt.Columns.Add("name", typeof(string));

                // Each row's name becomes code, a space, the formatted rate and "%"; an empty code
                // gives an empty name.
                foreach (DataRow row in dt.Rows)
                    row["name"] = this.BuildDisplayName(DataRowHelper.GetSafeValue<string>(row, "code", null),
                        DataRowHelper.GetSafeValue<decimal>(row, "rate", 0));
            }
        }

        public override bool RefreshDataTable()
        {
            base.RefreshDataTable();
            // The base refresh always runs. No query is made when refreshing is not allowed.
            if (!AllowRefresh)
                return false; // Refresh nicht erlauben

            DataTable dt = GetData(TzClient.Manager);
            OnRefreshDataTable(dt);

            return true;
        }

        public override void OnGridColumnProcessing(DataGridViewColumn gridColumn)
        {
            base.OnGridColumnProcessing(gridColumn);

            if (gridColumn.Name == "code")
            {
                gridColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
        }

        public override void OnRefreshGrid(TableButtonEditGridView grid)
        {
            base.OnRefreshGrid(grid);
            return;
        }

        protected string BuildDisplayName(string code, decimal rate)
        {
            if (!code.IsEmpty())
                return code + " " + TzFormat.Convert0RateToString(rate, true) + "%";

            return string.Empty;
        }

        /// <summary>
        /// With display names on, the base text is returned as is, because DefaultColumn is then
        /// "name". Otherwise the code is combined with the rate of the same row.
        /// </summary>
        protected override string ComboItem(int index)
        {
            string code = base.ComboItem(index);

            if (UseDisplayName)
                return code;

            var rate = DataRowHelper.GetSafeValue<decimal>(dt.Rows[index], "rate", 0);
            return this.BuildDisplayName(code, rate);
        }

        #endregion

        private void InitializeComponent()
        {
            this.ButtonText = "VATs...";
            this.ButtonWidth = 89;
            this.ButtonWidthPercent = 40;
            this.Caption = "VAT Codes";
            this.Name = "VATButtonEdit";
            this.Size = new System.Drawing.Size(224, 22);

        }
    }
}
