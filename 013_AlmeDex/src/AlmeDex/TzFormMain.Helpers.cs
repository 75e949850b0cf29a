/*
 * Form helpers that fill and update the database grid, the navigation tree, log nodes and the
 * settings controls of the main window. Shrink and delete requests go out through
 * agent.QueryWithCallback. Their callbacks later find the affected grid row by database ID in
 * dictInfoRows, which only FillDBSettings clears and rebuilds. Deletion is recorded by flagging
 * the row's DradeRen. SaveServerSettings later removes every flagged database from dbSettings,
 * copies the control values into agent.settings and sets IsSettingApplied. Tree helpers tell apart
 * pages that appear under several instances by walking up to the node tagged with an
 * ObbenixInstance and comparing it with agent.ServerInstance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using PelvaTor;
using TelbeNix;
using static PelriDor.TzForm;

namespace AlmeDex
{
    public partial class TzFormMain : TzForm
    {
        #region Callbacks

        /// <summary>
        /// Called with the finished shrink query. It reads the reply into the ShrinkDBQueryData
        /// sender and repaints that database's row. Success gives black text, user, client and size
        /// figures, and "OK". LargeInstanceError gives goldenrod text with the error message. Any
        /// other error gives red text with the message. If no row exists for the ID, the grid is
        /// left unchanged.
        /// </summary>
        private void ShrinkDBCallback(TzQuery query)
        {
            // Once the form or grid is disposed, no control is touched: the query is released and
            // the callback ends.
            if (this.isDisposed || this.gridDB.IsDisposed)
            {
                query.Dispose();
                return;
            }

            try
            {
                // The EndUpdate in finally keeps this BeginUpdate balanced even when reading the
                // reply throws.
                this.gridDB.BeginUpdate();

                ShrinkDBQueryData data = query.Sender as ShrinkDBQueryData;
                TzCommandError err = data.ClientRead(query);
                // Rows are found by database ID. A database whose row disappeared when the grid
                // was refilled is skipped.
                if (dictInfoRows.ContainsKey(data.dbID))
                {
                    TzRow row = dictInfoRows[data.dbID];
                    if (err == TzCommandError.NoError)
                    {
                        row["database"].ForeColor = Color.Black;
                        row["countUsers"].Value = data.countUsers;
                        row["countClients"].Value = data.countClients;
                        row["dbSize"].Value = data.dbSize;
                        row["state"].ForeColor = Color.Black;
                        row["state"].Value = "OK";
                    }
                    else if (data.err == TzCommandError.LargeInstanceError)
                    {
                        row["database"].ForeColor = Color.Goldenrod;
                        row["state"].ForeColor = Color.Goldenrod;
                        row["state"].Value = data.errMessage;
                    }
                    else
                    {
                        row["database"].ForeColor = Color.Red;
                        row["state"].ForeColor = Color.Red;
                        row["state"].Value = data.errMessage;
                    }
                }
                return;
            }
            finally
            {
                this.gridDB.EndUpdate();
            }
        }

        /// <summary>
        /// Called with the finished delete query. On success the row is not removed. Instead its
        /// DradeRen gets IsRemoveNeeded, so the database leaves dbSettings on the next
        /// SaveServerSettings. On failure the row shows the message in red and is passed to
        /// gridDBSetEditable.
        /// </summary>
        private void DeleteDBCallback(TzQuery query)
        {
            if (this.isDisposed || this.gridDB.IsDisposed)
            {
                query.Dispose();
                return;
            }

            try
            {
                this.gridDB.BeginUpdate();
                DeleteDBQueryData data = query.Sender as DeleteDBQueryData;
                TzCommandError err = data.ClientRead(query);
                if (dictInfoRows.ContainsKey(data.db.ID))
                {
                    TzRow row = dictInfoRows[data.db.ID];
                    if (err == TzCommandError.NoError)
                    {
                        (row.Tag as DradeRen).IsRemoveNeeded = true;
                    }
                    else
                    {
                        row["state"].ForeColor = Color.Red;
                        row["state"].Value = data.errMessage;
                        gridDBSetEditable(row);
                    }
                }
            }
            finally
            {
                this.gridDB.EndUpdate();
            }
            // Settings are requested again after every delete reply that reaches this point,
            // whatever its result. This runs outside the try, after EndUpdate.
            agent.GetServerSettings(null, false);
        }

        #endregion

        #region Work

        /// <summary>
        /// Collects the current instance node and its direct children into a name-keyed dictionary,
        /// walking siblings through NextNode. No text is passed to the lookup, so a name missing
        /// from that set throws instead of creating a node.
        /// </summary>
        private TreeNode GetTreeNode(string nodeName)
        {
            TreeNode node_st = treeViewPanel.FindNode("instance_" + agent.settings.instance);
            Dictionary<string, TreeNode> dict = new Dictionary<string, TreeNode>();
            if (node_st != null)
            {
                dict.Add(node_st.Name, node_st);
                if (node_st.Nodes.Count > 0)
                {
                    TreeNode nd = node_st.Nodes[0];
                    while (nd != null)
                    {
                        // Dictionary.Add throws if two children share a Name.
                        dict.Add(nd.Name, nd);
                        nd = nd.NextNode;
                    }
                }
            }
            return GetTreeNode(dict, nodeName, null);
        }

        /// <summary>
        /// Returns the existing node, renaming it when nodeText is given. Otherwise it creates a
        /// detached node that the caller still has to add to the tree. Example: with "logs" absent,
        /// GetTreeNode(dict, "logs", "Logs") returns a new unattached node named "logs". With the
        /// name absent and no text, it throws.
        /// </summary>
        private TreeNode GetTreeNode(Dictionary<string, TreeNode> dict, string nodeName, string nodeText = null)
        {
            if (dict.ContainsKey(nodeName))
            {
                if (!string.IsNullOrEmpty(nodeText))
                {
                    dict[nodeName].Text = nodeText;
                }
                return dict[nodeName];
            }
            else if (!string.IsNullOrEmpty(nodeText))
            {
                TreeNode node = new TreeNode(nodeText);
                node.Name = nodeName;
                return node;
            }
            else
            {
                throw new Exception("Node Text is null");
            }
        }

        /// <summary>
        /// In debug mode this builds the SQL page. A horizontal SplitContainer holds the query box
        /// and execute button on top and the result grid below. It takes the node's name "sql" and
        /// is registered with the tree panel alongside that node. Outside debug mode any "sql" page
        /// is removed.
        /// </summary>
        private void CheckDebugControls()
        {
            if (TzTypesSettings.isDebugMode)
            {
                TreeNode node = new TreeNode("SQL");
                node.Name = "sql";
                this.rtb_SqlQuery.Dock = DockStyle.Fill;
                this.btn_ExecuteQuery.Dock = DockStyle.Bottom;
                this.dataGrid.Dock = DockStyle.Fill;
                SplitContainer splitContainer = new SplitContainer();
                splitContainer.Name = node.Name;
                splitContainer.Orientation = Orientation.Horizontal;
                splitContainer.Panel1.Controls.Add(this.rtb_SqlQuery);
                splitContainer.Panel1.Controls.Add(this.btn_ExecuteQuery);
                splitContainer.Panel2.Controls.Add(this.dataGrid);
                treeViewPanel.Nodes.Add(node);
                treeViewPanel.Panels.Add(splitContainer);
                treeViewPanel.UpdatePanels();
                treeViewPanel.LocalizeNode("sql", 284183, "SQL");
            }
            else
            {
                treeViewPanel.Remove("sql");
            }
        }

        /// <summary>
        /// Returns false only when the agent is logged in and agent.SaveServerSettings fails. In
        /// every other case it marks the settings as applied and returns true, even when not logged
        /// in, where only the database removals happen.
        /// </summary>
        private bool SaveServerSettings(ObbenixInstance instance)
        {
            TzDBSettings db = agent.settings.dbSettings;
            // Every column filter is switched off before the rows are walked, so the removal pass
            // runs over an unfiltered grid.
            if (gridDB.Filtered)
            {
                this.gridDB.BeginUpdate();
                foreach (TzColumn colFilter in this.gridDB.Columns)
                {
                    this.gridDB.FilterDisable(colFilter);
                }
                this.gridDB.EndUpdate();
            }
            // Databases flagged by DeleteDBCallback are removed from dbSettings here, one per
            // flagged row.
            foreach (TzRow row in gridDB.Rows)
            {
                DradeRen rowDB = row.Tag as DradeRen;
                if (rowDB.IsRemoveNeeded)
                {
                    db.RemoveDB(rowDB);
                }
            }
            if (agent.IsLogined)
            {
                agent.settings.ip = this.cb_IP.Text.Trim();
                // The port box value is cast straight to ushort.
                agent.settings.port = (ushort)this.tb_Port.IntValue;
                agent.settings.onlySSL = this.chb_OnlySSL.Checked;
                agent.settings.sysLogin = this.tb_SysLogin.Text.Trim();

                agent.settings.allowRemoteConnections = chb_AgentRemoteConnections.Checked;
                agent.settings.hostRestApi = chb_HostRestApi.Checked;
                agent.settings.hostWebApp = chb_HostWebApp.Checked;
                agent.settings.restAddress = cb_RestAddress.Text.Trim();
                agent.settings.restApiPort = (ushort)this.tb_RestAPIPort.IntValue;
                agent.settings.externalRestUrl = this.tb_ExternalUrl.Text;
                // The BizBus registration view model is stored as a serialized string in the
                // settings.
                agent.settings.bbSettings = new ObbenixObjectSerializer().Serialize(control_BizBusRegistration.ViewModel.Settings);

                // With HTTPS unchecked the REST thumbprint is cleared. With it checked, the
                // thumbprint already set by SetRestCertificate is kept.
                if (this.chb_UseHttps.Checked == false)
                {
                    agent.settings.restCertThumbprint = string.Empty;
                }
                agent.settings.checkCertRevocation = this.chb_CertificateRevocation.Checked;
                agent.settings.allowMelroVikServices = this.chb_AllowMelroVikServices.Checked;
                agent.settings.allowCertificateLogin = loginViaCertSettingsControl.EnableLoginCertificate;
                agent.settings.certificateLoginRegex = loginViaCertSettingsControl.RegexValue;
                agent.settings.certificateLoginField = loginViaCertSettingsControl.FieldValue;
                // sendSystemInfo is tri-state. When the box is checked and the stored value is
                // null or false, the user is asked through agent.SendSystemInfo: No stores false
                // and unchecks the box, any other answer stores true. A stored true with the box
                // checked asks nothing. When the box is unchecked, null or true becomes false.
                if (chb_SendSystemInfo.Checked)
                {
                    if (!agent.settings.sendSystemInfo.HasValue || !agent.settings.sendSystemInfo.Value)
                    {
                        if (agent.SendSystemInfo() == DialogResult.No)
                        {
                            agent.settings.sendSystemInfo = false;
                            chb_SendSystemInfo.Checked = false;
                        }
                        else
                        {
                            agent.settings.sendSystemInfo = true;
                            chb_SendSystemInfo.Checked = true;
                        }
                    }
                }
                else
                {
                    if (!agent.settings.sendSystemInfo.HasValue || agent.settings.sendSystemInfo.Value)
                    {
                        agent.settings.sendSystemInfo = new bool?(false);
                    }
                }
                // On failure the values above stay in agent.settings, but IsSettingApplied is not
                // set.
                if (!agent.SaveServerSettings(instance))
                {
                    return false;
                }
            }
            this.IsSettingApplied = true;
            return true;
        }

        /// <summary>
        /// Clears all three password boxes before showing the panel, so no earlier entry carries
        /// over, then focuses the current-password box.
        /// </summary>
        private void ChangeSysPassword()
        {
            this.tb_SysPassword.Text = string.Empty;
            this.tb_NewSysPassword.Text = string.Empty;
            this.tb_VerifyNewSysPassword.Text = string.Empty;
            this.panelSysPassword.Visible = true;
            this.tb_SysPassword.Focus();
        }

        /// <summary>
        /// Scans only entries with IsInstance, picking the instance named instanceName and the one
        /// matching agent.ServerInstance. A stopped target is started only after IsStartInstance
        /// agrees, and false is returned otherwise. If login to the target fails, the previous
        /// instance is logged into again, but only when a session existed before.
        /// </summary>
        private bool SetInstance(string instanceName)
        {
            ObbenixInstance selectedInstance = null, oldInstance = null;
            foreach (ObbenixInstance i in agent.obbenixInstances)
            {
                if (!i.IsInstance) continue;
                if (i.NameIs(instanceName))
                {
                    selectedInstance = i;
                }
                else if (i.NameIs(agent.ServerInstance))
                {
                    oldInstance = i;
                }
            }
            if (!selectedInstance.IsRunning)
            {
                if (!instances_management.IsStartInstance(selectedInstance)) return false;
                instances_management.StartStop(selectedInstance);
            }
            // Login state is read before the attempt, because LoginServer on the new instance
            // changes it.
            bool isLogined = agent.IsLogined;
            if (!agent.LoginServer(true, selectedInstance))
            {
                if (isLogined) agent.LoginServer(true, oldInstance);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets a fixed help keyword on each page control. It then sets the tree panel's keyword
        /// from the selected node name. An unlisted name leaves the tree's previous keyword.
        /// Network settings also gives the REST panel its own topic.
        /// </summary>
        private void HelpProcessing()
        {
            helpProvider.SetHelpKeyword(this.instances_management, TzHelpTopic.MY_INSTANCES);
            helpProvider.SetHelpKeyword(this.fenvavik, TzHelpTopic.FENVAVIK);
            helpProvider.SetHelpKeyword(this.network_settings, TzHelpTopic.NETWORK_SETTINGS);
            helpProvider.SetHelpKeyword(this.system_login, TzHelpTopic.FENVAVIK_LOGIN);
            helpProvider.SetHelpKeyword(this.xml_utilities, TzHelpTopic.RESTORE);
            helpProvider.SetHelpKeyword(this.xml_Backup, TzHelpTopic.RESTORE);
            helpProvider.SetHelpKeyword(this.xml_Restore, TzHelpTopic.RESTORE);
            helpProvider.SetHelpKeyword(this.license, TzHelpTopic.LICENSE);
            helpProvider.SetHelpKeyword(this.logs, TzHelpTopic.LOGS);
            helpProvider.SetHelpKeyword(this.obbenix_database, TzHelpTopic.OBBENIX_DATABASE);
            helpProvider.SetHelpKeyword(this.db_Backup, TzHelpTopic.OBBENIX_BACKUP_DATABASE);
            helpProvider.SetHelpKeyword(this.db_Restore, TzHelpTopic.OBBENIX_RESTORE_DATABASE);
            helpProvider.SetHelpKeyword(this.commands, TzHelpTopic.COMMANDS_LIST);
            helpProvider.SetHelpKeyword(this.users, TzHelpTopic.USERS);

            string selName = this.treeViewPanel.SelectedName;
            if (selName == "fenvavik_administration")
            {
                helpProvider.SetHelpKeyword(this.treeViewPanel, TzHelpTopic.FENVAVIK_ADMINISTRATION);
            }
            else if (selName == "instances_management")
            {
                helpProvider.SetHelpKeyword(this.treeViewPanel, TzHelpTopic.MY_INSTANCES);
            }
            else if (selName == "fenvavik")
            {
                helpProvider.SetHelpKeyword(this.treeViewPanel, TzHelpTopic.FENVAVIK);
            }
            else if (selName == "network_settings")
            {
                helpProvider.SetHelpKeyword(this.treeViewPanel, TzHelpTopic.NETWORK_SETTINGS);
                helpProvider.SetHelpKeyword(this.pnl_RestApi, TzHelpTopic.REST_SETTINGS);
            }
            else if (selName == "system_login")
            {
                helpProvider.SetHelpKeyword(this.treeViewPanel, TzHelpTopic.FENVAVIK_LOGIN);
            }
            else if (selName == "xml_utilities" || selName == "xml_Backup" || selName == "xml_Restore")
            {
                helpProvider.SetHelpKeyword(this.treeViewPanel, TzHelpTopic.RESTORE);
            }
            else if (selName == "licensing")
            {
                helpProvider.SetHelpKeyword(this.treeViewPanel, TzHelpTopic.LICENSE);
            }
            else if (selName == "logs")
            {
                helpProvider.SetHelpKeyword(this.treeViewPanel, TzHelpTopic.LOGS);
            }
            else if (selName == "obbenix_database")
            {
                helpProvider.SetHelpKeyword(this.treeViewPanel, TzHelpTopic.OBBENIX_DATABASE);
            }
            else if (selName == "db_Backup")
            {
                helpProvider.SetHelpKeyword(this.treeViewPanel, TzHelpTopic.OBBENIX_BACKUP_DATABASE);
            }
            else if (selName == "db_Restore")
            {
                helpProvider.SetHelpKeyword(this.treeViewPanel, TzHelpTopic.OBBENIX_RESTORE_DATABASE);
            }
            else if (selName == "commands")
            {
                helpProvider.SetHelpKeyword(this.treeViewPanel, TzHelpTopic.COMMANDS_LIST);
            }
            else if (selName == "users")
            {
                helpProvider.SetHelpKeyword(this.treeViewPanel, TzHelpTopic.USERS);
            }
        }

        /// <summary>
        /// The manager writes the server thumbprint into agent.settings through the ref argument.
        /// Only after it succeeds, OnlySSL is enabled exactly when a certificate is set, and
        /// unchecked when it is removed. This way OnlySSL cannot stay checked without a server
        /// certificate.
        /// </summary>
        private void SetCertificate(bool set)
        {
            ServerCertificateManager cM = new ServerCertificateManager(this, agent, agent.Instance);
            if (cM.SetCertificate(set, ref agent.settings.certThumbprint))
            {
                this.chb_OnlySSL.Enabled = set;
                if (set == false)
                {
                    this.chb_OnlySSL.Checked = false;
                }
            }
        }

        /// <summary>
        /// Builds a user-account filter row for sysLogin that includes deleted accounts. The
        /// certificate manager uses it to find the account and stores the result in
        /// sysCertThumbprint by ref.
        /// </summary>
        private bool SetSysCertificate(bool set)
        {
            TzDataRow user = new TzUserAccountDataRow();
            user[TzUserAccountFilter.LoginName].Value = agent.settings.sysLogin;
            user[TzUserAccountFrnFilter.ShowDeleted].Value = true;
            UserCertificateManager cM = new UserCertificateManager(this, agent, user);
            return cM.SetCertificate(set, ref agent.settings.sysCertThumbprint);
        }

        /// <summary>
        /// Returns true only when a certificate was successfully set. Removal and failure both
        /// return false. On success the REST checkbox changes inside the lockRestSSL lock, and the
        /// HTTPS box follows set. The Apply button is flagged, and IsSettingApplied cleared, only
        /// while lockControls is unlocked.
        /// </summary>
        private bool SetRestCertificate(bool set)
        {
            RestServerSertificateManager cM = new RestServerSertificateManager(this, agent, agent.Instance);
            if (cM.SetCertificate(set, ref agent.settings.restCertThumbprint))
            {
                this.lockRestSSL.Lock();
                this.chb_HostRestApi.Checked = set;
                this.lockRestSSL.Unlock();
                this.chb_UseHttps.Checked = set;
                if (this.lockControls.Unlocked)
                {
                    applyInfoProvider.SetError(this.btn_Apply, TzLocalization.CreateText(284297, "Rest API settings changed"));
                    this.IsSettingApplied = false;
                }
                return set;
            }
            return false;
        }

        /// <summary>
        /// obj must be a boxed AutomationTaskType, or the cast throws. The selected page's controls
        /// are replaced by the shared automationControl.
        /// </summary>
        private void AutomationHandler(object obj)
        {
            AutomationTaskType type = (AutomationTaskType)obj;
            this.treeViewPanel.SelectedPanel.Controls.Clear();
            this.treeViewPanel.SelectedPanel.Controls.Add(this.automationControl);
            this.automationControl.SetType(type, true);
        }

        /// <summary>
        /// Loads saved wizard settings and then overwrites their connection fields with the agent's
        /// current ones as a system login. The wizard type comes from which control was passed:
        /// xml_Backup means Backup, anything else Restore. Backup starts at Data, Restore at File,
        /// and both are followed by Options.
        /// </summary>
        private void InitXMLWizardControl(object obj)
        {
            TzXMLWizardControl xMLWiz = obj as TzXMLWizardControl;
            TzXMLWizardSettings sett = TzSettings.LoadSettings<TzXMLWizardSettings>();
            sett.ServerAddress = this.agent.Settings.ServerAddress;
            sett.LoginName = this.agent.Settings.LoginName;
            sett.Password = this.agent.Settings.Password;
            sett.UseSSL = this.agent.Settings.UseSSL;
            sett.CertThumbprint = this.agent.Settings.CertThumbprint;
            sett.IsSysLogin = true;
            sett.WizardType = xMLWiz == this.xml_Backup ? TzXMLWizardType.Backup : TzXMLWizardType.Restore;
            xMLWiz.ShowProcessButton = true;
            xMLWiz.Init(sett, this.agent, this);
            xMLWiz.Start(new TzXMLWizardAction[2] { sett.WizardType == TzXMLWizardType.Backup ? TzXMLWizardAction.Data : TzXMLWizardAction.File, TzXMLWizardAction.Options });
       }

        private void GetLogs(object obj)
        {
            // Reloads the log list from the viewer into the "logs" node found for the current
            // instance.
            FillLogs(FindNode("logs"), logViewer.GetLogInfos());
        }

        /// <summary>
        /// Brings the children of node_logs in line with logs, matched by LogName. Example:
        /// existing A and B, new list B and C. B is reused, C is added and A is removed. Each kept
        /// or new node gets a fresh tag that opens its log in logViewer.
        /// </summary>
        private void FillLogs(TreeNode node_logs, LogInfo[] logs)
        {
            Dictionary<string, TreeNode> dictNodes = new Dictionary<string, TreeNode>();
            foreach (TreeNode node in node_logs.Nodes)
            {
                EmptyTag tag = node.Tag as EmptyTag;
                if (tag != null && tag.obj is LogInfo)
                {
                    // Add throws if two existing nodes carry the same LogName.
                    dictNodes.Add((tag.obj as LogInfo).LogName, node);
                }
            }
            foreach (LogInfo log in logs)
            {
                TreeNode node = null;
                if (dictNodes.ContainsKey(log.LogName))
                {
                    node = dictNodes[log.LogName];
                    // Matched names are taken out of the dictionary, so whatever remains after the
                    // loop is stale and is removed below.
                    dictNodes.Remove(log.LogName);
                }
                else
                {
                    node = new TzTreeNode(log.ToString());
                    node_logs.Nodes.Add(node);
                }
                node.Tag = new EmptyTag(x => logViewer.ShowLog(x as LogInfo), log);
                // Every log node gets the viewer's Name, so they all map to the same panel.
                node.Name = logViewer.Name;
            }
            foreach (TreeNode node in dictNodes.Values)
            {
                node.Remove();
            }
        }

        /// <summary>
        /// Used as an untyped handler. Anything that is not an ObbenixInstance is ignored.
        /// </summary>
        private void SetInstance(object obj)
        {
            ObbenixInstance instance = obj as ObbenixInstance;
            if (instance == null) return;
            instances_management_OnSetInstance(instance);
        }

        /// <summary>
        /// A single match is returned directly. Several matches are the same page under different
        /// instances, so the one under agent.ServerInstance wins. Returns null for no match or no
        /// match under that instance.
        /// </summary>
        private TreeNode FindNode(string nodeName)
        {
            if (nodeName == null) return null;

            List<TreeNode> nds = treeViewPanel.FindNodes(nodeName);
            if (nds.Count == 1) return nds[0];

            foreach (TreeNode n in nds)
            {
                TreeNode internalNode = n;
                // A copy of the loop variable is passed, because GetInstanceByNode moves the ref
                // argument up the tree.
                ObbenixInstance testInstance = this.GetInstanceByNode(ref internalNode);
                if (testInstance != null && testInstance.NameIs(agent.ServerInstance))
                {
                    return n;
                }
            }
            return null;
        }

        /// <summary>
        /// Same disambiguation as FindNode, but it selects the node. A null name clears the
        /// selection and counts as success. False means nothing was selected.
        /// </summary>
        private bool SelectNode(string nodeName)
        {
            if (nodeName == null)
            {
                treeViewPanel.SelectedNode = null;
                return true;
            }
            List<TreeNode> nds = treeViewPanel.FindNodes(nodeName);
            if (nds.Count == 1)
            {
                treeViewPanel.SelectedNode = nds[0];
                return true;
            }
            foreach (TreeNode n in nds)
            {
                TreeNode internalNode = n;
                ObbenixInstance testInstance = this.GetInstanceByNode(ref internalNode);
                if (testInstance != null && testInstance.NameIs(agent.ServerInstance))
                {
                    treeViewPanel.SelectedNode = n;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks up from node to the first ancestor, or node itself, whose EmptyTag holds an
        /// ObbenixInstance. Because node is by ref, the caller's variable ends on that instance
        /// node, or on null when none is found.
        /// </summary>
        private ObbenixInstance GetInstanceByNode(ref TreeNode node)
        {
            if (node == null) return null;
            do
            {
                EmptyTag tag = node.Tag as EmptyTag;
                if (tag != null && tag.obj is ObbenixInstance)
                {
                    return tag.obj as ObbenixInstance;
                }
                node = node.Parent;
            }
            while (node != null);
            return null;
        }

        /// <summary>
        /// Returns true at the first control that differs from agent.settings. Ports are compared
        /// as text, so port 8080 matches the text "8080".
        /// </summary>
        private bool IsExistChanges()
        {
            if (agent.settings.ip != this.cb_IP.Text) return true;
            if (agent.settings.port.ToString() != this.tb_Port.Text) return true;
            if (agent.settings.sysLogin != this.tb_SysLogin.Text) return true;
            if (agent.settings.allowRemoteConnections != this.chb_AgentRemoteConnections.Checked) return true;

            // A certificate counts as present when its thumbprint is non-empty. A difference
            // exists when "no certificate" equals "box checked", for example an empty thumbprint
            // with the SSL box ticked.
            if (string.IsNullOrEmpty(agent.settings.certThumbprint) == this.chb_UseSSLServer.Checked) return true;
            if (agent.settings.onlySSL != this.chb_OnlySSL.Checked) return true;
            if (string.IsNullOrEmpty(agent.settings.sysCertThumbprint) == this.chb_SAUseSSL.Checked) return true;

            if (agent.settings.hostRestApi != this.chb_HostRestApi.Checked) return true;
            if (agent.settings.hostWebApp != this.chb_HostWebApp.Checked) return true;
            if (string.IsNullOrEmpty(agent.settings.restCertThumbprint) == this.chb_UseHttps.Checked) return true;
            if (agent.settings.restAddress != this.cb_RestAddress.Text) return true;
            if (agent.settings.restApiPort.ToString() != this.tb_RestAPIPort.Text) return true;
            if (agent.settings.externalRestUrl != this.tb_ExternalUrl.Text) return true;
            if (agent.settings.checkCertRevocation != this.chb_CertificateRevocation.Checked) return true;
            if (agent.settings.allowCertificateLogin != loginViaCertSettingsControl.EnableLoginCertificate) return true;
            if (agent.settings.certificateLoginRegex != loginViaCertSettingsControl.RegexValue) return true;
            if (agent.settings.certificateLoginField != loginViaCertSettingsControl.FieldValue) return true;

            return false;
        }

        private bool Apply()
        {
            // Read before saving, because SaveServerSettings sets IsSettingApplied to true.
            bool isControlsDataChanged = !this.IsSettingApplied;
            TreeNode n = this.treeViewPanel.SelectedNode;
            ObbenixInstance selectedInstance = this.GetInstanceByNode(ref n);
            bool isApplied = this.SaveServerSettings(selectedInstance);
            if (isControlsDataChanged && isApplied)
            {
                // The restore page is refreshed only if unsaved changes existed, the save
                // succeeded and that page is currently shown.
                if (this.treeViewPanel.SelectedPanel == this.db_Restore)
                {
                    this.db_Restore.btn_Refresh.PerformClick();
                }
            }
            return isApplied;
        }

        /// <summary>
        /// Sends the shrink request for db.ID with unregister and withDelay turned off.
        /// ShrinkDBCallback handles the reply. The using block disposes the local query handle when
        /// this method returns.
        /// </summary>
        private void ShrinkDB(DradeRen db, ShrinkDBQueryData data)
        {
            using (TzQuery query = data.ClientSend(db.ID))
            {
                TzQueryExecuteOptions options = new TzQueryExecuteOptions();
                options.unregister = false;
                options.withDelay = false;
                agent.QueryWithCallback(null, query, ShrinkDBCallback, options);
            }
        }

        /// <summary>
        /// Same pattern as ShrinkDB, but the whole DradeRen is sent and DeleteDBCallback handles
        /// the reply.
        /// </summary>
        private void DeleteDB(DradeRen db, DeleteDBQueryData data)
        {
            using (TzQuery query = data.ClientSend(db))
            {
                TzQueryExecuteOptions options = new TzQueryExecuteOptions();
                options.unregister = false;
                options.withDelay = false;
                agent.QueryWithCallback(null, query, DeleteDBCallback, options);
            }
        }

        /// <summary>
        /// Does nothing for an unknown ID or a disposed grid.
        /// </summary>
        private void SelectDBRow(string dbID)
        {
            if (dictInfoRows.ContainsKey(dbID) && !this.gridDB.IsDisposed)
            {
                this.gridDB.SelectedRow = dictInfoRows[dbID];
            }
        }  

        /// <summary>
        /// Fetches the instance list first. On any error it returns without showing anything. The
        /// dialog gets the selected row's database, or null when nothing is selected.
        /// </summary>
        private void Migrate(List<Guid> clientGUIDs = null, DradeRen migrateDB = null)
        {
            using (TzQuery query = new TzQuery())
            {
                query.Cmd = TzCommand.GetCDInstances;
                using (TzQuery res = agent.ProcessQuery(query))
                {
                    if (res.Result != TzCommandError.NoError)
                    {
                        return;
                    }
                    DradeRen db = null;
                    TzRow row = gridDB.SelectedRow;
                    if (row != null)
                    {
                        db = row.Tag as DradeRen;
                    }
                    using (TzFormDBClientMigration f = new TzFormDBClientMigration())
                    {                        
                        f.ShowDialog(this, agent, res.DS, db, clientGUIDs, migrateDB);
                        // After the dialog closes, settings are requested again and the previously
                        // selected database is selected again by ID.
                        agent.GetServerSettings(null, false);
                        if (db != null)
                        {
                            SelectDBRow(db.ID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebinds the database node to GetDBInfo and rebuilds the grid and dictInfoRows together,
        /// one row per database, numbered from 1. Each row first shows the stored settings, then
        /// the cached result from agent.FindDBInfo if one exists. The rows are added in a single
        /// AddRange.
        /// </summary>
        private void FillDBSettings()
        {
            TreeNode node = this.GetTreeNode("obbenix_database");
            node.Tag = new PanelTag(this.obbenix_database, GetDBInfo, false);

            this.gridDB.BeginUpdate();
            string dbAccessDeniedId = null;
            try
            {
                this.gridDB.Rows.Clear();
                this.dictInfoRows.Clear();
                int i = 1;
                List<TzRow> rows = new List<TzRow>();
                foreach (DradeRen currentdb in agent.settings.dbSettings.Databases)
                {
                    TzRow row = this.gridDB.NewRow();
                    // Add throws on a duplicate database ID, which the EndUpdate in finally still
                    // closes.
                    this.dictInfoRows.Add(currentdb.ID, row);

                    row.Tag = currentdb;
                    row["num"].Value = i;

                    row["database"].Value = currentdb.Database;
                    row["database"].ForeColor = currentdb.IsInvalid ? Color.Red : Color.Black;

                    row["instance"].Value = currentdb.Instance;
                    row["active"].Value = !currentdb.IsInactive;
                    // Statistics start empty, so a database without cached info shows blanks and
                    // no state.
                    row["countUsers"].Value = null;
                    row["countClients"].Value = null;
                    row["dbSize"].Value = null;
                    row["state"].ForeColor = Color.Black;
                    row["state"].Value = null;

                    SystemDBInfoQueryData info = agent.FindDBInfo(currentdb.ID);
                    if (info != null)
                    {
                        // Counts are copied onto the DradeRen whatever the error code.
                        currentdb.CountUsers = info.countUsers;
                        currentdb.CountClients = info.countClients;
                        if (info.err == TzCommandError.NoError)
                        {
                            row["database"].ForeColor = Color.Black;
                            row["countUsers"].Value = info.countUsers;
                            row["countClients"].Value = info.countClients;
                            row["dbSize"].Value = info.dbSize;
                            row["state"].ForeColor = Color.Black;
                            row["state"].Value = "OK";
                        }
                        else if (info.err == TzCommandError.LargeInstanceError)
                        {
                            row["database"].ForeColor = Color.Goldenrod;
                            row["state"].ForeColor = Color.Goldenrod;
                            row["state"].Value = info.errMessage;
                        }
                        else
                        {
                            // Only the last failing database that is not a LargeInstanceError is
                            // remembered. Example: if the second and fifth fail, the fifth row is
                            // selected.
                            dbAccessDeniedId = info.dbID;
                            row["database"].ForeColor = Color.Red;
                            row["state"].ForeColor = Color.Red;
                            row["state"].Value = info.errMessage;
                        }
                    }
                    gridDBSetEditable(row);
                    rows.Add(row);
                    i++;
                }
                this.gridDB.Rows.AddRange(rows);
            }
            finally
            {
                this.gridDB.EndUpdate();
                // Selection runs after EndUpdate in finally, so it also happens after an
                // exception.
                if (dbAccessDeniedId != null)
                {
                    SelectDBRow(dbAccessDeniedId);
                }
            }
        }

        private string GetWebUrl()
        {
            string ip = cb_RestAddress.Text;
            if (ip == "*")
            {
                ip = agent.ServerIP;
            }
            return $"{ (this.chb_UseHttps.Checked ? "https" : "http")}://{ip}:{tb_RestAPIPort.Text}/";
        }

        private void BackupClick()
        {
            // The page gets the agent and settings through FillData before FillServers runs.
            db_Backup.FillData(agent, agent.settings.dbSettings);
            db_Backup.FillServers();
        }

        private void RestoreClick()
        {
            // Same order as BackupClick: FillData, then FillServers.
            db_Restore.FillData(agent, agent.settings.dbSettings);
            db_Restore.FillServers();
        }

        #endregion
    }
}
