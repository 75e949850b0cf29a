/*
 * Shows the bookkeeping transactions matched by a statement reconciliation as a read-only grid
 * with one row per posting. FillResults takes the compare results and the manager, collects each
 * distinct target transaction, sorts them, and writes their postings into rows tagged with the
 * transaction. Double-click, the Delete key and the context menu then read the selected row's tag
 * and pass that transaction back to the stored manager to open or delete it.
 */
using System;
using System.Windows.Forms;


using System.Collections.Generic;
using System.Linq;


using PelriDor;
using Obbenix.Core.Common.Reconciliation.Constants;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.CompareResults;

using TelbeNix.Core.Localization.Entities;

namespace PelvaTor.Reconciliation {

  public class ReconciliationDBGrid : TzGrid, IDbCompareResultControl {

    /// <summary>
    /// Set by FillResults and used by every open and delete handler, so those handlers rely on
    /// FillResults having run first.
    /// </summary>
    private IReconciliationManager manager;

    public ReconciliationDBGrid() {
      Name = "ReconciliationDBGrid.v3";

      // Rows cannot be added or deleted through the grid and sorting is off, so row order comes
      // from FillResults alone and deletion goes through the manager instead.
      AllowFiltering = true;
      CanSearch = true;
      CanAddNewRow = false;
      AllowDelete = false;
      ConfirmDelete = false;
      Sortable = false;

      var col = new TzColumn("docDate", "Date") {
        Width = 64,
        CaptionID = 318323,
        AllowEdit = false,
        EditControl = new TzGridDatePicker()
      };
      Columns.Add(col);

      var gtb = new TzGridTextButton {
        Text = "..."
      };
      gtb.ButtonClicked += gtb_DocNum_ButtonClicked;
      col = new TzColumn("docNum", "Doc#") {
        Width = 40,
        CaptionID = 318322,
        AllowEdit = false
      };
      Columns.Add(col);

      col = new TzColumn("text", "Text") {
        Width = 150,
        CaptionID = 318324,
        AllowEdit = false
      };
      Columns.Add(col);

      // One decimal editor instance is shared by the debit, credit and Amount FC columns.
      var gne_Amount = new TzGridNumberEdit {
        InputType = TzInputType.Decimal
      };
      col = new TzColumn("debit", "Debit") {
        Width = 80,
        CaptionID = 318325,
        EditControl = gne_Amount,
        AllowEdit = false,
        TextAlign = HorizontalAlignment.Right
      };
      Columns.Add(col);

      col = new TzColumn("credit", "Credit") {
        Width = 80,
        CaptionID = 318326,
        EditControl = gne_Amount,
        AllowEdit = false,
        TextAlign = HorizontalAlignment.Right
      };
      Columns.Add(col);

      col = new TzColumn("currencyCode", "Curr.") {
        Width = 50,
        CaptionID = 318329,
        AllowEdit = false
      };
      Columns.Add(col);

      col = new TzColumn("amountFC", "Amount FC") {
        Width = 80,
        CaptionID = 318330,
        EditControl = gne_Amount,
        AllowEdit = false,
        TextAlign = HorizontalAlignment.Right
      };
      Columns.Add(col);

      // Exchange rates get their own editor with the Rate input type instead of Decimal.
      var gne_exchangeRate = new TzGridNumberEdit {
        InputType = TzInputType.Rate
      };

      col = new TzColumn("exchangeRate", "Ex. rate") {
        Width = 80,
        CaptionID = 318331,
        EditControl = gne_exchangeRate,
        AllowEdit = false,
        TextAlign = HorizontalAlignment.Right
      };
      Columns.Add(col);

      col = new TzColumn("payslip", "Payslip") {
        Width = 80,
        CaptionID = 7619,
        AllowEdit = false,
        Visible = true
      };
      Columns.Add(col);

      // Party name is filled for every row but the column is hidden by default.
      col = new TzColumn("partyName", "Party") {
        Width = 150,
        CaptionID = 7620,
        AllowEdit = false,
        Visible = false
      };
      Columns.Add(col);

      col = new TzColumn("isConfirmed", "Is confirmed") {
        Width = 60,
        CaptionID = 318332,
        EditControl = new TzGridCheckBox(),
        AllowEdit = false,
      };
      Columns.Add(col);

      var menuItemOpenDocument = new TzMenuItem("Open transaction") {
        Tag = this,
        TextID = 318337
      };
      menuItemOpenDocument.Click += mi_OpenTransaction_Click;
      var menuItem = new TzMenuItem("Delete transaction") {
        Tag = this,
        TextID = 318338
      };
      menuItem.Click += mi_DeleteTransaction_Click;
      // Both menu items are enabled only when rows are marked, and the delete item is added before
      // the open item.
      AddMenuItem(menuItem, TzContextMenuItemEnabled.WhenMarked, null);
      AddMenuItem(menuItemOpenDocument, TzContextMenuItemEnabled.WhenMarked, null);
    }

