/*
 * Keeps the main window in step with the agent: it polls the agent's command journal into the
 * commands grid, runs a requested start-up action once the form has been shown, builds one
 * navigation subtree per server instance, copies the agent's settings into the settings controls,
 * and updates the database grid. Methods that can be called from worker threads re-invoke
 * themselves on the UI thread before touching controls. State carried between calls includes the
 * `_cmdDate` watermark, the `dictCommandRow` and `dictInfoRows` row maps, and the `lockControls`
 * guard held while controls are filled. Tree nodes carry `EmptyTag` objects built from the refresh
 * methods near the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using IxtaVik;
using TelbeNix;
using PelvaTor;
using PelriDor;

namespace AlmeDex
{
    /// <summary>
    /// Главная форма AlmeDex
    /// </summary>
    public partial class TzFormMain : TzForm
    {
        /// <summary>
        /// Runs the base handling first, then updates the debug-only controls.
        /// </summary>
        protected override void OnDebugModeChanged()
        {
            base.OnDebugModeChanged();
            CheckDebugControls();
        }

        /// <summary>
        /// After the base resize, re-applies the stored splitter distance, since a size change can
        /// alter the split panel layout.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            TryToSetSplitterDistance();
        }

        /// <summary>
        /// Exceptions reported by the task manager go to the agent's log under the "TaskManager"
        /// source. Nothing is logged while `agent` is null, and the base method is not called.
        /// </summary>
        protected override void OnExceptionHandled(Exception ex)
        {
            agent?.OnLogException("TaskManager", ex);
        }
        /// <summary>
        /// Polls the agent for commands changed since `_cmdDate` and merges them into
        /// `gridCommands`, then trims the grid toward `MaxCountVisibleCommands`. With `reset`, the
        /// watermark goes back to `DateTime.MinValue` and the grid and row map are emptied, so the
        /// next fetch reloads the whole journal.
        /// </summary>
        internal void UpdateCommands(bool reset = false)
        {
            if (reset)
            {
                // `MinValue` as the watermark makes the next `GetCommands` call ask for
                // everything.
                _cmdDate = DateTime.MinValue;
                gridCommands.ClearRows();
                dictCommandRow.Clear();
            }
            // Becomes true only if at least one command arrived, and decides whether `EndUpdate`
            // redraws rows.
            var isUpdater = false;
            gridCommands.BeginUpdate();
            try
            {
                // The state enum value doubles as the image index. Start is enabled only when the
                // server is stopped and Stop only when it is running; every other shown state
                // disables both.
                btn_State.ImageIndex = (int)agent.State;
                switch (agent.State)
                {
                    case TzServerState.Unknown:
                        btn_Start.Enabled = btn_Stop.Enabled = false;
                        break;
                    case TzServerState.Init:
                        btn_Start.Enabled = btn_Stop.Enabled = false;
                        break;
                    case TzServerState.Running:
                        btn_Start.Enabled = false;
                        btn_Stop.Enabled = true;
                        break;
                    case TzServerState.Stoped:
                        btn_Start.Enabled = true;
                        btn_Stop.Enabled = false;
                        break;
                } // switch
                // A null result ends the method early, but the `finally` block still closes the
                // grid update, with no redraw.
                var arr = agent.GetCommands(_cmdDate);
                if (arr == null)
                    return;
                var newRows = new List<TzRow>();
                foreach (var it in arr)
                {
                    // Moves the watermark to the newest modification time seen. For example,
                    // commands modified at 10:01 and 10:03 leave `_cmdDate` at 10:03 for the next
                    // poll.
                    if (_cmdDate < it.modify)
                        _cmdDate = it.modify;
                    isUpdater = true;
                    // A command counts as finished once its result is anything other than
                    // `PROCESSING`.
                    var isReady = it.cmdResult != TzCommandError.PROCESSING;
                    //слегка оптимизируем (интересно, насколько это полезно окажется?):
                    //если строки с указанным исламе нет, то добавляем, иначе ищем в словаре и берем строку из него
                    TzRow dr = null;
                    if (dictCommandRow.ContainsKey(it.cmdID))
                        dr = dictCommandRow[it.cmdID];
                    // Only a new row gets the fields that never change (number, command, start
                    // time, info). Rows are collected in `newRows` and added in one batch.
                    if (dr == null)
                    {
                        dr = gridCommands.NewRow();
                        dictCommandRow.Add(it.cmdID, dr);
                        newRows.Add(dr);
                        dr["number"].Value = it.index;
                        dr["cmd"].Value = it.cmd;
                        dr["command"].Value = it.CommandText;
                        dr["startTime"].Value = it.startTime;
                        dr["info"].Value = it.info;
                    }
                    // The changing fields are refreshed on every poll. The Tag keeps the latest
                    // `CmdInfo`, which the trimming below reads.
                    dr.Tag = it;
                    dr["client"].Value = it.login;
                    dr["stopTime"].Value = it.endTime;
                    dr["stopTime"].Visible = isReady;
                    dr["res"].Value = isReady ? it.cmdResult.ToString() : "PROCESS";
                    dr["result"].Value = isReady ? TzLocalization.GetEnumText(it.cmdResult, false) : PROCESSING;
                } // Each
                // Trimming runs only when rows were added in this call.
                if (newRows.Count > 0)
                {
                    gridCommands.Rows.AddRange(newRows);
                    //подсчитаем: сколько цепочек закончились, чтоб далее просто их удалить
                    var countToRemove = gridCommands.Rows.Count - agent.AgentSettings.MaxCountVisibleCommands;
                    // The overflow is the number of rows above the configured maximum. For
                    // example, 105 rows with a maximum of 100 give 5.
                    if (countToRemove > 0)
                    {
                        // Counts the leading rows that are still processing, stopping at the first
                        // finished one. Every row skipped this way is unfinished, so the scan
                        // below collects the same finished rows it would from the start.
                        var countToAnalyze = 0;
                        foreach (TzRow dr in gridCommands.Rows)
                        {
                            var isReady = ((CmdInfo)dr.Tag).cmdResult != TzCommandError.PROCESSING;
                            if (isReady)
                                break;
                            countToAnalyze++;
                        }
                        // Finished rows are gathered in grid order, so the earliest ones are
                        // removed first.
                        var readyRows = new List<TzRow>();
                        for (var i = countToAnalyze; i < gridCommands.Rows.Count; i++)
                        {
                            var dr = gridCommands.Rows[i];
                            if (((CmdInfo)dr.Tag).cmdResult != TzCommandError.PROCESSING)
                                readyRows.Add(dr);
                        }
                        // Rows still processing are never removed, so the grid can stay above the
                        // maximum. For example, an overflow of 5 with only 3 finished rows removes
                        // 3.
                        var cntRemove = Math.Min(countToRemove, readyRows.Count);
                        if (cntRemove > 0)
                        {
                            var list = new List<TzRow>();
                            for (var i = 0; i < cntRemove; i++)
                            {
                                var dr = readyRows[i];
                                var cd = (CmdInfo)dr.Tag;
                                if (dictCommandRow.ContainsKey(cd.cmdID))
                                {
                                    dictCommandRow.Remove(cd.cmdID);
                                }
                                list.Add(dr);
                            }
                            // The removed rows were already taken out of `dictCommandRow`, so a
                            // later update for the same `cmdID` would create a new row.
                            gridCommands.Rows.Remove(list);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during the merge is shown to the user instead of being rethrown.
                TzFormException.ShowException(ex);
            }
            finally
            {
                // Redraws rows only when commands arrived; otherwise the update is closed with no
                // redraw.
                gridCommands.EndUpdate(isUpdater ? TzGridRedrawObjectType.ROWS : TzGridRedrawObjectType.NONE);
            }
        }
        /// <summary>
        /// Executes the action which started during Start events (first)
        /// </summary>
        /// <param name="action">action to perform</param>
        internal Task ExecuteAction(WindowAction action)
        {
            // Without a login no action can run. The user is warned, the form closes, and an
            // already completed task is returned.
            if (!agent.IsLogined)
            {
                MessageBox.Show(this, TzLocalization.CreateText(284218, "You have to connect to any server instance first"),
                    TzLocalization.CreateText(284115, "AlmeDex"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Close();
                return Task.CompletedTask;
            }
            // Queues the work on `_taskManager` under the name "ExecuteAction". The queued
            // delegate starts an `async void` local function and returns as soon as that function
            // reaches its first incomplete await, so the action itself finishes later on its own.
            return _taskManager.AddTask(() =>
            {

                // Exceptions thrown inside this `async void` function are not seen by the queued
                // delegate.
                async void actionToPerform()
                {
                    // Restores a minimized window so the selected page is visible.
                    if (WindowState == FormWindowState.Minimized)
                        WindowState = FormWindowState.Normal;
                    // Waits until `_tcsShown` completes, so that nodes are selected only after the
                    // form has been shown.
                    await _tcsShown.Task;

                    switch (action)
                    {
                        // Both cases only make sure some node is selected, falling back to the
                        // "instances_management" node.
                        case WindowAction.NONE:
                        case WindowAction.NEW_CONNECTION:
                            if (treeViewPanel.SelectedNode == null)
                                treeViewPanel.Select("instances_management");
                            break;
                        // Moves to the system login page and opens the password change only when
                        // its button is enabled.
                        case WindowAction.SET_PASSWORD:
                            if (treeViewPanel.SelectedNode == null)
                                treeViewPanel.Select("instances_management");
                            SelectNode("system_login");
                            if (btn_ChangeSysPassword.Enabled)
                                ChangeSysPassword();
                            break;
                        // Moves to the server page and asks the agent for a setup file only when
                        // the matching button allows it.
                        case WindowAction.SELECT_SETUP_FILE:
                            if (treeViewPanel.SelectedNode == null)
                                treeViewPanel.Select("instances_management");
                            SelectNode("fenvavik");
                            if (btn_SetSetupFile.Enabled)
                                agent.SelectSetupFile();
                            break;
                    } // switch
                } // func
                // Started without awaiting, which is why the delegate can return before the action
                // completes.
                actionToPerform();
            }, 0, "ExecuteAction");
        } // ExecuteAction

        #region ... Data ...
        /// <summary>
        /// Syncs the instance subtrees under `node_fenvavik_administration` with
        /// `agent.obbenixInstances`. Instances already in the tree keep their existing nodes
        /// unchanged, new instances get a full subtree, and instance nodes with no matching
        /// instance are removed at the end.
        /// </summary>
        internal void FillObbenixInstances()
        {
            // Re-enters itself on the UI thread when called from another thread.
            if (InvokeRequired)
            {
                Invoke(new NullEventHandler(FillObbenixInstances));
                return;
            }
            // Controls are locked only while the instances panel is visible, but the `finally`
            // block unlocks in every case.
            if (instances_management.Visible)
                lockControls.Lock();
            try
            {
                // Starts as the list of existing instance nodes. Each node matched below is taken
                // off the list, so whatever is left is stale.
                var oldInstanceNodes = treeViewPanel.FindNodes("instance_");

                if (agent != null)
                {
                    // Entries whose `IsInstance` is false get no node. Any old node for them stays
                    // in the stale list and is removed.
                    foreach (var v in agent.obbenixInstances)
                        if (v.IsInstance)
                        {
                            // Nodes are named "instance_" plus the instance name. That name is
                            // both how existing nodes are found and what makes them stale.
                            var node_instance = treeViewPanel.FindNode("instance_" + v.Name);
                            // A fresh map for each instance. It is filled only by `GetTreeNode`
                            // and is used later to decide whether the instance node is expanded.
                            var expanded = new Dictionary<string, TreeNode>();
                            if (node_instance != null)
                                oldInstanceNodes.Remove(node_instance);
                            else
                            {
                                node_instance = GetTreeNode(expanded, "instance_" + v.Name, TzLocalization.CreateText(284256, "Instance {0}", v.ToString()));
                                // The node's Tag pairs `SetInstance` with this instance.
                                node_instance.Tag = new EmptyTag(SetInstance, v);

                                var node_obbenix = GetTreeNode(expanded, "fenvavik", TzLocalization.CreateText(284119, "Obbenix Server"));
                                var node_NetworkSettings = GetTreeNode(expanded, "network_settings", TzLocalization.CreateText(284258, "Network Settings"));
                                var node_login = GetTreeNode(expanded, "system_login", TzLocalization.CreateText(284259, "System User"));


                                var nodexmlBackup = GetTreeNode(expanded, "xml_Backup", TzLocalization.CreateText(284260, "XML Backup"));
                                nodexmlBackup.Tag = new EmptyTag(InitXMLWizardControl, this.xml_Backup);
                                var nodexmlRestore = GetTreeNode(expanded, "xml_Restore", TzLocalization.CreateText(284261, "XML Restore"));
                                nodexmlRestore.Tag = new EmptyTag(InitXMLWizardControl, this.xml_Restore);
                                var nodeXMLUtilities = GetTreeNode(expanded, "xml_utilities", TzLocalization.CreateText(284262, "XML Backup / XML Restore"));
                                // The XML group node opens the same backup wizard as its Backup
                                // child.
                                nodeXMLUtilities.Tag = new EmptyTag(InitXMLWizardControl, this.xml_Backup);
                                // Children are added only when the node has none yet, so a node
                                // that already has children is not given them a second time.
                                if (nodeXMLUtilities.Nodes.Count == 0)
                                    nodeXMLUtilities.Nodes.AddRange(new TreeNode[] { nodexmlBackup, nodexmlRestore });

                                // The license, log and user groups are cleared and refilled each
                                // time, so their child order is fixed.
                                var n1 = GetTreeNode(expanded, "license", TzLocalization.CreateText(284349, "Server License"));
                                n1.Tag = new EmptyTag(licenseControl.ShowLicenseInfo);
                                var n2 = GetTreeNode(expanded, "licenses", TzLocalization.CreateText(284350, "Company Licenses"));
                                n2.Tag = new EmptyTag(RefreshLicenses);
                                var node_license = GetTreeNode(expanded, "licenseManagement", TzLocalization.CreateText(284263, "License Management"));
                                node_license.Nodes.Clear();
                                node_license.Nodes.Add(n1);
                                node_license.Nodes.Add(n2);
                                node_license.Expand();

                                var node_command = GetTreeNode(expanded, "commands", TzLocalization.CreateText(284267, "Commands"));
                                var node_log = GetTreeNode(expanded, "logs", TzLocalization.CreateText(284264, "Log Management"));
                                // Selecting the log group calls `GetLogs` with the "logs" key.
                                node_log.Tag = new EmptyTag(GetLogs, "logs");
                                node_log.Nodes.Clear();
                                node_log.Nodes.Add(node_command);

                                var node_database = GetTreeNode(expanded, "obbenix_database", TzLocalization.CreateText(284265, "Database Management"));


                                var nodeDbBackup = GetTreeNode(expanded, "db_Backup", TzLocalization.CreateText(284291, "Backup"));
                                nodeDbBackup.Tag = new EmptyTag(BackupClick);
                                var nodeDbRestore = GetTreeNode(expanded, "db_Restore", TzLocalization.CreateText(284292, "Restore"));
                                nodeDbRestore.Tag = new EmptyTag(RestoreClick);
                                // Backup and Restore are added under the database node only if it
                                // has no children yet.
                                if (node_database.Nodes.Count == 0)
                                    node_database.Nodes.AddRange(new TreeNode[] { nodeDbBackup, nodeDbRestore });

                                var node_users = GetTreeNode(expanded, "userManagement", TzLocalization.CreateText(284266, "User Management"));
                                node_users.Tag = new EmptyTag(RefreshUsers);
                                // No Tag is assigned here to the certificate-login node, unlike
                                // the other user nodes.
                                var n1_users = GetTreeNode(expanded, "loginViaCertificate", TzLocalization.Localize("ID_LOGIN_VIA_CERTIFICATE"));
                                var n2_users = GetTreeNode(expanded, "users", TzLocalization.CreateText(284351, "Users"));
                                n2_users.Tag = new EmptyTag(RefreshUsers);
                                var n3_users = GetTreeNode(expanded, "userGroups", TzLocalization.CreateText(284352, "User Groups"));
                                n3_users.Tag = new EmptyTag(RefreshUserGroups);
                                var n4_users = GetTreeNode(expanded, "clients", TzLocalization.CreateText(284353, "Clients"));
                                n4_users.Tag = new EmptyTag(RefreshClients);
                                var n5_users = GetTreeNode(expanded, "connections", TzLocalization.CreateText(284354, "Active Connections"));
                                n5_users.Tag = new EmptyTag(RefreshConnections);

                                // Child order is Users, User Groups, certificate login, Clients,
                                // Active Connections, which is not the order the nodes were
                                // created in.
                                node_users.Nodes.Clear();
                                node_users.Nodes.Add(n2_users);
                                node_users.Nodes.Add(n3_users);
                                node_users.Nodes.Add(n1_users);
                                node_users.Nodes.Add(n4_users);
                                node_users.Nodes.Add(n5_users);
                                node_users.Expand();

                                var node_automation = GetTreeNode(expanded, "automation", TzLocalization.CreateText(284276, "Automation"));
                                node_automation.Tag = new EmptyTag(AutomationHandler, AutomationTaskType.ALL);

                                var au1_automation = GetTreeNode(expanded, "integration", TzLocalization.Localize("3rd. Party Integration"));
                                var au2_automation = GetTreeNode(expanded, "bizbus", TzLocalization.Localize("BizBus Integration"));

                                var au3_automation = GetTreeNode(expanded, "automationMaintenance", TzLocalization.Localize("Maintenance tasks"));
                                au3_automation.Tag = new EmptyTag(AutomationHandler, AutomationTaskType.MAINTENANCE);
                                var au4_automation = GetTreeNode(expanded, "automationClient", TzLocalization.Localize("Client tasks"));
                                au4_automation.Tag = new EmptyTag(AutomationHandler, AutomationTaskType.CLIENT);
                                var au5_automation = GetTreeNode(expanded, "automationReport", TzLocalization.Localize("Report tasks"));
                                au5_automation.Tag = new EmptyTag(AutomationHandler, AutomationTaskType.REPORT);

                                // The three task-type nodes share `AutomationHandler`; only their
                                // `AutomationTaskType` argument differs from the parent's `ALL`.
                                node_automation.Nodes.AddRange(new TreeNode[] { au3_automation, au4_automation, au5_automation });
                                node_automation.Expand();

                                au1_automation.Nodes.Clear();
                                au1_automation.Nodes.Add(au2_automation);
                                au1_automation.Expand();

                                // The ten group nodes are attached, and the instance node is added
                                // under the administration node, only when the instance node has
                                // no children yet.
                                if (node_instance.Nodes.Count == 0)
                                {
                                    new List<TreeNode>(new TreeNode[]
                                            {
                                                node_obbenix, node_NetworkSettings, node_login, nodeXMLUtilities,
                                                node_license, node_log, node_database, node_users, node_automation, au1_automation
                                            }).ForEach(n =>
                                            {
                                                node_instance.Nodes.Add(n);
                                            });
                                    node_instance.Expand();
                                    node_fenvavik_administration.Nodes.Add(node_instance);
                                }

                                // Marks the instance named in `agent.settings.instance`, compared
                                // ordinally and ignoring case.
                                var bp_load = StringComparer.OrdinalIgnoreCase.Compare(agent.settings.instance, v.Name) == 0;
                                // An expansion state recorded in `expanded` under the instance
                                // node's name takes priority. Otherwise only the current instance
                                // is expanded.
                                if (expanded.ContainsKey(node_instance.Name) ? expanded[node_instance.Name].IsExpanded : bp_load)
                                {
                                    node_instance.Expand();
                                }
                                else
                                {
                                    node_instance.Collapse();
                                }
                                // Logs are filled only into the current instance's log node.
                                if (bp_load)
                                {
                                    FillLogs(node_log, agent.obbenixLogs.ToArray());
                                }
                            }
                        }
                    node_fenvavik_administration.Expand();
                }
                // Removes the stale instance nodes. When `agent` is null the loop above is
                // skipped, so every instance node is removed.
                foreach (var v in oldInstanceNodes)
                    v.Remove();
            }
            finally
            {
                // Always unlocks and shows the instances panel, even if building the tree failed.
                lockControls.Unlock();
                instances_management.Visible = true;
            }
        } // FillObbenixInstances

        /// <summary>
        /// Copies the agent's connection and server settings into the settings page. It first
        /// clears and disables every field, then fills and enables them only when the agent is
        /// logged in, so a disconnected agent leaves the page empty. Afterwards it marks the
        /// settings as applied and refreshes the connection QR code.
        /// </summary>
        internal void FillData()
        {
            if (InvokeRequired)
            {
                Invoke(new NullEventHandler(FillData));
                return;
            }
            // `lockControls` is held for the whole fill and released in `finally`.
            lockControls.Lock();
            try
            {
                // The reset block sets the state shown when not logged in. The values set here
                // stay unless the login branch below overwrites them.
                cb_IP.Items.Clear();
                cb_IP.Text = string.Empty;
                cb_IP.Enabled = false;
                tb_Port.Text = string.Empty;
                tb_Port.Enabled = false;
                cb_RestAddress.Items.Clear();
                cb_RestAddress.Text = string.Empty;
                tb_RestAPIPort.Text = string.Empty;
                tb_RestAPIPort.Enabled = false;
                chb_HostRestApi.Enabled = false;
                chb_UseHttps.Enabled = false;
                chb_HostWebApp.Enabled = false;
                tb_SysLogin.Text = string.Empty;
                tb_ObbenixVersion.Text = string.Empty;
                tb_DBVersion.Text = string.Empty;
                line_Updates.Enabled = false;
                line_Archive.Enabled = false;
                chb_AllowMelroVikServices.Checked = true; // The default value unlike TS!
                chb_SendSystemInfo.Checked = true; // The default value unlike TS!
                // The SSL icon is shown next to the server text only for SSL connections;
                // otherwise the item shows text only.
                if (agent.IsSSL)
                {
                    tsi_Server.Image = TzTypesSettings.SSL.ToBitmap();
                    tsi_Server.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                }
                else
                    tsi_Server.DisplayStyle = ToolStripItemDisplayStyle.Text;
                miAutoStart.Checked = agent.AgentSettings.AutoStart;
                tsi_Server.Text = TzLocalization.CreateText(284257, "Server: {0}", agent.ServerAddress2);
                // The server label and its separator are visible only while the agent is
                // connected.
                tsi_Server.Visible = separatorServer.Visible = agent.IsConnected;
                // Logged-in branch: fills every field from `agent.settings`.
                if (agent.IsLogined)
                {
                    cb_IP.Items.AddRange(agent.settings.IPList.ToArray());
                    cb_IP.Text = agent.settings.ip;
                    cb_IP.Enabled = true;
                    tb_Port.Text = agent.settings.port.ToString();
                    tb_Port.Enabled = true;
                    tb_SysLogin.Text = agent.settings.sysLogin;
                    tb_ObbenixVersion.Text = agent.settings.serverVersion;
                    tb_DBVersion.Text = agent.settings.dbVersion;
                    chb_AgentRemoteConnections.Checked = agent.settings.allowRemoteConnections;
                    line_Updates.Enabled = agent.settings.IsLocalServer;
                    line_Archive.Enabled = agent.settings.IsLocalServer;
                    // The certificate checkboxes and their dependent controls are set while
                    // `lockSSL` is held. The two other SSL groups below are bracketed the same way
                    // with `lockSASSL` and `lockRestSSL`.
                    lockSSL.Lock();
                    chb_UseSSLServer.Checked = !String.IsNullOrEmpty(agent.settings.certThumbprint);
                    chb_OnlySSL.Checked = agent.settings.onlySSL;
                    chb_OnlySSL.Enabled = lbl_ViewCertificate.Enabled = lbl_ChangeCertificate.Enabled = chb_UseSSLServer.Checked;
                    lockSSL.Unlock();
                    lockSASSL.Lock();
                    chb_SAUseSSL.Checked = !String.IsNullOrEmpty(agent.settings.sysCertThumbprint);
                    btn_SAChangeCert.Enabled = btn_CAViewCert.Enabled = chb_SAUseSSL.Checked;
                    lockSASSL.Unlock();
                    cb_RestAddress.Items.AddRange(agent.settings.IP4List.ToArray());
                    cb_RestAddress.Text = agent.settings.restAddress;
                    tb_RestAPIPort.Text = agent.settings.restApiPort.ToString();
                    tb_RestAPIPort.Enabled = true;
                    lockRestSSL.Lock();
                    chb_HostRestApi.Checked = agent.settings.hostRestApi;
                    chb_HostRestApi.Enabled = true;
                    // Web app hosting and HTTPS are enabled only when REST API hosting is checked.
                    chb_HostWebApp.Enabled = chb_HostRestApi.Checked;
                    chb_HostWebApp.Checked = agent.settings.hostWebApp;
                    chb_UseHttps.Enabled = chb_HostRestApi.Checked;
                    chb_UseHttps.Checked = agent.settings.useHttps;
                    chb_CertificateRevocation.Checked = agent.settings.checkCertRevocation;
                    // The REST certificate buttons depend on the HTTPS box set just above, so this
                    // assignment must come after it.
                    btn_RestApiChangeCertificate.Enabled = btn_RestApiViewCertificate.Enabled = chb_UseHttps.Checked;
                    this.tb_ExternalUrl.Text = agent.settings.externalRestUrl;
                    lockRestSSL.Unlock();

                    // Fills the database settings while `lockControls` is still held.
                    FillDBSettings();
                    // Filling Integration properties

                    // BizBus
                    BizBusSettings bbs = this.control_BizBusRegistration.ViewModel.Settings = string.IsNullOrEmpty(agent.settings.bbSettings) ? new BizBusSettings() : new ObbenixObjectSerializer().Deserialize(agent.settings.bbSettings, typeof(BizBusSettings)) as BizBusSettings;
                    // The BizBus checkbox and the registration control both follow the `Enabled`
                    // flag of the settings. An empty `bbSettings` string gives a new default
                    // `BizBusSettings`.
                    chb_BizBusIntegration.Checked = control_BizBusRegistration.Visible = bbs.Enabled;

                    tb_ArchivePath.Text = agent.settings.archivePath;
                    chb_AllowMelroVikServices.Checked = agent.settings.allowMelroVikServices;
                    // A null `sendSystemInfo` keeps the default checked state set in the reset
                    // block.
                    if (agent.settings.sendSystemInfo != null)
                        chb_SendSystemInfo.Checked = (bool)agent.settings.sendSystemInfo;

                    this.loginViaCertSettingsControl.EnableLoginCertificate = agent.settings.allowCertificateLogin;
                    this.loginViaCertSettingsControl.RegexValue = agent.settings.certificateLoginRegex;
                    this.loginViaCertSettingsControl.FieldValue = agent.settings.certificateLoginField;
                }
            }
            finally
            {
                // Runs even if filling failed, so the lock is always released.
                lockControls.Unlock();
                IsSettingApplied = true; //прочитали, теперь все именно по новой
            }
            // Runs after the lock is released, whether or not the agent is logged in.
            RefreshConnectionQrCode();
        } // FillData

        /// <summary>
        /// Shows or hides the break button and its separator on the status strip, moving to the
        /// strip's thread when needed.
        /// </summary>
        internal void AbortEnabled(bool enabled)
        {
            if (statusStrip.InvokeRequired)
            {
                statusStrip.Invoke(new Bool2EventHandler(AbortEnabled), enabled);
                return;
            }
            toolStripSeparatorBreak.Visible = enabled;
            tsb_Break.Visible = enabled;
        }
        #endregion

        #region ... Database Control Handlers ...
        /// <summary>
        /// Applies a batch of database status results to the rows already in `dictInfoRows`;
        /// results with an unknown `dbID` are ignored. After the update, the last database that
        /// reported an error is selected.
        /// </summary>
        internal void FillDBInfo(List<SystemDBInfoQueryData> dbInfoList)
        {
            // Holds the ID of the last errored database. It stays null when no result is an error.
            string num = null;
            try
            {
                gridDB.BeginUpdate();
                foreach (var info in dbInfoList)
                {
                    if (dictInfoRows.ContainsKey(info.dbID))
                    {
                        var dr = dictInfoRows[info.dbID];
                        // The row's database object gets the user and client counts whatever its
                        // status is.
                        var d = dr.Tag as DradeRen;
                        d.CountClients = info.countClients;
                        d.CountUsers = info.countUsers;
                        dr["active"].Value = !info.isInactive;
                        if (info.err == TzCommandError.OK)
                        {
                            dr["database"].ForeColor = Color.Black;
                            dr["countUsers"].Value = info.countUsers;
                            dr["countClients"].Value = info.countClients;
                            dr["dbSize"].Value = info.dbSize;
                            dr["state"].ForeColor = Color.Black;
                            dr["state"].Value = "OK";
                        }
                        else
                        if (info.err == TzCommandError.RESTORING) //если в процессе востановления
                        {
                            // While a restore is in progress, the count and size cells keep their
                            // previous values and only the state text and colour change.
                            dr["database"].ForeColor = Color.Goldenrod;
                            dr["state"].ForeColor = Color.Goldenrod;
                            dr["state"].Value = info.errMessage;
                        }
                        else
                        {
                            // Any other error marks the row red. A later failing entry overwrites
                            // this ID, so the last one wins.
                            num = info.dbID;
                            dr["database"].ForeColor = Color.Red;
                            dr["state"].ForeColor = Color.Red;
                            dr["state"].Value = info.errMessage;
                        }
                    }
                }
            }
            finally
            {
                gridDB.EndUpdate();
                // The errored row is selected only after `EndUpdate` has closed the batch.
                if (num != null)
                    SelectDBRow(num);
            }
        }

        /// <summary>
        /// Removes a deleted database from the settings and applies the change. If the settings no
        /// longer contain it, nothing is done.
        /// </summary>
        internal void OnDatabaseDeleted(DradeRen db)
        {
            if (agent.settings.dbSettings.IsDBExists(db))
            {
                agent.settings.dbSettings.RemoveDB(db);
                Apply();
            }
        }
        #endregion

        #region ... Common Control Handlers ...
        /// <summary>
        /// Restores `splitterDistance` on the tree panel. It is skipped while the panel is null,
        /// the form is hidden or its width is zero, and any failure is logged instead of thrown.
        /// </summary>
        private void TryToSetSplitterDistance()
        {
            try
            {
                // The null check covers size events that arrive before `treeViewPanel` has been
                // assigned.
                if (treeViewPanel != null && Visible && this.Width > 0)
                    treeViewPanel.SplitterDistance = splitterDistance;
            }
            catch (Exception e)
            {
                agent.OnLogException("TzFormMain.TryToSetSplitterDistance", e);
            }
        }

        /// <summary>
        /// This method and the four below each reload one user or license page from the agent. Node
        /// Tags created in `FillObbenixInstances` point to them.
        /// </summary>
        private void RefreshUsers()
        {
            users.RefreshData(agent);
        }

        private void RefreshUserGroups()
        {
            userGroups.RefreshData(agent);
        }

        private void RefreshClients()
        {
            clients.RefreshData(agent);
        }

        private void RefreshConnections()
        {
            connections.RefreshData(agent);
        }

        private void RefreshLicenses()
        {
            licenses.RefreshData(agent);
        }
        #endregion

        #region ... MDBs page control logic ...
        /// <summary>
        /// Makes every cell in the row editable except the "num", "instance" and "state" columns,
        /// which stay read-only.
        /// </summary>
        private void gridDBSetEditable(TzRow row)
        {
            foreach (TzColumn dc in gridDB.Columns)
                if (dc.Name == "num" || dc.Name == "instance" || dc.Name == "state")
                    row[dc].Editable = false;
                else
                    row[dc].Editable = true;
        }
        #endregion

        #region ...Functionality

        /// <summary>
        /// Repaints every database row from the agent's cached status. The `object` argument must
        /// be a boxed bool; true clears the agent's cache first.
        /// </summary>
        private void GetDBInfo(object refreshObj)
        {
            // Clears the agent's cached DB info before the rows are repainted.
            if ((bool)refreshObj)
                agent.ClearDBInfo();
            gridDB.BeginUpdate();
            try
            {
                foreach (TzRow r in gridDB.Rows)
                {
                    var mdb = r.Tag as DradeRen;
                    var info = agent.FindDBInfo(mdb.ID);
                    // Without cached info the value cells are emptied and the state colour goes
                    // back to black; the database name colour is left as it was.
                    if (info == null)
                    {
                        r["countUsers"].Value = null;
                        r["countClients"].Value = null;
                        r["dbSize"].Value = null;
                        r["state"].ForeColor = Color.Black;
                        r["state"].Value = null;
                    }
                    else
                    if (info.err == TzCommandError.OK)
                    {
                        // Unlike `FillDBInfo`, this path writes only grid cells and leaves the
                        // counts on the row's database object unchanged.
                        r["database"].ForeColor = Color.Black;
                        r["countUsers"].Value = info.countUsers;
                        r["countClients"].Value = info.countClients;
                        r["dbSize"].Value = info.dbSize;
                        r["state"].ForeColor = Color.Black;
                        r["state"].Value = "OK";
                    }
                    else
                    if (info.err == TzCommandError.RESTORING) //если в процессе востановления
                    {
                        r["database"].ForeColor = Color.Goldenrod;
                        r["state"].ForeColor = Color.Goldenrod;
                        r["state"].Value = info.errMessage;
                    }
                    else
                    {
                        // Errors are shown in red, but no row is selected here.
                        r["database"].ForeColor = Color.Red;
                        r["state"].ForeColor = Color.Red;
                        r["state"].Value = info.errMessage;
                    }
                }
            }
            finally
            {
                gridDB.EndUpdate();
            }
        }
        #endregion
    }
}
