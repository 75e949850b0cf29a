using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelriDor;
using FenvaVik;
using IxtaVik;

namespace JalraRex
{
    internal class TzFormMain : TzForm
    {
        #region variables

        private System.ComponentModel.IContainer components;
        private TabControl tabControl;
        private Button btn_CleanLogs;
        private TextBox tb_Text;
        private Button btn_Send;
        private TzCheckBox chb_SendAll;
        private TzContextMenuStrip cm_Commands;
        private TzMenuItem mi_AbortCommand;
        private TzMenuItem mi_DropUser;
        private SplitContainer splitContainer;

        private TzServer server = null;
        private Timer timer = null;
        private TzEventLocker timerLock = new TzEventLocker(true, null);
        private TzEventLocker timerLocker = new TzEventLocker(true, null);

        private object syncObject = new object();
        private Queue<CmdInfo> commandsQueue = new Queue<CmdInfo>();
        private Dictionary<Guid, PageInfo> dictPages = new Dictionary<Guid, PageInfo>();

        #endregion

        #region LogInfo

        internal class PageInfo
        {
            public TzTabInfoPage page = null;
            public Guid clientID = Guid.Empty;
            public bool inited = false;
            public int count = 0;
            public Dictionary<Guid, ListViewItem> dictItems = new Dictionary<Guid, ListViewItem>();

            public PageInfo()
            {
            }
        }

        public class LVInfo
        {
            public Guid cmdID = Guid.Empty;
            public Exception exception = null;

            public LVInfo()
            {
            }
        }

        #endregion

        #region fo events

        internal TzFormMain(TzServer server)
            : base(false, true)
        {
            this.server = server;
            this.InitForm();
        }

        protected override void InitForm()
        {
            base.InitForm();
            InitializeComponent();

            if (this.server != null)
            {
                timer.Start();
            }
        }

        protected override void DoneForm()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }

