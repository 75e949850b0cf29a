/*
 * Provides a button-edit picker over cost centers. GetData fetches the CostCenter table with the
 * GetCostCenterList query. RefreshDataTable hands that table to the base class. InitControl sets
 * literal texts and size, overrides them with localized IDs at run time, declares three columns
 * and clears the whole drop-down menu. ComboItem joins the code and name, but returns an empty
 * string when both are empty.
 */
namespace PelvaTor
{
    using System.Windows.Forms;
    using System.Data;
    using IxtaVik;
    using PelriDor;

    public class CostCenterButtonEdit : TableButtonEdit
    {
        /// <summary>
        /// Returns null on any query error. Otherwise it removes the table from the result DataSet
        /// before the queries are disposed, so the caller receives it detached.
        /// </summary>
        public DataTable GetData(TzClientManager manager)
        {
            DataTable table;
            using (TzQuery query = new TzQuery(TzCommand.GetCostCenterList))
            {
                using (TzQuery resultQuery = manager.ProcessQuery(query))
                {
                    if (resultQuery.Result != TzCommandError.NoError)
                    {
                        return null;
                    }
                    table = resultQuery.DS.Tables["CostCenter"];
                    resultQuery.DS.Tables.Remove(table);
                }
            }
            return table;
        }

        protected override void InitControl()
        {
            base.InitControl();
            // These literals apply in the designer; outside design mode the IDs below replace the
            // button text and caption.
            this.ButtonText = "Cost centers...";
            this.ButtonWidth = 89;
            this.ButtonWidthPercent = 40;
            this.Caption = "Cost centers";
            this.Name = "TzCostCenterButtonEdit";
            this.Size = new System.Drawing.Size(224, 22);
            if (!DesignMode)
            {
                this.ButtonTextID = 101613; //"Cost Centers...";
                this.CaptionID = 101614;    //"Cost centers";
            }
            AddColumn("code", TzLocalization.CreateText(101615, "Code"), true, 50);
            AddColumn("name", TzLocalization.CreateText(101616, "Name"), true, 200);
            AddColumn("isProject", TzLocalization.CreateText(101715, "Project"), true, 60);
            DefaultColumn = "code";
            IDColumn = "costCenterID";

            // Clears every drop-down entry, leaving the button with no menu items of its own.
            DropDownItems.Clear();
        }

        public override bool RefreshDataTable()
        {
            // The base refresh always runs. A blocked refresh returns false before any query. A
            // failed query still passes null on and returns true.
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
            if (gridColumn.Name == "code")
            {
                gridColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
        }

        protected override string ComboItem(int index)
        {
            string str1 = base.ComboItem(index);
            string str2 = GetValue(index, "name").ToString();
            // A row with no code and no name yields an empty string instead of a lone " - ". If
            // only one part is empty, the separator stays: code "CC1" with an empty name gives
            // "CC1 - ".
            if (str1.IsEmpty() && str2.IsEmpty()) return string.Empty;
            return str1 + " - " + str2;
        }
    }

}