    public void Clear() {
      Rows.Clear();
    }

    public void FillResults(IReconciliationManager manager, StatementCompareResult[] result) {
      this.manager = manager;
      // The finally block ends the update even when result is null and the method returns early,
      // which leaves the grid empty.
      BeginUpdate();
      Rows.Clear();
      try {
        if (result == null) {
          return;
        }

        // A transaction can be the target of several statement results; this set keeps it to one
        // entry by TransactionID, and results without a target are skipped.
        var seenTransactions = new HashSet<Guid>();
        var transactions = new List<DbTransaction>();
        var rows = new List<TzRow>();

        foreach (var relationResult in result) {
          foreach (var tr in relationResult.TransactionCompareResults) {
            if (tr.Target == null || seenTransactions.Contains(tr.Target.TransactionID)) {
              continue;
            }

            seenTransactions.Add(tr.Target.TransactionID);
            transactions.Add(tr.Target);
          }
        }

        transactions = transactions.OrderBy(t => t.Date).ThenBy(t => t.DocNum).ToList(); // Datum und Docnum aufsteigend sortiert.
        // Each posting becomes its own row tagged with its parent transaction, so a transaction
        // with three postings yields three rows that all open or delete the same transaction.
        foreach (var t in transactions) {
          foreach (var p in t.Postings) {
            var row = NewRow();
            rows.Add(row);

            row.Tag = t;
            row["isConfirmed"].Value = t.Confirmed;
            row["isConfirmed"].Editable = false;
            row["docNum"].Value = t.DocNum;
            row["docDate"].Value = t.Date;
            row["currencyCode"].Value = p.CurrencyCode;
            row["payslip"].Value = p.ReferenceNumber;
            row["partyName"].Value = p.PartyName;
            row["text"].Value = p.Text;
            // Only one side shows per row: a debit posting of 100 sets debit to 100 and credit to
            // a hidden 0, and a credit posting does the reverse.
            if (p.IsDebit) {
              row["debit"].Value = p.Amount;
              row["debit"].Visible = true;
              row["credit"].Value = 0;
              row["credit"].Visible = false;
            }
            else {
              row["credit"].Value = p.Amount;
              row["credit"].Visible = true;
              row["debit"].Value = 0;
              row["debit"].Visible = false;
            }

            // Postings in the manager's key currency hide foreign amount and rate; all other
            // postings show AmountFc and ExchangeRate as stored.
            if (p.CurrencyCode == manager.KeyCurrencyCode) {
              row["amountFC"].Visible = row["exchangeRate"].Visible = false;
            }
            else {
              row["amountFC"].Value = p.AmountFc;
              row["exchangeRate"].Value = p.ExchangeRate;
            }
          }
        }

        // Rows are built in a list first and added in a single call inside the update bracket.
        Rows.AddRange(rows);
      }
      finally {
        EndUpdate();
      }
    }

    protected override void OnMouseDoubleClicked(Object sender, EventArgs args) {
      base.OnMouseDoubleClicked(sender, args);

      // Double-clicking empty space or a row without a transaction tag does nothing.
      if (SelectedRow == null) {
        return;
      }

      if (!(SelectedRow.Tag is DbTransaction dbTransaction)) {
        return;
      }

      manager.OpenTransaction(dbTransaction);
    }

    protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e) {
      base.OnPreviewKeyDown(e);
      if (e.KeyCode == Keys.Delete) {
        // Delete acts only when exactly one row is selected; with several rows selected the key is
        // ignored.
        if (SelectedRows.Length == 1) {
          if (!(SelectedRow.Tag is DbTransaction dbTransaction)) {
            return;
          }

          manager.DeleteTransaction(dbTransaction);
        }
      }
    }

    private void gtb_DocNum_ButtonClicked(object sender, EventArgs e) {
      ControlLostFocus(true, true);
      if (SelectedRow.Tag is DbTransaction dbTransaction) {
        manager.OpenTransaction(dbTransaction);
      }
    }

    private void mi_OpenTransaction_Click(object sender, EventArgs e) {
      if (SelectedRow.Tag is DbTransaction dbTransaction) {
        manager.OpenTransaction(dbTransaction);
      }
    }

    /// <summary>
    /// Acts on SelectedRow alone, unlike the Delete key, which requires exactly one selected row.
    /// </summary>
    private void mi_DeleteTransaction_Click(object sender, EventArgs e) {
      if (SelectedRow.Tag is DbTransaction dbTransaction) {
        manager.DeleteTransaction(dbTransaction);
      }
    }
  }
}
