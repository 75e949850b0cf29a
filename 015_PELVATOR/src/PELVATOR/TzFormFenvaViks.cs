/*
 * Dialog for picking a server from two tabs: saved recent servers, or servers found on the
 * network. InitForm fills the Recent list from client settings and starts a background thread.
 * Each round, that thread marks local instances with a running process and tries a TCP connect to
 * localhost and to every name LanItems yields. The thread hands each result list to FillServers,
 * which marshals onto the UI thread and rebuilds the Network list. DoneForm sets isExit and aborts
 * the thread. Server and RecentServers give the caller the choice and the recent list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

using PelriDor;
using IxtaVik;
using JalraRex;


namespace PelvaTor
{
    public class TzFormFenvaViks : TzForm
    {
        #region [Components]

        private TzTabControl tabControl;
        private TzTabPage pageRecent;
        private ListView lv_Servers;
        private ImageList imageList;
        private IContainer components;
        private TzTabPage pageNetwork;
        private TzButton btn_OK;
        private TzButton btn_Cancel;
        private ListView lv_Recent;

        #endregion

        #region [Variables]

        /// <summary>
        /// Runs LanThreadProcess; started at the end of InitForm and stopped in DoneForm.
        /// </summary>
        private Thread lanThread;
        /// <summary>
        /// Set on the UI thread and read by the LAN thread, but only at the start of each round,
        /// and a round can last many seconds.
        /// </summary>
        private Boolean isExit = false;
        private TzLabel lbl_RetrievingData;
        private TzContextMenuStrip cm_Recent;
        private TzMenuItem mi_Delete;
        private Int32 hash;

        #endregion

        #region [Constructor]

        public TzFormFenvaViks()
        {
        }

        #endregion

        #region [Properties]

        /// <summary>Die Anmeldeeinstellungen des Clients (zuletzt benutzte Server).</summary>
        TzClientSettings TzClientSettings { get { return TzClient.ClientSettings; } }

        /// <summary>
        /// Text of the selected item in the active tab's list, or an empty string when nothing is
        /// selected; MultiSelect is off, so there is at most one.
        /// </summary>
        public String Server
        {
            get
            {
                ListView lv = isRecent ? lv_Recent : lv_Servers;
                return lv.SelectedItems.Count > 0 ? lv.SelectedItems[0].Text : String.Empty;
            }
        }

        public Boolean isRecent
        {
            get { return tabControl.SelectedTab == pageRecent; }
        }

        /// <summary>
        /// Recent items in display order; when the Network tab is active and its selection is new,
        /// it goes in front. Example: recent [a, b] with "c" chosen on Network gives [c, a, b], and
        /// with "a" chosen gives [a, b].
        /// </summary>
        public String[] RecentServers
        {
            get
            {
                Int32 cnt = lv_Recent.Items.Count;
                List<String> list = new List<String>();
                for (Int32 i = 0; i < cnt; i++)
                {
                    list.Add(lv_Recent.Items[i].Text);
                }

                if (!isRecent && !( list.Contains(Server)))
                    list.Insert(0, Server);
                    
                return list.ToArray();
            }
        }
        #endregion

        #region [Overrides]

        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();

            lv_Recent.Items.Clear();
            lv_Recent.LargeImageList = imageList;

            // The designer leaves this list disabled.
            lv_Recent.Enabled = true;

            String[] servers = TzClientSettings.GetServers();

            // A single blank entry is replaced by "localhost" in standalone mode, otherwise by
            // this machine's name.
            if (servers.Length == 1 && String.IsNullOrEmpty(servers[0].Trim()))
            {
                servers[0] = TzTypesSettings.Standalone ? "localhost" : Environment.MachineName;
            }

            List<String> items = new List<String>(servers.Length);
            foreach (String server in servers)
            {   
                // Names are trimmed and lowercased before the empty and duplicate checks, so "
                // Alpha " and "alpha" give one item "alpha".
                String itemServer = server.Trim().ToLower();
                        
                if (itemServer.Length !=0 && !(items.Contains(itemServer)))
                {
                    items.Add(itemServer);
                    ListViewItem item = new ListViewItem(itemServer);
                    item.ImageIndex = 0;
                    lv_Recent.Items.Add(item);
                }
            }

            // The Network list stays disabled and without icons until the first FillServers call,
            // which also hides the label.
            lv_Servers.Items.Clear();
            lv_Servers.LargeImageList = null;
            lv_Servers.Enabled = false;
            lanThread = new Thread(new ThreadStart(LanThreadProcess));
            // The apartment state must be set before Start.
            lanThread.SetApartmentState(ApartmentState.STA);
            // Background, so this thread does not keep the process alive.
            lanThread.IsBackground = true;
            lanThread.Start();
        }

        protected override void DoneForm()
        {
            isExit = true;

            if (lanThread != null && lanThread.IsAlive)
            {
                lanThread.Abort();
            }

            base.DoneForm();
        }

        protected override void Localization()
        {
            base.Localization();

            TextID = 253000;		// Obbenix Servers

            pageRecent.TextID = 253001;		// Recent Used
            pageNetwork.TextID = 253002;	// Network Servers

            lbl_RetrievingData.TextID = 253003;	// Retrieving data …

            mi_Delete.TextID = 520062;		// Delete

            btn_OK.TextID = 252005;
            btn_Cancel.TextID = 252006;
        }
        #endregion

        #region [LAN Thread]

        private void LanThreadProcess()
        {
            // Fetched once per thread; each round only rechecks which of these instances has a
            // process.
            List<ObbenixInstance> servers = TzTypesSettings.GetServerInstances();
            Int32 cntExceptions = 0;
            while (!isExit)
            {
                try
                {
                    LanItems lan = new LanItems(ServerType.Obbenix);
                    List<String> result = new List<String>();

                    List<String> proceed = new List<String>();
                    // localhost is probed first each round, before the names from LanItems.
                    proceed.Add("localhost");
                    foreach (String server in lan)
                    {
                        proceed.Add(server);
                    }

                    foreach (ObbenixInstance server in servers)
                    {
                        // Instances with a found process are listed under serverAddressName
                        // without any socket probe.
                        if (server.FindProcess() != null)
                        {
                            result.Add(server.serverAddressName);
                        }
                    }

                    foreach (String server in proceed)
                    {
                        if (TzTypesSettings.isDebugMode)
                        {
                            TzClient.LogMessage("LanSearcher", String.Format("Connect to '{0}' ...", server));
                        }
                        using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
                        {
                            Boolean connected = false;
                            try
                            {
                                IAsyncResult ar = socket.BeginConnect(server, TzTypesSettings.ServerPort, null, null);
                                // Waits at most 1000 ms; if the connect has not completed,
                                // connected stays false and the socket is disposed.
                                bool complete = ar.AsyncWaitHandle.WaitOne(1000, false);
                                if (complete)
                                {
                                    socket.EndConnect(ar);
                                    connected = socket.Connected;
                                    if (TzTypesSettings.isDebugMode)
                                    {
                                        IPEndPoint ipEndPoint = (IPEndPoint)socket.RemoteEndPoint;
                                        TzClient.LogMessage("LanSearcher", String.Format("Server: '{0}', IP: '{1}'", server, ipEndPoint.ToString()));
                                    }
                                }
                            }
                            catch (ThreadAbortException)
                            {
                                // Rethrown so the generic handler below cannot swallow the abort.
                                throw;
                            }
                            catch (Exception ex)
                            {
                                if (TzTypesSettings.isDebugMode)
                                {
                                    TzClient.LogMessage("LanSearcher", String.Format("Exception: {0}", ex.Message));
                                }
                            }
                            finally
                            {
                                // Each reachable host is pushed to the UI right away, so the list
                                // fills in while later hosts are still being probed.
                                if (connected)
                                {
                                    result.Add(server);
                                    FillServers(result);
                                }
                                if (TzTypesSettings.isDebugMode)
                                {
                                    TzClient.LogMessage("LanSearcher", String.Format("Connect to {0} {1}", server, connected ? "OK" : "FAILED"));
                                }
                            }
                        }
                    }


                    // Runs even when nothing connected, so the label is hidden and the list
                    // enabled after every round.
                    FillServers(result);

                    Thread.Sleep((int)TimeSpan.FromSeconds(10).TotalMilliseconds);
                }
                catch (ThreadAbortException)
                {
                    break;
                }
                catch (Exception ex)
                {
                    TzClient.LogMessage("LanSearcher", String.Format("EXCEPTION: {0}", ex.Message));
                    cntExceptions++;
                    // The count is never reset: errors 1 to 99 restart the round at once, skipping
                    // the sleep; the 100th is shown to the user and the thread ends.
                    if(cntExceptions < 100) continue;
                    TzClient.ShowException(ex);
                    break;
                }
            }
        }

        private delegate void FillServersHandler(List<String> servers);

        /// <summary>
        /// Invoke runs this same method on the UI thread and blocks the worker until it finishes,
        /// so the worker's list is not touched by both threads at once while it is sorted in place.
        /// </summary>
        private void FillServers(List<String> servers)
        {
            if (InvokeRequired)
            {
                Invoke(new FillServersHandler(FillServers), servers);
            }
            else
            {
                // The selection is kept by text because the list is rebuilt from scratch.
                String selected = lv_Servers.SelectedItems.Count > 0 ? lv_Servers.SelectedItems[0].Text : null;
                lbl_RetrievingData.Visible = false;
                lv_Servers.Items.Clear();
                lv_Servers.Enabled = true;
                lv_Servers.LargeImageList = imageList;

                // Example: [beta, localhost, alpha] becomes [localhost, alpha, beta].
                servers.Sort();
                if (servers.Contains("localhost"))
                {
                    servers.Remove("localhost");
                    servers.Insert(0, "localhost");
                }

                foreach (String server in servers)
                {
                    ListViewItem item = new ListViewItem(server);
                    item.ImageIndex = 0;
                    lv_Servers.Items.Add(item);
                    // If the selected host is no longer found, nothing is selected.
                    if (server == selected) item.Selected = true;
                }
            }
        }

        #endregion

        #region [LAN Delete Item]

        /// <summary>
        /// Removes the item from the list view only, then selects the item before it, or the new
        /// first item when the top one was removed. Example: in [a, b, c], deleting b selects a,
        /// deleting a selects b, and deleting the only item selects nothing.
        /// </summary>
        private void DeleteRecentItem()
        {
            if (lv_Recent.SelectedIndices.Count > 0)
            {
                Int32 indx = lv_Recent.SelectedIndices[0];
                lv_Recent.Items.RemoveAt(indx--);
                if (indx == -1 && lv_Recent.Items.Count > 0) indx = 0;
                if (indx >= 0)
                    lv_Recent.Items[indx].Selected = true;
            }
        }

        private void cm_Recent_Opening(object sender, CancelEventArgs e)
        {
            // Keeps the Delete menu from opening when there is nothing to delete.
            if (lv_Recent.SelectedItems.Count == 0) e.Cancel = true;
        }

        private void mi_Delete_Click(object sender, EventArgs e)
        {
            DeleteRecentItem();
        }

        private void lv_Recent_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                DeleteRecentItem();
        }

        private void lv_Recent_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (lv_Recent.SelectedItems.Count > 0)
            {
                // Setting DialogResult closes the modal dialog, the same as pressing OK.
                DialogResult = DialogResult.OK;
            }
        }

        private void lv_Servers_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (lv_Servers.SelectedItems.Count > 0)
            {
                DialogResult = DialogResult.OK;
            }

        }
        #endregion

        #region [Windows Form Designer generated code]

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PelvaTor.TzFormFenvaViks));
            this.tabControl = new PelriDor.TzTabControl();
            this.pageRecent = new PelriDor.TzTabPage();
            this.lv_Recent = new System.Windows.Forms.ListView();
            this.cm_Recent = new PelriDor.TzContextMenuStrip();
            this.mi_Delete = new PelriDor.TzMenuItem();
            this.pageNetwork = new PelriDor.TzTabPage();
            this.lbl_RetrievingData = new PelriDor.TzLabel();
            this.lv_Servers = new System.Windows.Forms.ListView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.btn_OK = new PelriDor.TzButton();
            this.btn_Cancel = new PelriDor.TzButton();
            this.tabControl.SuspendLayout();
            this.pageRecent.SuspendLayout();
            this.cm_Recent.SuspendLayout();
            this.pageNetwork.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.pageRecent);
            this.tabControl.Controls.Add(this.pageNetwork);
            this.tabControl.ItemSize = new System.Drawing.Size(20, 20);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(332, 284);
            this.tabControl.TabIndex = 0;
            // 
            // pageRecent
            // 
            this.pageRecent.AccessArea = ((IxtaVik.TzAccessArea)(-1));
            this.pageRecent.BackColor = System.Drawing.Color.Transparent;
            this.pageRecent.Controls.Add(this.lv_Recent);
            this.pageRecent.Location = new System.Drawing.Point(4, 24);
            this.pageRecent.Name = "pageRecent";
            this.pageRecent.Padding = new System.Windows.Forms.Padding(3);
            this.pageRecent.Size = new System.Drawing.Size(324, 256);
            this.pageRecent.TabIndex = 0;
            this.pageRecent.Text = "Recent Used";
            this.pageRecent.TooltipText = "";
            this.pageRecent.UseVisualStyleBackColor = true;
            // 
            // lv_Recent
            // 
            this.lv_Recent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lv_Recent.ContextMenuStrip = this.cm_Recent;
            this.lv_Recent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv_Recent.Enabled = false;
            this.lv_Recent.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lv_Recent.HideSelection = false;
            this.lv_Recent.Location = new System.Drawing.Point(3, 3);
            this.lv_Recent.MultiSelect = false;
            this.lv_Recent.Name = "lv_Recent";
            this.lv_Recent.ShowGroups = false;
            this.lv_Recent.Size = new System.Drawing.Size(318, 250);
            this.lv_Recent.TabIndex = 2;
            this.lv_Recent.UseCompatibleStateImageBehavior = false;
            this.lv_Recent.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lv_Recent_MouseDoubleClick);
            this.lv_Recent.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.lv_Recent_PreviewKeyDown);
            // 
            // cm_Recent
            // 
            this.cm_Recent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_Delete});
            this.cm_Recent.Name = "cm_Recent";
            this.cm_Recent.Size = new System.Drawing.Size(117, 26);
            this.cm_Recent.Opening += new System.ComponentModel.CancelEventHandler(this.cm_Recent_Opening);
            // 
            // mi_Delete
            // 
            this.mi_Delete.Name = "mi_Delete";
            this.mi_Delete.Size = new System.Drawing.Size(152, 22);
            this.mi_Delete.Text = "Delete";
            this.mi_Delete.TextID = -1;
            this.mi_Delete.Click += new System.EventHandler(this.mi_Delete_Click);
            // 
            // pageNetwork
            // 
            this.pageNetwork.AccessArea = ((IxtaVik.TzAccessArea)(-1));
            this.pageNetwork.BackColor = System.Drawing.Color.Transparent;
            this.pageNetwork.Controls.Add(this.lbl_RetrievingData);
            this.pageNetwork.Controls.Add(this.lv_Servers);
            this.pageNetwork.Location = new System.Drawing.Point(4, 24);
            this.pageNetwork.Name = "pageNetwork";
            this.pageNetwork.Padding = new System.Windows.Forms.Padding(3);
            this.pageNetwork.Size = new System.Drawing.Size(324, 256);
            this.pageNetwork.TabIndex = 1;
            this.pageNetwork.Text = "Network Servers";
            this.pageNetwork.TooltipText = "";
            this.pageNetwork.UseVisualStyleBackColor = true;
            // 
            // lbl_RetrievingData
            // 
            this.lbl_RetrievingData.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lbl_RetrievingData.AutoEllipsis = false;
            this.lbl_RetrievingData.AutoSize = true;
            this.lbl_RetrievingData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lbl_RetrievingData.Location = new System.Drawing.Point(108, 120);
            this.lbl_RetrievingData.Name = "lbl_RetrievingData";
            this.lbl_RetrievingData.Size = new System.Drawing.Size(106, 13);
            this.lbl_RetrievingData.TabIndex = 2;
            this.lbl_RetrievingData.Text = "Retrieving data...";
            this.lbl_RetrievingData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbl_RetrievingData.TextID = 0;
            this.lbl_RetrievingData.TooltipText = "";
            // 
            // lv_Servers
            // 
            this.lv_Servers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lv_Servers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lv_Servers.Enabled = false;
            this.lv_Servers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lv_Servers.HideSelection = false;
            this.lv_Servers.Location = new System.Drawing.Point(3, 3);
            this.lv_Servers.MultiSelect = false;
            this.lv_Servers.Name = "lv_Servers";
            this.lv_Servers.ShowGroups = false;
            this.lv_Servers.Size = new System.Drawing.Size(318, 250);
            this.lv_Servers.TabIndex = 1;
            this.lv_Servers.UseCompatibleStateImageBehavior = false;
            this.lv_Servers.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lv_Servers_MouseDoubleClick);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "App.ico");
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_OK.BackColor = System.Drawing.SystemColors.Control;
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(57, 306);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(112, 24);
            this.btn_OK.TabIndex = 7;
            this.btn_OK.Text = "OK";
            this.btn_OK.TextID = 0;
            this.btn_OK.TooltipText = "";
            this.btn_OK.UseVisualStyleBackColor = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btn_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(186, 306);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(112, 24);
            this.btn_Cancel.TabIndex = 8;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.TextID = 0;
            this.btn_Cancel.TooltipText = "";
            this.btn_Cancel.UseVisualStyleBackColor = false;
            // 
            // TzFormFenvaViks
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(356, 338);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimumSize = new System.Drawing.Size(364, 364);
            this.Name = "TzFormFenvaViks";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Obbenix Servers";
            this.tabControl.ResumeLayout(false);
            this.pageRecent.ResumeLayout(false);
            this.cm_Recent.ResumeLayout(false);
            this.pageNetwork.ResumeLayout(false);
            this.pageNetwork.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
