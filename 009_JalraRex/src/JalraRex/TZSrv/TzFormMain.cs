using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using IxtaVik;
using PelriDor;

namespace JalraRex
{
    internal class TzFormMain : TzForm
    {
        TzServer server;
        TzEventLocker timerLock = new TzEventLocker(true);
        TzEventLocker timerLocker = new TzEventLocker(true);
        object syncObject = new object();
        Queue<CmdInfo> commandsQueue = new Queue<CmdInfo>();
        Dictionary<Guid, PageInfo> dictPages = new Dictionary<Guid, PageInfo>();


        #region Constructor
        internal TzFormMain(TzServer server) : base(false, true)
        {
            this.server = server;
            this.InitForm();
        }
        #endregion

        #region Form Methods
        protected override void InitForm()
        {
            base.InitForm();

            this.InitializeComponent();

            if (this.server != null)
            {
                this.server.Started += this.Server_OnStarted;
                this.server.Stoped += this.Server_OnStoped;
                this.server.StartCanceled += this.Server_StartCanceled;
                this.server.TryToStart += this.Server_OnTryToStart;

                this.server.RestartStarted += Server_RestartStarted;
                this.server.Restarted += Server_Restarted;
                this.server.RestartCancelled += Server_RestartCancelled;

                this.timer.Start();
            }
        }

        protected override void DoneForm()
        {
            if (this.server != null)
            {
                this.server.Started -= this.Server_OnStarted;
                this.server.Stoped -= this.Server_OnStoped;
                this.server.StartCanceled -= this.Server_StartCanceled;
                this.server.TryToStart -= Server_OnTryToStart;

                this.server.RestartStarted -= Server_RestartStarted;
                this.server.Restarted -= Server_Restarted;
                this.server.RestartCancelled -= Server_RestartCancelled;
            }

            if (this.timer != null)
            {
                this.timer.Stop();
                this.timer.Dispose();
                this.timer = null;
            }

            base.DoneForm();
        }

        protected override void Localization()
        {
            base.Localization();
            this.TextID = 261500;
        }

        protected override void OnCloseRequired(System.ComponentModel.CancelEventArgs args)
        {
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.Visible = false;
            base.OnClosing(e);
        }
        #endregion

        internal void ShowForm()
        {
            this.WindowState = FormWindowState.Normal;
            this.Visible = true;
            this.Activate();
        }

        #region Notify Server Events
        internal void CommandProcessing(List<CmdInfo> commands)
        {
            lock (this.commandsQueue)
            {
                foreach (CmdInfo cmd in commands)
                    this.commandsQueue.Enqueue(cmd);
            }
        }

        // server events
        void OnServerStarted()
        {
            this.btn_StartStop.Text = "Stop Server";
        }
        void OnServerStoped()
        {
            this.btn_StartStop.Text = "Start Server";
        }
        void OnServerStartCanceled()
        {
            this.btn_StartStop.Text = "Start Server";
        }
        void OnServerTryToStart()
        {
        }
        void OnServerRestartStarted()
        {
            btn_Restart.Text = "Cancel Restart";
        }
        void OnServerRestarted()
        {
            btn_Restart.Text = "Server Restart";
            numTime.Value = 0;
        }
        void OnServerRestartCancelled()
        {
            btn_Restart.Text = "Server Restart";
            numTime.Value = 0;
        }

        #endregion


        #region Control Events
        private void btn_Send_Click(object sender, System.EventArgs e)
        {
            // sendAll
            if (this.chb_SendAll.Checked)
                this.server.SendMessageAll(this.tb_Text.Text);
            else
            {
                // message to cell
                PelriDor.TzTabInfoPage page = this.tabControl.SelectedTab as PelriDor.TzTabInfoPage;
                if (page != null)
                {
                    INetClient netClient = this.server.GetNetClient((Guid)page.Tag);
                    if (netClient != null)
                        netClient.SendMessage(this.tb_Text.Text, TzCommandError.None);
                }
            }
        }
        private void btn_StartStop_Click(object sender, System.EventArgs e)
        {
            if (this.server.IsRunning)
                this.server.Stop();
            else
                this.server.Start();
        }
        private void btn_CleanLogs_Click(object sender, System.EventArgs e)
        {
        }
        private void btn_Restart_Click(object sender, EventArgs e)
        {
            if (server.IsRestarting)
                server.CancelRestart();
            else
                server.RestartMinutes((int)this.numTime.Value, null);
        }

