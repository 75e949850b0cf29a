/*
 * Manages the main client window's side panels, menus and status items. The treemap and the
 * picture box are shown and hidden idempotently through the isMapVisible and isBoxVisible flags.
 * The management bar stays visible while the map is shown or the bar holds items. The active
 * client is selected from the clients combo box, optionally under m_LockClients. The import,
 * export and recalculation menus are rebuilt from netClient's template lists and the debug-mode
 * setting. Other methods save speed links and favorites into the user config, fill the warnings
 * drop-down and schedule the beam monitor timer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using MediatR;
using DradeRia;
using Obbenix.Core.Common;
using Obbenix.Core.Common.DTO.Documents;
using TelbeNix;
using PelriDor;
using DradaVel;
using IxtaVik;

namespace PelvaTor
{
    public partial class TzClientUI
    {
        #region Public Functions

        /// <summary>
        /// Hides treemap.
        /// </summary>
        public void HideTreeMap()
        {
            // The flag guard makes repeated calls no-ops. The flag must be cleared before
            // HideBarManagement runs at the end, because that method keeps the bar visible while
            // isMapVisible is still true.
            if (!isMapVisible)
            {
                return;
            }

            isMapVisible = false;

            // Both the menu-bar item and the menu item are unchecked, so neither still shows the
            // map as on.
            if (mbi_ObbenixMap.Checked)
            {
                mbi_ObbenixMap.Checked = false;
            }
            if (mi_ObbenixMap.Checked)
            {
                mi_ObbenixMap.Checked = false;
            }

            // The map control may never have been created. When it exists, it is hidden first and
            // then taken out of the data area.
            if (obbenixTreeMap != null)
            {
                obbenixTreeMap.Visible = false;
                DataControlRemove(obbenixTreeMap, false);
            }

            // The caption falls back to the selected link's text and text id, or resets to 0 and
            // an empty string when no link is selected.
            if (selectedLink == null)
            {
                DataCaptionID = 0;
                DataCaption = "";
            }
            else
            {
                DataCaptionID = selectedLink.TextID;
                DataCaption = selectedLink.Text;
            }

            // This call comes last so the bar hides once the map flag is off, but only if the bar
            // holds no items.
            HideBarManagement();
        }

        /// <summary>
        /// Tries to select the client with the specified GUID from the clients combo box, optionally locked.
        /// </summary>
        /// <param name="clientGUID">The GUID of client to be selected.</param>
        /// <param name="withLock">If <c>true</c> it will use the private lock; otherwise, it will not use the lock.</param>
        /// <returns>Wheter a valid client with that GUID exists.</returns>
        public bool SelectClient(Guid clientGUID, bool withLock = false)
        {
            // Every combo item is cast to Client, so the list must hold only Client objects or the
            // cast throws. The scan stops at the first item whose GUID matches.
            foreach (object clientItem in tcb_Clients.Items)
            {
                if (((Client)clientItem).GUID == clientGUID) // found
                {
                    // When requested, the lock covers only the index change. Callers that already
                    // hold the lock, such as ClientSelection's non-form path, pass false.
                    if (withLock)
                    {
                        m_LockClients.Lock();
                    }
                    // IndexOf returns the first position of this exact item, so the item found by
                    // the scan is the one selected.
                    tcb_Clients.SelectedIndex = tcb_Clients.Items.IndexOf(clientItem);
                    if (withLock)
                    {
                        m_LockClients.Unlock();
                    }
                    return true;
                }
            }
            // The GUID is not in the combo box; the current selection is left unchanged.
            return false;
        }

        /// <summary>
        /// Give the possibility to select a different client from the ones available.
        /// </summary>
        /// <param name="withForm">Whether the client selection will be interactive, using a form.</param>
        public bool ClientSelection(bool withForm)
        {
            // The lock is taken only on the non-interactive path. The finally block releases it
            // under the same condition, so Lock and Unlock stay paired even if an exception is
            // thrown.
            if (!withForm)
            {
                m_LockClients.Lock();
            }
            try
            {
                // The current client's GUID is the default, so a cancelled dialog or an empty
                // client list simply reselects the current client.
                Guid selGUID = netClient.Client.GUID;
                // The selection dialog opens only when there is at least one client to list.
                if (withForm && netClient.Clients.Count > 0)
                {
                    using (TzFormClientSelection clSelFrm = new TzFormClientSelection())
                    {
                        clSelFrm.FillData(netClient.Clients);
                        if (clSelFrm.ShowDialog(this) == DialogResult.OK)
                        {
                            selGUID = clSelFrm.SelectedClient.GUID;
                        }
                    }
                }
                // Returns whether the chosen GUID was found among the combo items.
                return SelectClient(selGUID);
            }
            finally
            {
                // Clears any text highlight the selection may have left in the combo's edit field.
                tcb_Clients.SelectionLength = 0;
                if (!withForm)
                {
                    m_LockClients.Unlock();
                }
            }
        }

        /// <summary>
        /// Puts the picture box into the data area and gives it focus. Like the map, it is guarded
        /// by a visibility flag.
        /// </summary>
        public void ShowBox()
        {
            if (isBoxVisible)
            {
                return;
            }

            // Any selected button is cleared before the box takes over the data area.
            if (SelectedButton != null)
            {
                SelectedButton = null;
            }

            // The flag is set even when pictureBox is null, so later calls return at once until
            // HideBox resets it.
            isBoxVisible = true;

            if (pictureBox != null)
            {
                DataControlAdd(pictureBox);
                pictureBox.Visible = true;
                pictureBox.BringToFront();
                pictureBox.Focus();
            }
        }

        /// <summary>
        /// Mirrors ShowBox: the control is hidden and then removed from the data area, guarded by
        /// the same flag.
        /// </summary>
        public void HideBox()
        {
            if (!isBoxVisible)
            {
                return;
            }

            isBoxVisible = false;

            if (pictureBox != null)
            {
                pictureBox.Visible = false;
                DataControlRemove(pictureBox, false);
            }
        }

        /// <summary>
        /// Returns true only when the templates combo exists and is enabled; only in that case does
        /// focus move to it.
        /// </summary>
        public bool GoToTemplates()
        {
            if (tcb_Templates != null && tcb_Templates.Enabled)
            {
                tcb_Templates.Focus();
                return true;
            }
            return false;
        }

        public void AddLastBar(TzToolStrip bar)
        {
            // The bar is placed right after the abort bar on the same row of the top tool strip
            // panel.
            bar.Location = new Point(bar_Abort.Right, bar_Abort.Top);
            bar.RenderMode = ToolStripRenderMode.ManagerRenderMode;
            toolStripContainer.TopToolStripPanel.Controls.Add(bar);
        }

        /// <summary>
        /// Rebuilds the import-to-client menus from scratch, and the export menu in debug mode.
        /// Previous items are cleared first, so each call replaces the old entries instead of
        /// appending to them.
        /// </summary>
        public void FillImportExport()
        {
            List<TzTemplateSettings> import = netClient.ImportTemplates;
            List<TzTemplateSettings> export = netClient.ExportTemplates;

            mbi_ImportClient.DropDownItems.Clear();
            mbi_ImportToClient.DropDownItems.Clear();

            TzMenuItem item;
            // In debug mode the general import menu starts with two fixed entries, so template
            // items begin at index 2. The separator inserted later relies on this.
            if (TzTypesSettings.isDebugMode)
            {
                item = new TzMenuItem("New Import", TzAccessArea.AREA_POS, TzAccessMethod.INSERT);
                item.Name = "newImportItem";
                item.TextID = 121;
                item.Tag = TzImportSettings.Default;
                item.Click += new EventHandler(importItem_Click);
                mbi_ImportClient.DropDownItems.Add(item);
                item = new TzMenuItem("New Import Template", TzAccessArea.AREA_POS, TzAccessMethod.INSERT);
                item.Name = "newImportTemplateItem";
                item.TextID = 122;
                item.Tag = null; // no template means new template
                item.Click += new EventHandler(editImportItem_Click);
                mbi_ImportClient.DropDownItems.Add(item);
            }
            // The client import menu always starts with one fixed "new template" entry, so its
            // template items begin at index 1.
            item = new TzMenuItem("New Import Template", TzAccessArea.AREA_POS, TzAccessMethod.INSERT);
            item.Name = "newCustomImportTemplateItem";
            item.TextID = 122;
            item.Tag = null; // no template means new template
            item.Click += new EventHandler(editImportItem_Click);
            mbi_ImportToClient.DropDownItems.Add(item);

            // Each template gets a submenu of Run, separator, Edit, separator, Delete. All three
            // action items carry the template in Tag so the shared click handlers know which
            // template to act on. The parent item has no click handler.
            foreach (TzTemplateSettings impTemplate in import)
            {
                if (TzTypesSettings.isDebugMode)
                {
                    TzMenuItem miTemplItem = new TzMenuItem(impTemplate.Name, TzAccessArea.AREA_POS, TzAccessMethod.SELECT);
                    miTemplItem.Tag = impTemplate;
                    mbi_ImportClient.DropDownItems.Add(miTemplItem);
                    TzMenuItem miEdit = new TzMenuItem("Edit", TzAccessArea.AREA_POS, TzAccessMethod.UPDATE);
                    miEdit.TextID = 123;
                    miEdit.Tag = impTemplate;
                    miEdit.Click += new EventHandler(editImportItem_Click);
                    TzMenuItem miRun = new TzMenuItem("Run", TzAccessArea.AREA_POS, TzAccessMethod.SELECT);
                    miRun.TextID = 124;
                    miRun.Tag = impTemplate;
                    miRun.Click += new EventHandler(importItem_Click);
                    TzMenuItem miDel = new TzMenuItem("Delete", TzAccessArea.AREA_POS, TzAccessMethod.DELETE);
                    miDel.TextID = 125;
                    miDel.Tag = impTemplate;
                    miDel.Click += new EventHandler(delImportItem_Click);
                    miTemplItem.DropDownItems.Add(miRun);
                    miTemplItem.DropDownItems.Add(new ToolStripSeparator());
                    miTemplItem.DropDownItems.Add(miEdit);
                    miTemplItem.DropDownItems.Add(new ToolStripSeparator());
                    miTemplItem.DropDownItems.Add(miDel);
                }

                // A client-dependent template is listed in the client import menu. In debug mode
                // it also appears in the general import menu.
                if (impTemplate.IsClientDependent())
                {
                    TzMenuItem mitmpl = new TzMenuItem(impTemplate.Name, TzAccessArea.AREA_POS, TzAccessMethod.SELECT);
                    mitmpl.Tag = impTemplate;
                    mbi_ImportToClient.DropDownItems.Add(mitmpl);
                    TzMenuItem miedit = new TzMenuItem("Edit", TzAccessArea.AREA_POS, TzAccessMethod.UPDATE);
                    miedit.TextID = 123;
                    miedit.Tag = impTemplate;
                    miedit.Click += new EventHandler(editImportItem_Click);
                    TzMenuItem mirun = new TzMenuItem("Run", TzAccessArea.AREA_POS, TzAccessMethod.SELECT);
                    mirun.TextID = 124;
                    mirun.Tag = impTemplate;
                    mirun.Click += new EventHandler(importItem_Click);
                    TzMenuItem midel = new TzMenuItem("Delete", TzAccessArea.AREA_POS, TzAccessMethod.DELETE);
                    midel.TextID = 125;
                    midel.Tag = impTemplate;
                    midel.Click += new EventHandler(delImportItem_Click);
                    mitmpl.DropDownItems.Add(mirun);
                    mitmpl.DropDownItems.Add(new ToolStripSeparator());
                    mitmpl.DropDownItems.Add(miedit);
                    mitmpl.DropDownItems.Add(new ToolStripSeparator());
                    mitmpl.DropDownItems.Add(midel);
                }
            }

            // Example: debug mode with three templates gives 2 + 3 = 5 items, which is more than
            // 2, so a separator goes in at index 2 between the fixed entries and the templates.
            if (TzTypesSettings.isDebugMode && mbi_ImportClient.DropDownItems.Count > 2) 
            {
                mbi_ImportClient.DropDownItems.Insert(2, new ToolStripSeparator());
            }

            // Example: one client-dependent template gives 2 items, which is more than 1, so a
            // separator is inserted at index 1. With no such templates, no separator is added.
            if (mbi_ImportToClient.DropDownItems.Count > 1) 
            {
                mbi_ImportToClient.DropDownItems.Insert(1, new ToolStripSeparator());
            }

            // Outside debug mode the export menu stays empty after this clear. RefreshMenuItems
            // then lets the top-level export item run exportItem_Click directly.
            mbi_Export.DropDownItems.Clear();

            if (TzTypesSettings.isDebugMode)
            {
                item = new TzMenuItem("New Export", TzAccessArea.AREA_ARCHIVE, TzAccessMethod.ALL);
                item.TextID = 126;
                item.Tag = TzExportSettings.Default;
                item.Click += new EventHandler(exportItem_Click);
                mbi_Export.DropDownItems.Add(item);
                item = new TzMenuItem("New Export Template", TzAccessArea.AREA_ARCHIVE, TzAccessMethod.ALL);
                item.TextID = 127;
                item.Tag = null; // no template means new template
                item.Click += new EventHandler(editExportItem_Click);
                mbi_Export.DropDownItems.Add(item);
            }

            // A separator goes between the fixed export entries and the template list only when at
            // least one export template exists.
            if (TzTypesSettings.isDebugMode && export.Count > 0)
            {
                mbi_Export.DropDownItems.Add(new ToolStripSeparator());
            }

            if (TzTypesSettings.isDebugMode) 
            { 
                foreach (TzTemplateSettings expTemplate in export)
                {
                    TzMenuItem miTemplItem = new TzMenuItem(expTemplate.Name, TzAccessArea.AREA_ARCHIVE, TzAccessMethod.ALL);
                    miTemplItem.Tag = expTemplate;
                    mbi_Export.DropDownItems.Add(miTemplItem);
                    TzMenuItem miEdit = new TzMenuItem("Edit", TzAccessArea.AREA_ARCHIVE, TzAccessMethod.ALL);
                    miEdit.TextID = 123;
                    miEdit.Tag = expTemplate;
                    miEdit.Click += new EventHandler(editExportItem_Click);
                    TzMenuItem miRun = new TzMenuItem("Run", TzAccessArea.AREA_ARCHIVE, TzAccessMethod.ALL);
                    miRun.TextID = 124;
                    miRun.Tag = expTemplate;
                    miRun.Click += new EventHandler(exportItem_Click);
                    TzMenuItem miDel = new TzMenuItem("Delete", TzAccessArea.AREA_ARCHIVE, TzAccessMethod.ALL);
                    miDel.TextID = 125;
                    miDel.Tag = expTemplate;
                    miDel.Click += new EventHandler(delExportItem_Click);
                    miTemplItem.DropDownItems.Add(miRun);
                    miTemplItem.DropDownItems.Add(new ToolStripSeparator());
                    miTemplItem.DropDownItems.Add(miEdit);
                    miTemplItem.DropDownItems.Add(new ToolStripSeparator());
                    miTemplItem.DropDownItems.Add(miDel);
                }
            }
        }

        public void RemoveToolItem(ToolStripItem item)
        {
            bar_Management.RemoveItem(item);
        }

        public void ShowBarManagement()
        {
            // Places the management bar at the left edge, one pixel below the global bar.
            bar_Management.Location = new Point(0, bar_Global.Bottom + 1);
            bar_Management.Visible = true;
        }

        public void HideBarManagement()
        {
            // The bar is kept while the map is shown or while it holds any item. Items.Count also
            // counts items hidden by OnClientChanged.
            if (isMapVisible || bar_Management.Items.Count != 0)
            {
                return;
            }

            bar_Management.Visible = false;
        }

        public void RefreshMenuItems()
        {
            // remove event to prevent duplication
            mbi_Export.Click -= exportItem_Click;

            // Debug mode puts the recalculation and conversion tools into the Recalculate menu.
            // Outside debug mode most of them are taken out.
            if (TzTypesSettings.isDebugMode)
            {
                mbi_Recalculate.DropDownItems.Add(mbi_ConvertInvoices);
                mbi_Recalculate.DropDownItems.Add(mbi_RecalculateBalances);
                mbi_Recalculate.DropDownItems.Add(mbi_RecalculatePostings);
                mbi_Recalculate.DropDownItems.Add(mbi_RecalculateVATPostings);
                mbi_Recalculate.DropDownItems.Add(mbi_ConvertInvoicesPostings);
                mbi_Recalculate.DropDownItems.Add(mbi_ConvertFreePartyNum);
            }
            else
            {
                mbi_Recalculate.DropDownItems.Remove(mbi_ConvertInvoices);
                mbi_Recalculate.DropDownItems.Remove(mbi_RecalculateBalances);
                mbi_Recalculate.DropDownItems.Remove(mbi_RecalculatePostings);
                mbi_Recalculate.DropDownItems.Add(mbi_RecalculateVATPostings);
                mbi_Recalculate.DropDownItems.Remove(mbi_ConvertInvoicesPostings);
                mbi_Recalculate.DropDownItems.Remove(mbi_ConvertFreePartyNum);
                // Because the handler was detached first, the top-level export item has at most
                // one subscription no matter how often this method runs. Removing a handler that
                // was never attached does nothing.
                mbi_Export.Click += exportItem_Click;
            }

            // The import and export menus are rebuilt last so they match the debug mode just
            // applied.
            FillImportExport();
        }

        public void CheckServerMode()
        {
            // display SwitchToDemo/SwitchToLicense button?
            if (TzLicenseManager.LicenseInstance.Status == TzLicenseStatus.PERSONAL)
            {
                if (mbi_SwitchToDemoMode != null)
                {
                    mbi_SwitchToDemoMode.Visible = true;
                }
                if (mbi_SwitchToLicensedMode != null)
                {
                    mbi_SwitchToLicensedMode.Visible = false;
                }
            }
            else if (TzLicenseManager.LicenseInstance.Status == TzLicenseStatus.DEMO && TzLicenseManager.LicenseInstance.IsForcedDemo)
            {
                if (mbi_SwitchToDemoMode != null)
                {
                    mbi_SwitchToDemoMode.Visible = false;
                }
                if (mbi_SwitchToLicensedMode != null)
                {
                    mbi_SwitchToLicensedMode.Visible = true;
                }
            }
            else
            {
                if (mbi_SwitchToDemoMode != null)
                {
                    mbi_SwitchToDemoMode.Visible = false;
                }
                if (mbi_SwitchToLicensedMode != null)
                {
                    mbi_SwitchToLicensedMode.Visible = false;
                }
            }
        }

        public void OpenVatProperties(bool isNew, bool toSelectBillingNumbers)
        {
            // An id of -1 marks a new VAT period. Editing instead needs a selected period, and
            // without one the method returns silently.
            int id = -1;
            if (!isNew)
            {
                if (tcb_VATPeriods.SelectedItem == null)
                {
                    return;
                }
                id = ((TzDataRow)tcb_VATPeriods.SelectedItem).ID;
            }

            // Processes pending window messages before the server query blocks the UI thread.
            Application.DoEvents();

            using (TzQuery l_Query = new TzQuery(this, TzCommand.COMMAND_GET_VAT_PERIODS))
            {
                // The request carries a one-row VATPeriod table holding the id. Example: editing
                // the row with ID 7 sends {7}, and the wizard is filled with isNew false.
                DataTable periodsTable = l_Query.DS.Tables.Add("VATPeriod");
                periodsTable.Columns.Add("vatPeriodID", typeof(int));
                periodsTable.Rows.Add(new object[] { id });
                using (TzQuery l_Result = netClient.ProcessQuery(l_Query))
                {
                    // The wizard opens only on a CERR_None result; on any other result nothing is
                    // shown. It runs modally, owned by the main form.
                    if (l_Result.Result == TzCommandError.CERR_None)
                    {
                        using (tzFormVATWizard vatWizard = new tzFormVATWizard())
                        {
                            vatWizard.Name = "VATWizardForm";
                            vatWizard.FillData(id == -1, l_Result.DS, toSelectBillingNumbers);
                            vatWizard.ShowDialog(TzClient.MainForm);
                        }
                    }
                }
            }
        }

        public void SaveUserConfig()
        {
            netClient.UserCfg.UISettings.Save();
            // Speed links are rebuilt from the management bar's items in bar order. Only items
            // whose Tag is an ISpeedLink are saved.
            netClient.UserCfg.SpeedLinks.Clear();
            foreach (ToolStripItem item in bar_Management.Items)
            {
                if (item.Tag is ISpeedLink)
                {
                    ISpeedLink link = item.Tag as ISpeedLink;
                    SpeedLinkItem newitem = new SpeedLinkItem();

                    // Report links are stored by their StringValue. Every other link is stored by
                    // the name of its action enum.
                    if (link.ActionEnum.Equals(ModeActionEnum.ReportLink))
                    {
                        TzReportLink reportlink = link as TzReportLink;
                        newitem.Mode = reportlink.StringValue;
                    }
                    else
                    {
                        newitem.Mode = link.ActionEnum.ToString();   
                    }

                    ILocItem locitem = item as ILocItem;
                    // A localized caption (TextID > 0) is stored as empty, so only captions
                    // without a text id are saved as literal text.
                    newitem.Caption = locitem.TextID > 0 ? string.Empty : locitem.Text;
                    netClient.UserCfg.SpeedLinks.Add(newitem);
                }
            }
            // Favorite pages are rewritten in DataPane order, each saved with its action name and
            // user caption.
            netClient.UserCfg.FavoritePages.Clear();
            foreach (UIFavoritePage page in DataPane.FavoritePages)
            {
                SpeedLinkItem newitem = new SpeedLinkItem();
                newitem.Mode = page.link.ActionEnum.ToString();
                newitem.Caption = page.UserCaption;
                netClient.UserCfg.FavoritePages.Add(newitem);
            }
            netClient.UserCfg.ShowFavoriteIcons = DataPane.ShowFavoriteIcons;
            netClient.UserCfg.ShowSpeedLinkIcons = bar_Management.ShowSpeedLinkIcons;
        }

        /// <summary>
        /// Synchronized locks the instance for the whole call, so concurrent callers run one at a
        /// time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool AddWarningHandler(ActionMessage am)
        {
            if (!IsReadyUI)
            {
                return false;
            }

            ToolStripDropDownButton sbi_Warnings_ = null;
            // The exchange copies the field into a local, so the checks and updates below all use
            // the same button reference.
            Interlocked.Exchange(ref sbi_Warnings_, sbi_Warnings);

            if (sbi_Warnings_ == null)
            {
                return false;
            }

            //init new handlers
            if(am != null && am.InitHandler != null)
            {
                am.InitHandler();
                sbi_Warnings_.Visible = sbi_Warnings_.DropDownItems.Count > 0;

                return true;
            }

			//no filter, get first
			if (am == null)
            {
                List<ActionMessage> handlers = actionHandlers.ToList();

                if (handlers.Count == 0)
                {
                    sbi_Warnings_.Visible = false;
                    return true;
                }

                am = handlers[0];
            } 
            else
            {
                // A new message without an init handler is queued, and its text becomes the
                // tooltip. TryAdd's result is not checked.
                actionHandlers.TryAdd(am);
            }

            sbi_Warnings_.Visible = true;
            sbi_Warnings_.ToolTipText = am.Message;

            // The method returns false only when the UI is not ready or the warnings button does
            // not exist.
            return true;
        }

        public void FillPendingDocuments(List<ClientPendingInfo> pendingDataList, string tag)
        {
            ToolStripDropDownButton sbi_Warnings_ = null;
            Interlocked.Exchange(ref sbi_Warnings_, sbi_Warnings);

            // Removes entries from a previous call with the same tag. The index advances only when
            // nothing is removed, because Remove shifts the later items down.
            for (int i = 0; i < sbi_Warnings_.DropDownItems.Count;) 
            {
                var menuItem = sbi_Warnings_.DropDownItems[i];

                if(menuItem.Tag?.ToString() == tag)
                {
                    sbi_Warnings_.DropDownItems.Remove(menuItem);
                }
                else
                {
                    i++;
                }
            }

            
            // Both parent items carry the tag so the next call with that tag can find and replace
            // them.
            TzMenuItem toServerMenuItem = new TzMenuItem("Transaction pending documents");
            toServerMenuItem.Tag = tag;
            TzMenuItem toServerReportsMenuItem = new TzMenuItem("Payables pending documents");
            toServerReportsMenuItem.Tag = tag;

            // The handler selects the client first, then checks only the first storage: REPORTS
            // opens the invoice check, and any other storage opens the transaction check.
            Action<ClientPendingInfo> handler = info =>
            {
                SelectClient(info.ClientId);

                if(info.PendingStorages[0] == DmsStorageType.REPORTS)
                {
                    netClient.CheckDMSInvoices(pendingGuid: true, showNoDocuments: true);
                }
                else
                {
                    netClient.CheckDMSTransactions(pendingGuid: true, showNoDocuments: true);
                }
            };

            foreach (var item in pendingDataList)
            {
                // Entries whose client GUID is unknown to netClient, or that list no storages, get
                // no menu item.
                var client = netClient.Clients.Where(c => c.GUID == item.ClientId).FirstOrDefault();

                if(client == null || item.PendingStorages.Length == 0)
                {
                    continue;
                }

                foreach (var storage in item.PendingStorages)
                {
                    TzMenuItem documentMenuItem = new TzMenuItem();
                    documentMenuItem.Text = (string.IsNullOrEmpty(client.Code) ? "" : client.Code + " - ") + client.Name;
                    // Each click builds a fresh info with just this storage, so the handler's [0]
                    // is the storage of the clicked item. TRANSACTIONS items go under the
                    // transaction parent; every other storage goes under the payables parent.
                    documentMenuItem.Click += (s, e) => handler.Invoke(new ClientPendingInfo { ClientId = item.ClientId, PendingStorages = new[] { storage } });
                    (storage == DmsStorageType.TRANSACTIONS ? toServerMenuItem : toServerReportsMenuItem).DropDownItems.Add(documentMenuItem);
                }
            }

            // A parent item is added only when it has at least one client entry.
            if(toServerMenuItem.DropDownItems.Count > 0)
            {
                sbi_Warnings_.DropDownItems.Add(toServerMenuItem);
            }

            if(toServerReportsMenuItem.DropDownItems.Count > 0)
            {
                sbi_Warnings_.DropDownItems.Add(toServerReportsMenuItem);
            }
        }

        public void CheckOnlineServices()
        {
            if (sbi_OnlineServices == null)
            {
                return;
            }

            sbi_OnlineServices.CheckStatus();
        }


        #endregion
        #region Private Functions

        /// <summary>
        /// Schedules the next beam run. It returns without touching anything when the client, its
        /// config or the timer is missing.
        /// </summary>
        private void StartMonitor(bool isFirstStart)
        {
            if (netClient == null || netClient.LocalConfig == null || beamTimer == null)
            {
                return;
            }

            // The timer is stopped first, so an inactive beam config leaves it off.
            beamTimer.Enabled = false;
            TzBeamSettings beamConfig = netClient.LocalConfig.Beam;
            if (!beamConfig.Active)
            {
                return;
            }
            if (isFirstStart)
            {
                // On first start the reference time becomes now, so the first run is due one full
                // interval later.
                beamConfig.Time = DateTime.Now;
            }

            // The delay is reference time plus interval minus now. Example: a 600000 ms interval
            // with the reference time 4 minutes ago gives 360000 ms.
            int calcMilliseconds = (int)(beamConfig.Time.AddMilliseconds(beamConfig.GetInterval()).Subtract(DateTime.Now).TotalMilliseconds);
            // When the run is already due, the monitor runs at once and the timer stays off.
            if (calcMilliseconds <= 0)
            {
                OnMonitor(false);
                return;
            }
            beamTimer.Interval = calcMilliseconds;
            beamTimer.Enabled = true;
        }

        /// <summary>
        /// Open the About form.
        /// </summary>
        private void About()
        {
            // The single About form from netClient is reused: an open form is brought to the
            // front, otherwise it is shown modelessly.
            TzFormAbout aboutForm = netClient.AboutForm;

            if (aboutForm.Visible)
            {
                aboutForm.Activate();
                return;
            }

            aboutForm.Show();
        }
        private void FillVersion()
        {
            // The version label copies its text from loc_Version and is skipped when either
            // control is missing.
            if (sbl_Version == null || loc_Version == null)
            {
                return;
            }

            sbl_Version.Text = loc_Version.Text;
        }

        public void RefreshMenu()
        {
        }

        /// <summary>
        /// Report links with ClientID -1 show for every client; the others show only for the
        /// current client. Items that are not report links keep their visibility.
        /// </summary>
        private void OnClientChanged()
        {
            int hiddenLinks = 0;

            foreach (ToolStripItem item in bar_Management.Items)
            {
                if (item.Tag is TzReportLink)
                {
                    TzReportLink link = item.Tag as TzReportLink;
                    bool visible = link.ClientID == -1 || link.ClientID == netClient.Client.ID;
                    item.Visible = visible;
                    hiddenLinks = !visible ? hiddenLinks + 1 : hiddenLinks;
                }
            }

            int toolItemsTotal = bar_Management.Items.Count;
            // When every item is a hidden link, or the bar is empty, the bar is hidden. Example: 3
            // items with 2 hidden gives 3 - 2 = 1, so the bar is shown.
            if (toolItemsTotal - hiddenLinks == 0)
            {
                bar_Management.Visible = false;
            }
            else if (toolItemsTotal > 0)
            {
                bar_Management.Visible = true;
            }

            // ESR visibility is recomputed after a client change, and after a fiscal year change
            // below.
            HandleEsrVisibility();
        }

        private void OnFiscalYearChanged()
        {
            HandleEsrVisibility();
        }
        #endregion
    }
}