            base.DoneForm();
        }

        protected override void Localization()
        {
            base.Localization();
            this.TextID = 261500;
        }

        protected override void OnCloseRequired(CancelEventArgs args)
        {
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            e.Cancel = true;
            this.Visible = false;
            base.OnClosing(e);
        }

        #endregion

        #region public Methods


        internal void ShowForm()
        {
            this.WindowState = FormWindowState.Normal;
            this.Visible = true;
            Activate();
        }

        #endregion

        #region process

        internal void CommandProcessing(List<CmdInfo> commands)
        {
            lock (commandsQueue)
            {
                foreach (CmdInfo info in commands)
                {
                    commandsQueue.Enqueue(info);
                }
            }
        }

        #endregion

        #region Closing

        private void btn_Send_Click(object sender, EventArgs e)
        {
            if (this.chb_SendAll.Checked)
            {
                this.server.SendMessageAll(tb_Text.Text);
                return;
            }

            //found selected
            TzTabInfoPage page = this.tabControl.SelectedTab as TzTabInfoPage;

            if (page != null)
            {
                INetClient net = this.server.GetNetClient((Guid)page.Tag);

                if (net != null)
                {
                    net.SendMessage(tb_Text.Text, TzCommandError.None);
                }
            }
        }

        private void btn_StartStop_Click(object sender, EventArgs e)
        {
            if (this.server.IsRunning)
            {
                this.server.Stop();
            }
            else
            {
                this.server.Start();
            }
        }

        #endregion

        private void btn_CleanLogs_Click(object sender, EventArgs e)
        {
        }

        private void mi_AbortCommand_Click(object sender, EventArgs e)
        {
            TzTabInfoPage page = this.tabControl.SelectedTab as TzTabInfoPage;
            INetClient net = this.server.GetNetClient((Guid)page.Tag);

            if (net != null)
            {
                net.Abort();
            }
        }

        private void mi_DropUser_Click(object sender, EventArgs e)
        {
            TzTabInfoPage page = this.tabControl.SelectedTab as TzTabInfoPage;
            INetClient net = this.server.GetNetClient((Guid)page.Tag);
            if (net != null)
            {
                net.DropUser(null, false); 
            }
        }

        private void cm_Commands_Opening(object sender, CancelEventArgs e)
        {
            TzTabInfoPage page = this.tabControl.SelectedTab as TzTabInfoPage;
            mi_DropUser.Enabled = page != null;
            mi_AbortCommand.Enabled = mi_DropUser.Enabled ? page.ListView.SelectedItems.Count > 0 : false;
        }

        private void ListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListView lv = sender as ListView;

            if (lv.SelectedItems.Count != 1)
            {
                return;
            }

            ListViewItem item = lv.SelectedItems[0];
            if (item.Tag == null)
            {
                return;
            }

            LVInfo lvInfo = (LVInfo)item.Tag;
            if (lvInfo.exception != null)
            {
                TzServerApp.ShowException("Command result Exception", lvInfo.exception);
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (timer != null)
            {
                timer.Stop();
            }

            try
            {
                //проверяем есть ли данные для обработки
                List<CmdInfo> commands = null;

                lock (commandsQueue)
                {
                    if (commandsQueue.Count > 0)
                    {
                        commands = new List<CmdInfo>(commandsQueue.ToArray());
                        commandsQueue.Clear();
                    }
                }

                if (commands != null && commands.Count > 0)
                {
                    foreach (CmdInfo command in commands)
                    {
                        switch (command.state)
                        {
                            #region Connect

                            case CmdState.Connect:
                                {
                                    TzTabInfoPage page = null;
                                    PageInfo pageInfo = null;

                                    if (dictPages.ContainsKey(command.clientID))
                                    {
                                        pageInfo = dictPages[command.clientID];
                                        page = pageInfo.page;
                                    }
                                    else
                                    {
                                        page = new TzTabInfoPage();
                                        pageInfo = new PageInfo()
                                        {
                                            page = page,
                                            clientID = command.clientID
                                        };

                                        page.Tag = command.clientID;
                                        page.ContextMenuStrip = this.cm_Commands;
                                        page.ListView.MouseDoubleClick += new MouseEventHandler(ListView_MouseDoubleClick);

                                        this.tabControl.TabPages.Add(page);
                                        dictPages.Add(command.clientID, pageInfo);
                                    }

                                    INetClient net = this.server.GetNetClient(command.clientID);
                                    if (net != null)
                                    {
                                        page.Text = net.NetInfo;
                                        page.ToolTipText = "ip: " + net.NetInfo;
                                    }
                                }
                                break;

                            #endregion

                            #region Progress

                            case CmdState.Progress:
                                {
                                    if (dictPages.ContainsKey(command.clientID))
                                    {
                                        PageInfo pageInfo = dictPages[command.clientID];
                                        TzTabInfoPage page = pageInfo.page;

                                        ListViewItem finded;
                                        if (page.ListView.Items.Count > ServiceLocator.SettingsProvider.Settings.MaxVisibleCommands)
                                        {
                                            //delete old items
                                            page.ListView.BeginUpdate();
                                            while (page.ListView.Items.Count > ServiceLocator.SettingsProvider.Settings.MinVisibleCommands)
                                            {
                                                finded = page.ListView.Items[0];

                                                //delete lvinf
                                                if (finded.Tag != null)
                                                {
                                                    LVInfo lvInfo = (LVInfo)finded.Tag;
                                                    finded.Tag = null;
                                                    pageInfo.dictItems.Remove(lvInfo.cmdID);
                                                }

                                                page.ListView.Items.RemoveAt(0);
                                            }
                                            page.ListView.EndUpdate();
                                        }


                                        if (pageInfo.dictItems.ContainsKey(command.cmdID))
                                        {
                                            //change item
                                            finded = pageInfo.dictItems[command.cmdID];
                                            if (command.exception != null)
                                            {
                                                ((LVInfo)finded.Tag).exception = command.exception;
                                            }

                                            //set users name if need
                                            if (!pageInfo.inited)
                                            {
                                                INetClient net = this.server.GetNetClient(command.clientID);
                                                if (net != null)
                                                {
                                                    string userName = ((IDBInfo)net).Login;
                                                    if (!string.IsNullOrEmpty(userName))
                                                    {
                                                        pageInfo.inited = true;
                                                        page.Text = net.IsSysLogin ? "<" + userName + ">" : $"{userName} ({net.NetInfo})";
                                                    }
                                                }
                                            }

                                            finded.SubItems[4].Text = DateTime.Now.ToLongTimeString();
                                            finded.SubItems[5].Text = command.cmdResult.ToString();
                                            pageInfo.dictItems.Remove(command.cmdID);
                                        }
                                        else
                                        {
                                            //new item
                                            pageInfo.count++;
                                            finded = new ListViewItem();
                                            finded.Tag = new LVInfo()
                                            {
                                                cmdID = command.cmdID
                                            };
                                            finded.SubItems.Add(pageInfo.count.ToString());
                                            finded.SubItems.Add(command.cmd.ToString());
                                            finded.SubItems.Add(DateTime.Now.ToLongTimeString());
                                            finded.SubItems.Add("");
                                            finded.SubItems.Add("PROCESS");
                                            page.ListView.Items.Add(finded);
                                            pageInfo.dictItems.Add(command.cmdID, finded);
                                        }
                                    }
                                }
                                break;

                            #endregion

                            #region Drop

                            case CmdState.Drop:
                                {
                                    if (dictPages.ContainsKey(command.clientID))
                                    {
                                        TzTabInfoPage page = dictPages[command.clientID].page;
                                        page.ListView.Items.Clear();
                                        this.tabControl.TabPages.Remove(page);
                                        dictPages.Remove(command.clientID);
                                        page.Dispose();
                                    }
                                }
                                break;

                                #endregion
                        }
                    }
                }
            }
            finally
            {
                if (timer != null)
                {
                    timer.Start();
                }
            }
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TzFormMain));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.cm_Commands = new PelriDor.TzContextMenuStrip();
            this.mi_AbortCommand = new PelriDor.TzMenuItem();
            this.mi_DropUser = new PelriDor.TzMenuItem();
            this.btn_CleanLogs = new System.Windows.Forms.Button();
            this.tb_Text = new System.Windows.Forms.TextBox();
            this.btn_Send = new System.Windows.Forms.Button();
            this.chb_SendAll = new PelriDor.TzCheckBox();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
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
            this.tb_Text.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));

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
            this.splitContainer.Panel2.Controls.Add(this.btn_CleanLogs);
            this.splitContainer.Panel2.Controls.Add(this.tb_Text);
            this.splitContainer.Panel2.Controls.Add(this.chb_SendAll);
            this.splitContainer.Panel2.Controls.Add(this.btn_Send);
            this.splitContainer.Size = new System.Drawing.Size(672, 374);
            this.splitContainer.SplitterDistance = 255;
            this.splitContainer.TabIndex = 10;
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
            this.Text = "Obbenix Server Console";
            this.cm_Commands.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