        void mi_AbortCommand_Click(object sender, EventArgs e)
        {
            // message to cell
            PelriDor.TzTabInfoPage page = this.tabControl.SelectedTab as PelriDor.TzTabInfoPage;
            INetClient netClient = this.server.GetNetClient((Guid)page.Tag);

            if (netClient != null)
                netClient.Abort();
        }

        void mi_DropUser_Click(object sender, EventArgs e)
        {
            // message to cell
            PelriDor.TzTabInfoPage page = this.tabControl.SelectedTab as PelriDor.TzTabInfoPage;
            INetClient netClient = this.server.GetNetClient((Guid)page.Tag);

            if (netClient != null)
            {
                netClient.DropUser(null, false);
            }
        }
        #endregion

        #region Server Events
        void Server_OnStarted()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new NullEventHandler(this.OnServerStarted));
                return;
            }
            this.OnServerStarted();
        }
        void Server_OnStoped()
        {
            if (this.isDisposed) return;

            if (this.InvokeRequired)
            {
                this.Invoke(new NullEventHandler(this.OnServerStoped));
                return;
            }
            this.OnServerStoped();
        }
        void Server_StartCanceled()
        {
            if (this.isDisposed) return;

            if (this.InvokeRequired)
            {
                this.Invoke(new NullEventHandler(this.OnServerStartCanceled));
                return;
            }
            this.OnServerStartCanceled();
        }
        void Server_OnTryToStart()
        {
            if (this.isDisposed) return;

            if (this.InvokeRequired)
            {
                this.Invoke(new NullEventHandler(this.OnServerTryToStart));
                return;
            }
            this.OnServerTryToStart();
        }

        void Server_RestartStarted()
        {
            if (this.isDisposed) return;

            if (this.InvokeRequired)
            {
                this.Invoke(new NullEventHandler(this.OnServerRestartStarted));
                return;
            }
            this.OnServerRestartStarted();
        }

        void Server_Restarted()
        {
            if (this.isDisposed) return;

            if (this.InvokeRequired)
            {
                this.Invoke(new NullEventHandler(this.OnServerRestarted));
                return;
            }
            this.OnServerRestarted();
        }
        void Server_RestartCancelled()
        {
            if (this.isDisposed) return;

            if (this.InvokeRequired)
            {
                this.Invoke(new NullEventHandler(this.OnServerRestartCancelled));
                return;
            }
            this.OnServerRestartCancelled();
        }

        #endregion

        private void cm_Commands_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            PelriDor.TzTabInfoPage page = this.tabControl.SelectedTab as PelriDor.TzTabInfoPage;
            this.mi_DropUser.Enabled = page != null;
            this.mi_AbortCommand.Enabled = this.mi_DropUser.Enabled ? (page.ListView.SelectedItems.Count > 0) : false;
        }

        private void ListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListView listView = sender as ListView;
            if (listView.SelectedItems.Count != 1) return;
            ListViewItem item = listView.SelectedItems[0];
            if (item.Tag == null) return;
            LVInfo info = (LVInfo)item.Tag;
            if (info.exception != null)
                server.ShowException("Command result Exception", info.exception);
        }


        private void timer_Tick(object sender, System.EventArgs e)
        {
            if (this.timer != null) timer.Stop();

            try
            {
                // Get commands queue
                List<CmdInfo> commands = null;
                lock (this.commandsQueue)
                {
                    if (commandsQueue.Count > 0)
                    {
                        commands = new List<CmdInfo>(commandsQueue.ToArray());
                        commandsQueue.Clear();
                    }
                }

                // Show commands order
                if (commands != null && commands.Count > 0)
                {
                    foreach (CmdInfo ci in commands)
                    {
                        switch (ci.state)
                        {
                            // server receiving connection
                            case CmdState.Connect:
                                {
                                    // get page
                                    TzTabInfoPage page = null;
                                    PageInfo pageInfo;

                                    // if already exist
                                    if (dictPages.ContainsKey(ci.clientID))
                                    {
                                        pageInfo = dictPages[ci.clientID];
                                        page = pageInfo.page;
                                    }
                                    else
                                    {
                                        // create
                                        page = new TzTabInfoPage();
                                        // add info
                                        pageInfo = new PageInfo();
                                        pageInfo.page = page;
                                        pageInfo.clientID = ci.clientID;

                                        page.Tag = ci.clientID;
                                        page.ContextMenuStrip = this.cm_Commands;

                                        page.ListView.MouseDoubleClick += ListView_MouseDoubleClick;

                                        this.tabControl.TabPages.Add(page);

                                        dictPages.Add(ci.clientID, pageInfo);
                                    }

                                    // info
                                    INetClient netClient = this.server.GetNetClient(ci.clientID);
                                    if (netClient != null)
                                    {
                                        page.Text = netClient.NetInfo;
                                        page.ToolTipText = "ip: " + netClient.NetInfo;
                                    }


                                    break;
                                }
                            case CmdState.Info:
                                {
                                    if (dictPages.ContainsKey(ci.clientID))
                                    {
                                        PageInfo pageInfo = dictPages[ci.clientID];
                                        TzTabInfoPage page = pageInfo.page;

                                        if (page.ListView.Items.Count > TzServer.Settings.MaxVisibleCommands)
                                        {
                                            page.ListView.BeginUpdate();
                                            while (page.ListView.Items.Count > TzServer.Settings.MinVisibleCommands)
                                            {
                                                ListViewItem itemVisible = page.ListView.Items[0];
                                                if (itemVisible.Tag != null)
                                                {
                                                    LVInfo lvItemInfo = (LVInfo)itemVisible.Tag;
                                                    itemVisible.Tag = null;
                                                    pageInfo.dictItems.Remove(lvItemInfo.cmdID);
                                                }
                                                page.ListView.Items.RemoveAt(0);
                                            }
                                            page.ListView.EndUpdate();
                                        }


                                        if (pageInfo.dictItems.ContainsKey(ci.cmdID))
                                        {
                                            ListViewItem item = pageInfo.dictItems[ci.cmdID];
                                            if (ci.exception != null)
                                                (item.Tag as LVInfo).exception = ci.exception;

                                            if (!pageInfo.inited)
                                            {
                                                INetClient netClient = this.server.GetNetClient(ci.clientID);
                                                if (netClient != null)
                                                {
                                                    string login = netClient.Login;
                                                    if (!String.IsNullOrEmpty(login))
                                                    {
                                                        pageInfo.inited = true;
                                                        page.Text = netClient.IsSysLogin ? "<" + login + ">" : login + " (" + netClient.NetInfo + ")"; ;
                                                    }
                                                }
                                            }

                                            item.SubItems[4].Text = DateTime.Now.ToLongTimeString();
                                            item.SubItems[5].Text = ci.cmdResult.ToString();

                                            pageInfo.dictItems.Remove(ci.cmdID);

                                        }
                                        else
                                        {
                                            ListViewItem item;

                                            pageInfo.count++;

                                            item = new ListViewItem();
                                            item.Tag = new LVInfo() { cmdID = ci.cmdID };
                                            item.SubItems.Add(pageInfo.count.ToString());
                                            item.SubItems.Add(ci.cmd.ToString());
                                            item.SubItems.Add(DateTime.Now.ToLongTimeString());
                                            item.SubItems.Add("");
                                            item.SubItems.Add("PROCESS");

                                            // page
                                            page.ListView.Items.Add(item);

                                            pageInfo.dictItems.Add(ci.cmdID, item);
                                        }


                                    }
                                    break;
                                }
                            case CmdState.Disconnect:

                                if (dictPages.ContainsKey(ci.clientID))
                                {
                                    TzTabInfoPage page = dictPages[ci.clientID].page;
                                    page.ListView.Items.Clear();
                                    page.ListView.MouseDoubleClick -= ListView_MouseDoubleClick;
                                    this.tabControl.TabPages.Remove(page);
                                    dictPages.Remove(ci.clientID);
                                    page.ListView.Dispose();
                                    page.Dispose();
                                }

                                break;
                        }
                    }

                }
            }
            finally
            {
                if (this.timer != null) timer.Start();
            }
        }

        #region Visual component
        System.ComponentModel.IContainer components = null;
        TabControl tabControl;
        Button btn_StartStop;
        Button btn_CleanLogs;
        TextBox tb_Text;
        Button btn_Send;
        PelriDor.TzContextMenuStrip cm_Commands;
        PelriDor.TzMenuItem mi_AbortCommand;
        PelriDor.TzMenuItem mi_DropUser;
        PelriDor.TzCheckBox chb_SendAll;
        SplitContainer splitContainer;
        Button btn_Restart;
        NumericUpDown numTime;
        Timer timer;

        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormMain));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.cm_Commands = new PelriDor.TzContextMenuStrip();
            this.mi_AbortCommand = new PelriDor.TzMenuItem();
            this.mi_DropUser = new PelriDor.TzMenuItem();
            this.btn_StartStop = new System.Windows.Forms.Button();
            this.btn_CleanLogs = new System.Windows.Forms.Button();
            this.tb_Text = new System.Windows.Forms.TextBox();
            this.btn_Send = new System.Windows.Forms.Button();
            this.chb_SendAll = new PelriDor.TzCheckBox();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.btn_Restart = new System.Windows.Forms.Button();
            this.numTime = new System.Windows.Forms.NumericUpDown();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.cm_Commands.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.ContextMenuStrip = this.cm_Commands;
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.Size = new System.Drawing.Size(648, 229);
            this.tabControl.TabIndex = 0;
            // 
            // cm_Commands
            // 
            this.cm_Commands.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mi_AbortCommand,
            this.mi_DropUser});
            this.cm_Commands.Name = "cm_Commands";
            this.cm_Commands.Size = new System.Drawing.Size(163, 48);
            this.cm_Commands.Opening += new System.ComponentModel.CancelEventHandler(this.cm_Commands_Opening);
            // 
            // mi_AbortCommand
            // 
            this.mi_AbortCommand.Name = "mi_AbortCommand";
            this.mi_AbortCommand.Size = new System.Drawing.Size(162, 22);
            this.mi_AbortCommand.Text = "Abort Command";
            this.mi_AbortCommand.TextID = -1;
            this.mi_AbortCommand.Click += new System.EventHandler(this.mi_AbortCommand_Click);
            // 
            // mi_DropUser
            // 
            this.mi_DropUser.Name = "mi_DropUser";
            this.mi_DropUser.Size = new System.Drawing.Size(162, 22);
            this.mi_DropUser.Text = "Drop User";
            this.mi_DropUser.TextID = -1;
            this.mi_DropUser.Click += new System.EventHandler(this.mi_DropUser_Click);
            // 
            // btn_StartStop
            // 
            this.btn_StartStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_StartStop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btn_StartStop.Location = new System.Drawing.Point(378, 49);
            this.btn_StartStop.Name = "btn_StartStop";
            this.btn_StartStop.Size = new System.Drawing.Size(130, 23);
            this.btn_StartStop.TabIndex = 4;
            this.btn_StartStop.Text = "Start Server";
            this.btn_StartStop.Click += new System.EventHandler(this.btn_StartStop_Click);
            // 
            // btn_CleanLogs
            // 
            this.btn_CleanLogs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_CleanLogs.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btn_CleanLogs.Location = new System.Drawing.Point(527, 49);
            this.btn_CleanLogs.Name = "btn_CleanLogs";
            this.btn_CleanLogs.Size = new System.Drawing.Size(130, 23);
            this.btn_CleanLogs.TabIndex = 5;
            this.btn_CleanLogs.Text = "Clean Logs";
            this.btn_CleanLogs.Click += new System.EventHandler(this.btn_CleanLogs_Click);
            this.btn_CleanLogs.Visible = false;
            // 
            // tb_Text
            // 
            this.tb_Text.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)
                        | System.Windows.Forms.AnchorStyles.Top)));
            this.tb_Text.Location = new System.Drawing.Point(15, 13);
            this.tb_Text.Multiline = true;
            this.tb_Text.Name = "tb_Text";
            this.tb_Text.Size = new System.Drawing.Size(343, 60);
            this.tb_Text.TabIndex = 6;
            // 
            // btn_Send
            // 
            this.btn_Send.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_Send.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btn_Send.Location = new System.Drawing.Point(226, 79);
            this.btn_Send.Name = "btn_Send";
            this.btn_Send.Size = new System.Drawing.Size(132, 23);
            this.btn_Send.TabIndex = 7;
            this.btn_Send.Text = "Send";
            this.btn_Send.Click += new System.EventHandler(this.btn_Send_Click);
            // 
            // chb_SendAll
            // 
            this.chb_SendAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chb_SendAll.Location = new System.Drawing.Point(27, 80);
            this.chb_SendAll.Name = "chb_SendAll";
            this.chb_SendAll.Size = new System.Drawing.Size(143, 23);
            this.chb_SendAll.TabIndex = 8;
            this.chb_SendAll.TabStop = false;
            this.chb_SendAll.Text = "Send All";
            this.chb_SendAll.TextID = 0;
            this.chb_SendAll.UseVisualStyleBackColor = true;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tabControl);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.btn_Restart);
            this.splitContainer.Panel2.Controls.Add(this.numTime);
            this.splitContainer.Panel2.Controls.Add(this.btn_CleanLogs);
            this.splitContainer.Panel2.Controls.Add(this.tb_Text);
            this.splitContainer.Panel2.Controls.Add(this.btn_StartStop);
            this.splitContainer.Panel2.Controls.Add(this.chb_SendAll);
            this.splitContainer.Panel2.Controls.Add(this.btn_Send);
            this.splitContainer.Size = new System.Drawing.Size(672, 374);
            this.splitContainer.SplitterDistance = 255;
            this.splitContainer.TabIndex = 10;
            // 
            // btn_Restart
            // 
            this.btn_Restart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Restart.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btn_Restart.Location = new System.Drawing.Point(527, 13);
            this.btn_Restart.Name = "btn_Restart";
            this.btn_Restart.Size = new System.Drawing.Size(130, 23);
            this.btn_Restart.TabIndex = 10;
            this.btn_Restart.Text = "Restart Server";
            this.btn_Restart.Click += new System.EventHandler(this.btn_Restart_Click);
            // 
            // numTime
            // 
            this.numTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numTime.Location = new System.Drawing.Point(378, 13);
            this.numTime.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numTime.Name = "numTime";
            this.numTime.Size = new System.Drawing.Size(130, 20);
            this.numTime.TabIndex = 9;
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // TzFormMain
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(672, 374);
            this.Controls.Add(this.splitContainer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(680, 400);
            this.Name = "TzFormMain";
            this.Text = "FenvaVik Console";
            this.cm_Commands.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        internal class PageInfo
        {
            public TzTabInfoPage page;
            public Guid clientID;
            public bool inited;
            public int count;
            public Dictionary<Guid, ListViewItem> dictItems = new Dictionary<Guid, ListViewItem>();
        }
        public class LVInfo
        {
            public Guid cmdID;
            public Exception exception;
        }
    }
}
