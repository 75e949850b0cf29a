/*
 * Extends the generic client document grid with a read-only "Is Mandate" checkbox column and a
 * Link item in its context menu. The Link item is enabled only when exactly one row is selected.
 * Clicking it sends the row's document info together with a copy marked as a mandate to the
 * document service, then reloads the grid. A status message is shown while the update runs.
 */
using System;
using PelvaTor.Classes.DMSDocuments.DocumentManagement;
using TelbeNix;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Controls.ClientDocumentsControl
{
    public class ClientDocumentsControl : DocumentsControl<ClientDocumentInfo, IDMSClientFileSettings>
    {
        protected TzMenuItem mi_Link;

        protected override void AddColumn(
            string key,
            TzColumn column)
        {
            base.AddColumn(key, column);

            // The column shows a checkbox but cannot be edited in the grid; its value only changes
            // through the Link command.
            if (key == "Is Mandate")
            {
                column.Caption = TzLocalization.Localize("ID_DOCSGRID_ISMANDATE");
                column.EditControl = new TzGridCheckBox();
                column.AllowEdit = false;
            }
        }

        protected override void FillValue(
            TzRow row,
            string key,
            string value)
        {
            if (key == "Is Mandate")
            {
                // The raw string must read as true or false, ignoring case; any other text makes
                // bool.Parse throw.
                row[key].Value = bool.Parse(value);
            }
            else
            {
                base.FillValue(row, key, value);
            }
        }

        protected override void AddGridContextMenu()
        {
            mi_Link = new TzMenuItem(TzLocalization.Localize("ID_DOCSGRID_LINK"));
            // The selected row is read when the item is clicked, not when the menu is built.
            mi_Link.Click += (sender, e) => LinkDocument(gridDocuments.SelectedRow);

            gridDocuments.AddMenuItem(mi_Link, TzContextMenuItemEnabled.OnRow, null);

            base.AddGridContextMenu();
        }

        protected override void OnContextMenuOpening()
        {
            base.OnContextMenuOpening();

            mi_Link.Enabled = gridDocuments.SelectedRows.Length == 1;
        }

        protected async void LinkDocument(TzRow row)
        {
            if (row == null)
            {
                return;
            }

            ClientDocumentInfo documentInfo = row.Tag as ClientDocumentInfo;

            // The changed info is built as a separate object so the service receives both the
            // current and the new state.
            ClientDocumentInfo new_document_info = new ClientDocumentInfo();

            TzIxtaVikHelper.CopyPropertiesTo(
                documentInfo,
                new_document_info,
                false);

            new_document_info.IsMandate = true;

            ProgressStatus(string.Format(
                TzLocalization.Localize("ID_DOCSGRID_LINK_DOC"),
                documentInfo.FileName));

            try
            {
                await _uiDocumentService.DocumentService.UpdateDocumentInfo(
                    documentInfo,
                    new_document_info,
                    _cancellationToken);

                LoadDocuments();
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                TzClient.ShowException(ex);
            }
            finally
            {
                // The status is cleared after success, cancellation or error.
                ProgressStatus(null);
            }
        }
    }
}
