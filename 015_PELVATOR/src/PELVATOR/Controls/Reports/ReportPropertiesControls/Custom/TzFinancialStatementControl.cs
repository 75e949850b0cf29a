/*
 * Lets the user edit the settings of a financial statement report and stores them back into a
 * one-row report filter table. LoadFilter keeps that table as dtFilter and ties each editor
 * control to one of its columns through AddBinding, so every later edit is written straight into
 * the row. The eight detail grids hold table data that is turned into a DataSet and then into a
 * string in the "tables" column by GetTablesDataSet and GetTablesDS, and read back by SetTableDS
 * and FillGrid. The dataBindings dictionary is shared by SaveFilter and by the XML load and save
 * buttons, which copy only bound fields. The account list filtered by SetCOA must be in place
 * before grids or account pickers resolve any account codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TelbeNix;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Controls.Reports.ReportPropertiesControls.Custom
{
#pragma warning disable SA1101 // Prefix local calls with this
    public partial class TzFinancialStatementControl : UserControl
    {
        /// <summary>
        /// Expects a filter table with at least one row whose coaFID column holds an int and whose
        /// tables column holds a string, because both are read from row 0 with direct casts. The
        /// steps run in a fixed order: the account source is stored and filtered by SetCOA first,
        /// so that the grids filled by SetTableDS and the account pickers bound below can find
        /// their codes in it.
        /// </summary>
        public void LoadFilter(DataTable dtReportFilter, DataTable dtCOATreeViewFilter, Panel coaOptionsPanel)
        {
            // A fresh dictionary is made for each load; AddBinding uses Dictionary.Add, so binding
            // the same field name twice in one load throws.
            this.dataBindings = new Dictionary<string, Control>();
            this.dtFilter = dtReportFilter;

            // The caller's chart-of-accounts options panel takes the place of whatever was hosted
            // before and is stretched to fill the area.
            this.report_options.Controls.Clear();
            this.report_options.Controls.Add(coaOptionsPanel);
            coaOptionsPanel.Dock = DockStyle.Fill;

            this.dtCOATreeViewFilter = dtCOATreeViewFilter;
            // Must come after dtCOATreeViewFilter is set, since SetCOA returns without doing
            // anything while that table is null.
            this.SetCOA((int)dtReportFilter.Rows[0]["coaFID"]);
            // Passing true also restores the currency and chart tree tables, if the stored string
            // has them.
            this.SetTableDS((string)dtReportFilter.Rows[0]["tables"], true);

            // Each account picker is paired with a read-only text box that shows the balance of
            // the selected account, while the filter column stores only the account code.
            this.AddBinding(this.be_profitCFAccount, this.tb_profitCFAccount_Balance, "profitCFCode");
            this.AddBinding(this.be_annualPFAccount, this.tb_annualPFAccount_Balance, "annualCode");
            this.AddBinding(this.be_LegalReserve, this.tb_legalReserve, "legalReserveCode");
            this.AddBinding(this.be_FreeReserve, this.tb_freeReserve, "freeReserveCode");
            // The overload chosen depends on the control type, and each overload casts the stored
            // value to the type its control needs, so a column holding DBNull or a value of
            // another type throws here.
            this.AddBinding(this.dt_Dividend, "dividentDate");
            this.AddBinding(this.tb_dividend, "dividentAmount");

            this.AddBinding(this.tb_CoverPageClient, "client");
            this.AddBinding(this.tb_CoverPageJobTitle1, "role1Text");
            this.AddBinding(this.tb_CoverPageJobName1, "name1Text");
            this.AddBinding(this.tb_CoverPageJobTitle2, "role2Text");
            this.AddBinding(this.tb_CoverPageJobName2, "name2Text");
            this.AddBinding(this.tb_BalanceTitle, "balanceTitleText");
            this.AddBinding(this.tb_IncomeTitle, "incomeTitleText");
            this.AddBinding(this.tb_AppendixTitle, "appendixText");

            this.AddBinding(this.chb_PrinciplesVisible, "isPrinciplesVisible");
            this.AddBinding(this.tb_PrinciplesTitle, "principlesText");
            this.AddBinding(this.tb_PrinciplesComments, "principlesComments");
            this.AddBinding(this.chb_BreakdownVisible, "isBreakDownVisible");
            this.AddBinding(this.tb_BreakdownTitle, "breakdownText");
            this.AddBinding(this.tb_BreakdownComments, "breakdownComments");
            this.AddBinding(this.tb_InventoriesTitle, "breakdownInventoriesText");
            this.AddBinding(this.tb_BreakdownPropertiesAndEquipmentTitle, "breakdownPropertiesAndEquipmentText");
            this.AddBinding(this.tb_BreakdownAccrualsTitle, "breakdownAccrualsText");
            this.AddBinding(this.tb_BreakdownOperatingExpensesTitle, "breakdownOperatingExpensesText");
            this.AddBinding(this.chb_ExplanationsVisible, "isExplanationsVisible");
            this.AddBinding(this.tb_ExplanationsTitle, "explanationsText");
            this.AddBinding(this.tb_ExplanationsComments, "explanationsComments");
            this.AddBinding(this.chb_ShareRatingsVisible, "isShareRatingVisible");
            this.AddBinding(this.tb_ShareRatingsTitle, "shareRatingText");
            this.AddBinding(this.chb_ShareholdingsVisible, "isShareholdingsVisible");
            this.AddBinding(this.tb_ShareHoldingsTitle, "shareholdingsText");
            this.AddBinding(this.chb_LiabilitiesVisible, "isLiabilitiesVisible");
            this.AddBinding(this.tb_Liabilities, "liabilitiesText");
            this.AddBinding(this.chb_LoanVisible, "isLoanVisible");
            this.AddBinding(this.tb_Loan, "loanText");
            this.AddBinding(this.chb_ReservesVisible, "isReservesVisible");
            this.AddBinding(this.tb_ReservesTitle, "reservesText");
            this.AddBinding(this.chb_ExchangeRateVisible, "isExRateVisible");
            this.AddBinding(this.tb_ExchangeRate, "exRateText");
            this.AddBinding(this.chb_OtherVisible, "isOtherVisible");
            this.AddBinding(this.tb_Other, "otherText");
            this.AddBinding(this.tb_OtherComments, "otherComments");
            this.AddBinding(this.tb_fullTimeJobs, "fulltime");
            this.AddBinding(this.chb_WorkforceVisible, "isFTEVisible");
            this.AddBinding(this.tb_WorkForceTitle, "workforceText");
            this.AddBinding(this.tb_FTE, "fteText");
            this.AddBinding(this.chb_ProfitSharingVisible, "isProfitSharingVisible");
            this.AddBinding(this.tb_ProfitSharingTitle, "profitSharingText");
            this.AddBinding(this.tb_ProfitSharingComment, "profitSharingComments");
            this.AddBinding(this.tb_ProfitSharingComment2, "profitSharingComments2");
            this.AddBinding(this.chb_DeclarationVisible, "isDeclarationVisible");
            this.AddBinding(this.tb_DeclarationTitle, "declarationText");
            this.AddBinding(this.tb_DeclarationComments, "declarationComments");
            this.AddBinding(this.tb_DeclarationPlace, "declarationPlace");
            this.AddBinding(this.tb_DeclarationNameOfSigner, "declarationNameOfSigner");
            this.AddBinding(this.dtp_DeclarationDate, "declarationDate");

            // These visibility and page-break flags are bool columns, read with a direct bool cast
            // in the check box overload.
            this.AddBinding(this.chb_InventoriesVisible, "isInventoriesVisible");
            this.AddBinding(this.chb_PropertyAndEquipmentVisible, "isPropertyAndEquipmentVisible");
            this.AddBinding(this.chb_AccrualsVisible, "isAccrualsVisible");
            this.AddBinding(this.chb_OperatingExpensesVisible, "isOperatingExpensesVisible");

            this.AddBinding(this.chb_InventoriesPageBreak, "isInventoriesPageBreak");
            this.AddBinding(this.chb_PropertyAndEquipmentPageBreak, "isPropertyAndEquipmentPageBreak");
            this.AddBinding(this.chb_AccrualsPageBreak, "isAccrualsPageBreak");
            this.AddBinding(this.chb_OperatingExpensesPageBreak, "isOperatingExpensesPageBreak");
            this.AddBinding(this.chb_ShareRatingPageBreak, "isShareRatingPageBreak");
            this.AddBinding(this.chb_ShareholdingsPageBreak, "isShareholdingsPageBreak");
            this.AddBinding(this.chb_LiabilitiesPageBreak, "isLiabilitiesPageBreak");
            this.AddBinding(this.chb_LoanPageBreak, "isLoanPageBreak");
            this.AddBinding(this.chb_ExRatePageBreak, "isExRatePageBreak");
        }

        /// <summary>
        /// Fills every account picker from one shared table that holds only the rows of the given
        /// chart. Clone copies just the schema, so the filtered rows are imported one by one; for
        /// coaFID 5 the filter expression is "coaFID=5". The grid editors for account codes get the
        /// same table.
        /// </summary>
        public void SetCOA(int coaFID)
        {
            // Without a source table, the pickers keep whatever accounts they already hold.
            if (this.dtCOATreeViewFilter == null)
            {
                return;
            }

            DataTable dt = this.dtCOATreeViewFilter.Clone();
            foreach (DataRow dr in this.dtCOATreeViewFilter.Select("coaFID=" + coaFID.ToString()))
            {
                dt.ImportRow(dr);
            }

            this.be_annualPFAccount.ImportFromTable(dt);
            this.be_profitCFAccount.ImportFromTable(dt);
            this.be_LegalReserve.ImportFromTable(dt);
            this.be_FreeReserve.ImportFromTable(dt);

            (this.dg_Accruals.Columns["code"].EditControl as TzCoaItemButtonEdit).ImportFromTable(dt);
            (this.dg_Inventories.Columns["code"].EditControl as TzCoaItemButtonEdit).ImportFromTable(dt);
            (this.dg_OperatingExpenses.Columns["code"].EditControl as TzCoaItemButtonEdit).ImportFromTable(dt);
            (this.dg_PropertyAndEquipment.Columns["code"].EditControl as TzCoaItemButtonEdit).ImportFromTable(dt);
        }

        /// <summary>
        /// Copies the edited values into the given table. A column that the target lacks is added
        /// with the same data type and filled from dtFilter. A column it already has is overwritten
        /// only when a control is bound to it, so other existing columns are left as they are. Row
        /// 0 must exist in the target.
        /// </summary>
        public void SaveFilter(DataTable dtReportFilter)
        {
            foreach (DataColumn column in this.dtFilter.Columns)
            {
                if (!dtReportFilter.Columns.Contains(column.ColumnName))
                {
                    dtReportFilter.Columns.Add(column.ColumnName, column.DataType);
                    dtReportFilter.Rows[0][column.ColumnName] = this.dtFilter.Rows[0][column];
                }
                else
                {
                    if (this.dataBindings.ContainsKey(column.ColumnName))
                    {
                        dtReportFilter.Rows[0][column.ColumnName] = this.dtFilter.Rows[0][column.ColumnName];
                    }
                }
            }

            // The grid data is always written again, with the currency and chart tree tables
            // included.
            dtReportFilter.Rows[0]["tables"] = this.GetTablesDS(true);
        }

        /// <summary>
        /// Selecting the first node once the control has loaded puts the tree view panel on a
        /// starting item.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.treeViewPanel.SelectFirst();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds one table per detail grid, named as CreateTable and SetTableDataSet expect, so
        /// that a set written here can be read back by FillGrid. With additional data it also holds
        /// copies of the currency and chart tree tables.
        /// </summary>
        private System.Data.DataSet GetTablesDataSet(bool withAdditionalData)
        {
            System.Data.DataSet ds = new System.Data.DataSet("FinancialStatement");
            System.Data.DataTable dt;

            dt = this.CreateTable("InsuranceLoans");
            this.FillTable(this.dg_Loan, dt);
            ds.Tables.Add(dt);

            dt = this.CreateTable("ThirdPartyLiabilities");
            this.FillTable(this.dg_Liabilities, dt);
            ds.Tables.Add(dt);

            dt = this.CreateTable("ShareRatings");
            this.FillTable(this.dg_ShareRatings, dt);
            ds.Tables.Add(dt);

            dt = this.CreateTable("Shareholdings");
            this.FillTable(this.dg_ShareHoldings, dt);
            ds.Tables.Add(dt);

            dt = this.CreateTable("Inventories");
            this.FillTable(this.dg_Inventories, dt);
            ds.Tables.Add(dt);

            dt = this.CreateTable("PropertyAndEquipment");
            this.FillTable(this.dg_PropertyAndEquipment, dt);
            ds.Tables.Add(dt);

            dt = this.CreateTable("Accruals");
            this.FillTable(this.dg_Accruals, dt);
            ds.Tables.Add(dt);

            dt = this.CreateTable("OperatingExpenses");
            this.FillTable(this.dg_OperatingExpenses, dt);
            ds.Tables.Add(dt);

            if (withAdditionalData)
            {
                if (this.dtCurrency != null)
                {
                    // A DataTable can belong to only one DataSet, and these tables come from the
                    // set that was read in SetTableDataSet, so adding them without Copy would
                    // throw.
                    ds.Tables.Add(this.dtCurrency.Copy());
                }

                if (this.dtCOATreeView != null)
                {
                    ds.Tables.Add(this.dtCOATreeView.Copy());
                }
            }

            return ds;
        }

        /// <summary>
        /// Gives the string form that SaveFilter stores in the "tables" column; SetTableDS turns it
        /// back into a DataSet.
        /// </summary>
        private string GetTablesDS(bool withAdditionalData)
        {
            return TzReportUtils.DSToString(this.GetTablesDataSet(withAdditionalData));
        }

        /// <summary>
        /// Loads every detail grid from the named tables. A table missing from the set leaves its
        /// grid empty.
        /// </summary>
        private void SetTableDataSet(System.Data.DataSet ds, bool withAddionalData)
        {
            this.FillGrid(this.dg_Loan, ds, "InsuranceLoans");
            this.FillGrid(this.dg_Liabilities, ds, "ThirdPartyLiabilities");
            this.FillGrid(this.dg_ShareRatings, ds, "ShareRatings");
            this.FillGrid(this.dg_ShareHoldings, ds, "Shareholdings");

            this.FillGrid(this.dg_Inventories, ds, "Inventories");
            this.FillGrid(this.dg_PropertyAndEquipment, ds, "PropertyAndEquipment");
            this.FillGrid(this.dg_Accruals, ds, "Accruals");
            this.FillGrid(this.dg_OperatingExpenses, ds, "OperatingExpenses");
            // The share rating difference is worked out again from the loaded amounts rather than
            // taken from the stored column; for example, amount 1500 and purchase amount 1200 give
            // 300.
            foreach (TzRow row in this.dg_ShareRatings.Rows)
            {
                row["difference"].Value = row["amount"].DecimalValue - row["purchaseAmount"].DecimalValue;
            }

            // When the flag is false, as for file loads, the current currency and chart tree
            // tables are kept.
            if (withAddionalData)
            {
                // The table is used as it stands, still part of the set it came from, which is why
                // GetTablesDataSet adds only copies of it.
                if (ds.Tables.Contains("Currency"))
                {
                    this.dtCurrency = ds.Tables["Currency"];
                }

                if (ds.Tables.Contains("COATreeView"))
                {
                    this.dtCOATreeView = ds.Tables["COATreeView"];
                }
            }
        }

        private void SetTableDS(string tables, bool withAddionalData)
        {
            System.Data.DataSet ds = TzReportUtils.StringToDS(tables);
            this.SetTableDataSet(ds, withAddionalData);
        }

        /// <summary>
        /// Gives the empty table schema for each grid name. The column names must match grid column
        /// names, because FillTable writes each editable grid column by name into these tables. Any
        /// other name returns null.
        /// </summary>
        private System.Data.DataTable CreateTable(string name)
        {
            if (name == "InsuranceLoans")
            {
                return new System.Data.DataTable(name)
                {
                    Columns =
                    {
                        { "companyName", typeof(string) },
                        { "amount", typeof(decimal) }
                    }
                };
            }
            else if (name == "ThirdPartyLiabilities")
            {
                return new System.Data.DataTable(name)
                {
                    Columns =
                    {
                        { "partyName", typeof(string) },
                        { "amount", typeof(decimal) }
                    }
                };
            }
            else if (name == "ShareRatings")
            {
                return new System.Data.DataTable(name)
                {
                    Columns =
                    {
                        { "companyName", typeof(string) },
                        { "amount", typeof(decimal) },
                        { "purchaseAmount", typeof(decimal) },
                        { "difference", typeof(decimal) }
                    }
                };
            }
            else if (name == "Shareholdings")
            {
                return new System.Data.DataTable(name)
                {
                    Columns =
                    {
                        { "companyName", typeof(string) },
                        { "amount", typeof(decimal) },
                        { "participation", typeof(decimal) },
                    }
                };
            }
            else if (name == "Inventories")
            {
                return new System.Data.DataTable(name)
                {
                    Columns =
                    {
                        { "code", typeof(string) },
                        { "comment", typeof(string) },
                    }
                };
            }
            else if (name == "PropertyAndEquipment")
            {
                return new System.Data.DataTable(name)
                {
                    Columns =
                    {
                        { "code", typeof(string) },
                        { "comment", typeof(string) },
                    }
                };
            }
            else if (name == "Accruals")
            {
                return new System.Data.DataTable(name)
                {
                    Columns =
                    {
                        { "code", typeof(string) },
                        { "comment", typeof(string) },
                    }
                };
            }
            else if (name == "OperatingExpenses")
            {
                return new System.Data.DataTable(name)
                {
                    Columns =
                    {
                        { "code", typeof(string) },
                        { "comment", typeof(string) },
                    }
                };
            }

            return null;
        }

        /// <summary>
        /// Adds the column when it is missing, typed from the runtime type of the value, and then
        /// sets it in row 0. The value must not be null, since its type is read, and the table must
        /// already have a row.
        /// </summary>
        private void AddFilterValue(DataTable dt, string columnName, object value)
        {
            if (!dt.Columns.Contains(columnName))
            {
                dt.Columns.Add(columnName, value.GetType());
            }

            dt.Rows[0][columnName] = value;
        }

        /// <summary>
        /// Replaces the grid's rows with those of the named table, matching columns by name; grid
        /// columns missing from the table keep their default values. BeginUpdate and EndUpdate
        /// bracket the work, and EndUpdate sits in finally so that it also runs on the early return
        /// and when an error is thrown.
        /// </summary>
        private void FillGrid(TzGrid grid, System.Data.DataSet ds, string name)
        {
            grid.BeginUpdate();
            try
            {
                // The rows are cleared before the table is looked up, so a missing table leaves an
                // empty grid instead of old rows.
                grid.Rows.Clear();

                DataTable dt = ds.Tables[name];
                if (dt == null)
                {
                    return;
                }

                foreach (DataRow dr in dt.Rows)
                {
                    TzRow row = grid.NewRow();
                    foreach (TzColumn column in grid.Columns)
                    {
                        if (row != null)
                        {
                            if (dt.Columns.Contains(column.Name))
                            {
                                // An account code column stores the chart row that matches the
                                // code, not the code text. The editor looks the code up among the
                                // accounts given to it by SetCOA.
                                if (grid.Columns[column.Name].EditControl is TzCoaItemButtonEdit)
                                {
                                    TzRow editRow = (grid.Columns[column.Name].EditControl as TzCoaItemButtonEdit).SetValue((string)dr[column.Name]);
                                    // A code that is not found in the current chart drops the
                                    // whole row. Setting row to null makes the remaining columns
                                    // be skipped, and the row is never added.
                                    if (editRow == null)
                                    {
                                        row = null;
                                        continue;
                                    }

                                    // With the account row in place, FillGridRow can fill the name
                                    // and balance columns from that account.
                                    row[column.Name].Value = editRow.Tag;
                                    this.FillGridRow(row);
                                }
                                else
                                {
                                    row[column.Name].Value = dr[column.Name];
                                }
                            }
                        }
                    }

                    if (row != null)
                    {
                        grid.Rows.Add(row);
                    }
                }
            }
            finally
            {
                grid.EndUpdate();
            }
        }

        /// <summary>
        /// Adds one data row for each grid row and copies only the editable columns. Every copied
        /// column name must exist in the table, or the assignment throws.
        /// </summary>
        private void FillTable(TzGrid grid, DataTable dt)
        {
            foreach (TzRow row in grid.Rows)
            {
                DataRow dr = dt.NewRow();

                foreach (TzColumn column in grid.Columns)
                {
                    if (column.AllowEdit)
                    {
                        dr[column.Name] = row[column].Value;
                    }
                }

                dt.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Loads the box from the filter row according to its input type, then writes each text
        /// change back into the same column, so dtFilter always holds the value shown. Boxes whose
        /// input type is not string, decimal or int throw at bind time.
        /// </summary>
        private void AddBinding(TzTextBox tb, string fieldName)
        {
            this.dataBindings.Add(fieldName, tb);

            if (tb.InputType == TzInputType.String)
            {
                tb.Text = (string)this.dtFilter.Rows[0][fieldName];
            }
            else if (tb.InputType == TzInputType.Decimal)
            {
                tb.DecimalValue = (decimal)this.dtFilter.Rows[0][fieldName];
            }
            else if (tb.InputType == TzInputType.Int)
            {
                tb.IntValue = (int)this.dtFilter.Rows[0][fieldName];
            }
            else
            {
                throw new Exception("Unknown input type " + tb.InputType);
            }

            tb.TextChanged += (s, e) =>
            {
                if (tb.InputType == TzInputType.String)
                {
                    this.dtFilter.Rows[0][fieldName] = tb.Text;
                }
                else if (tb.InputType == TzInputType.Decimal)
                {
                    this.dtFilter.Rows[0][fieldName] = tb.DecimalValue;
                }
                else if (tb.InputType == TzInputType.Int)
                {
                    this.dtFilter.Rows[0][fieldName] = tb.IntValue;
                }
                else
                {
                    throw new Exception("Unknown InputType");
                }
            };
        }

        /// <summary>
        /// Loads the checked state from a bool column and keeps the column in step with every
        /// change.
        /// </summary>
        private void AddBinding(TzCheckBox2 chb, string fieldName)
        {
            this.dataBindings.Add(fieldName, chb);

            chb.Checked = (bool)this.dtFilter.Rows[0][fieldName];

            chb.CheckedChanged += (s, e) =>
            {
                this.dtFilter.Rows[0][fieldName] = chb.Checked;
            };
        }

        /// <summary>
        /// Loads the picker from a DateTime column and writes each change back to it.
        /// </summary>
        private void AddBinding(TzDateTimePicker dt, string fieldName)
        {
            this.dataBindings.Add(fieldName, dt);

            dt.Value = (DateTime)this.dtFilter.Rows[0][fieldName];

            dt.ValueChanged += (s, e) =>
            {
                this.dtFilter.Rows[0][fieldName] = dt.Value;
            };
        }

        /// <summary>
        /// Binds an account picker to a code column. The text box beside it only shows the selected
        /// account's calculated balance and is never written to the filter.
        /// </summary>
        private void AddBinding(TzCoaItemButtonEdit be, TzTextBox tb, string fieldName)
        {
            this.dataBindings.Add(fieldName, be);

            // The balance box is set to the amount input type and is made read-only, so only the
            // code ever reaches the filter.
            tb.InputType = TzInputType.Amount;
            tb.ReadOnly = true;
            // Any later change to ReadOnly, from any source, is undone at once, so the box stays
            // read-only.
            tb.ReadOnlyChanged += (s, e) => tb.ReadOnly = true;

            be.SelectedItemChanged += (s, e) =>
            {
                // With no account selected, the code becomes an empty string and the shown balance
                // becomes zero.
                string code = string.Empty;
                decimal amount = 0;

                if (be.SelectedItem != null)
                {
                    TzCOATreeViewDataRow row = (TzCOATreeViewDataRow)(TzDataRow)be.SelectedItem.Tag;
                    amount = row[TzCOATreeViewFrnFilter.BalanceAmountCalculatedInBalanceCurrencyOfSelectedBooksCalculated].DecimalValue;
                    code = row[TzCOATreeViewFilter.Code].StringValue;
                }

                tb.DecimalValue = amount;
                this.dtFilter.Rows[0][fieldName] = code;
            };

            // The handler is attached before the stored code is selected, so a selection made here
            // already fills the balance box and writes the code back.
            be.SelectRowByCode((string)this.dtFilter.Rows[0][fieldName]);
        }

        /// <summary>
        /// Looks up the control bound to the field and passes the value to the overload for its
        /// runtime type. Control types other than the four handled are ignored. The name must be a
        /// key of dataBindings.
        /// </summary>
        private void SetBindingValue(string bindingName, object value)
        {
            Control control = this.dataBindings[bindingName];
            if (control is TzTextBox)
            {
                this.SetBindingValue((TzTextBox)control, value);
            }
            else if (control is TzCheckBox2)
            {
                this.SetBindingValue((TzCheckBox2)control, value);
            }
            else if (control is TzDateTimePicker)
            {
                this.SetBindingValue((TzDateTimePicker)control, value);
            }
            else if (control is TzCoaItemButtonEdit)
            {
                this.SetBindingValue((TzCoaItemButtonEdit)control, value);
            }
        }

        /// <summary>
        /// The string case accepts any value through ToString. The decimal and int cases need a
        /// boxed value of exactly that type; a boxed int given to a decimal box throws
        /// InvalidCastException.
        /// </summary>
        private void SetBindingValue(TzTextBox tb, object value)
        {
            if (tb.InputType == TzInputType.String)
            {
                tb.Text = value.ToString();
            }
            else if (tb.InputType == TzInputType.Decimal)
            {
                tb.DecimalValue = (decimal)value;
            }
            else if (tb.InputType == TzInputType.Int)
            {
                tb.IntValue = (int)value;
            }
            else
            {
                throw new Exception("Unknown InputType");
            }
        }

        private void SetBindingValue(TzCheckBox2 chb, object value)
        {
            chb.Checked = (bool)value;
        }

        private void SetBindingValue(TzDateTimePicker dt, object value)
        {
            dt.Value = (DateTime)value;
        }

        private void SetBindingValue(TzCoaItemButtonEdit be, object value)
        {
            // Selection goes by code text, through the same lookup that AddBinding uses for the
            // stored value.
            be.SelectRowByCode(value.ToString());
        }

        /// <summary>
        /// Refreshes the name and balance columns of a grid row from the chart row stored in its
        /// code column, and clears both when no account is stored there.
        /// </summary>
        private void FillGridRow(TzRow row)
        {
            if (row == null)
            {
                return;
            }

            TzDataRow accountRow = row["code"].Value as TzDataRow;
            if (accountRow != null)
            {
                // The name is read in trimmed form and the amount is the calculated balance, the
                // same value shown beside the account pickers.
                row["name"].Value = accountRow[TzCOATreeViewFilter.Name].StringTrimValue;
                row["amount"].Value = accountRow[TzCOATreeViewFrnFilter.BalanceAmountCalculatedInBalanceCurrencyOfSelectedBooksCalculated].DecimalValue;
            }
            else
            {
                row["name"].Value = null;
                row["amount"].Value = null;
            }
        }

        /// <summary>
        /// Reads a file made by the save button. Each bound field that appears as a column of its
        /// "Data" table is pushed into its control, and the control's change handler then stores it
        /// in dtFilter. Fields that are not in the file keep their values.
        /// </summary>
        private void tsb_Load_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dlg.FileName = "FinStatement.xml";
                dlg.DefaultExt = "xml";
                dlg.Filter = "XML files (*.xml)|*.xml";

                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                System.Data.DataSet ds = new System.Data.DataSet();
                ds.ReadXml(dlg.FileName);
                System.Data.DataTable dt = ds.Tables["Data"];
                foreach (string fieldName in this.dataBindings.Keys)
                {
                    if (dt.Columns.Contains(fieldName))
                    {
                        this.SetBindingValue(fieldName, dt.Rows[0][fieldName]);
                    }
                }

                // The grids are loaded from the same file. False keeps the currency and chart tree
                // tables now in use, as saved files do not hold them.
                this.SetTableDataSet(ds, false);
            }
        }

        /// <summary>
        /// Writes the grid tables together with a one-row "Data" table that holds every bound
        /// field, typed like its column in dtFilter. The set is built before the dialog opens and
        /// is dropped if the user cancels.
        /// </summary>
        private void tsb_Save_Click(object sender, EventArgs e)
        {
            System.Data.DataSet ds = this.GetTablesDataSet(false);
            System.Data.DataTable dt = ds.Tables.Add("Data");
            System.Data.DataRow dr = dt.NewRow();
            dt.Rows.Add(dr);

            foreach (string fieldName in this.dataBindings.Keys)
            {
                // Each bound field becomes its own column, named as in dataBindings, so that the
                // load button can match it by that name.
                dt.Columns.Add(fieldName, this.dtFilter.Columns[fieldName].DataType);
                dr[fieldName] = this.dtFilter.Rows[0][fieldName];
            }

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                dlg.FileName = "FinStatement.xml";
                dlg.DefaultExt = "xml";
                dlg.Filter = "XML files (*.xml)|*.xml";

                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // The schema is written with the data so that the column types come back on
                // reading; without it ReadXml would give string columns and the casts in
                // SetBindingValue would fail for non-string fields.
                ds.WriteXml(dlg.FileName, System.Data.XmlWriteMode.WriteSchema);
            }
        }

        /// <summary>
        /// Before editing starts, the selected row's name and balance are brought up to date from
        /// its account. It works on the grid's selected row, not on the row parameter.
        /// </summary>
        private void Grid_BeforeRowEdited(GridEventArgs args, TzRow row, String columnName)
        {
            this.FillGridRow(args.grid.SelectedRow);
        }

        /// <summary>
        /// Turns a section's check box into a switch for the controls that share its parent:
        /// checking it enables them and unchecking it disables them. Plain TextBox controls among
        /// them also become read-only while unchecked. The check box itself is left as it is.
        /// </summary>
        private void chb_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox sender_chb = (CheckBox)sender;
            foreach (Control control in sender_chb.Parent.Controls)
            {
                if (control != sender_chb)
                {
                    control.Enabled = sender_chb.Checked;

                    if (control is TextBox)
                    {
                        (control as TextBox).ReadOnly = !sender_chb.Checked;
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the difference after each edit in the share ratings grid, using the same
        /// formula as on load, amount minus purchase amount.
        /// </summary>
        private void Dg_ShareRatings_AfterRowEdited(TzRow row, string columnName)
        {
            row["difference"].Value = row["amount"].DecimalValue - row["purchaseAmount"].DecimalValue;
        }
    }
#pragma warning restore SA1101 // Prefix local calls with this
}
