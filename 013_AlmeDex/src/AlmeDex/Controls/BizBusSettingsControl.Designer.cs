namespace AlmeDex.Controls
{
    partial class BizBusSettingsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tlp = new System.Windows.Forms.TableLayoutPanel();
            this.cb_SslVersions = new System.Windows.Forms.ComboBox();
            this.tb_ServerName = new System.Windows.Forms.TextBox();
            this.tb_RabbitMqPublisherConfirms = new System.Windows.Forms.TextBox();
            this.lbl_SslVersion = new PelriDor.TzLabel();
            this.tb_RabbitMqHeartBeat = new System.Windows.Forms.TextBox();
            this.tb_RabbitMqTimeout = new System.Windows.Forms.TextBox();
            this.tb_RabbitMqPrefetchCount = new System.Windows.Forms.TextBox();
            this.tb_RabbitMqPort = new System.Windows.Forms.TextBox();
            this.tb_RabbitMqPassword = new System.Windows.Forms.TextBox();
            this.tb_RabbitMqUserName = new System.Windows.Forms.TextBox();
            this.tb_RabbitMqHost = new System.Windows.Forms.TextBox();
            this.tb_RabbitMqVhost = new System.Windows.Forms.TextBox();
            this.lbl_PlatformId = new PelriDor.TzLabel();
            this.lbl_RabbitMqVhost = new PelriDor.TzLabel();
            this.lbl_RabbitMqHost = new PelriDor.TzLabel();
            this.lbl_RabbitMqUserName = new PelriDor.TzLabel();
            this.lbl_RabbitMqPassword = new PelriDor.TzLabel();
            this.lbl_RabbitMqPort = new PelriDor.TzLabel();
            this.lbl_RabbitMqPrefetchCount = new PelriDor.TzLabel();
            this.lbl_RabbitMqTimeout = new PelriDor.TzLabel();
            this.lbl_RabbitMqHeartBeat = new PelriDor.TzLabel();
            this.lbl_RabbitMqPublisherConfirms = new PelriDor.TzLabel();
            this.tb_PlatformId = new System.Windows.Forms.TextBox();
            this.chb_UseTls = new PelriDor.TzCheckBox();
            this.lbl_UseTls = new PelriDor.TzLabel();
            this.lbl_ServerName = new PelriDor.TzLabel();
            this.tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlp
            // 
            this.tlp.ColumnCount = 2;
            this.tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tlp.Controls.Add(this.cb_SslVersions, 1, 12);
            this.tlp.Controls.Add(this.tb_ServerName, 1, 10);
            this.tlp.Controls.Add(this.tb_RabbitMqPublisherConfirms, 1, 9);
            this.tlp.Controls.Add(this.lbl_SslVersion, 0, 12);
            this.tlp.Controls.Add(this.tb_RabbitMqHeartBeat, 1, 8);
            this.tlp.Controls.Add(this.tb_RabbitMqTimeout, 1, 7);
            this.tlp.Controls.Add(this.tb_RabbitMqPrefetchCount, 1, 6);
            this.tlp.Controls.Add(this.tb_RabbitMqPort, 1, 5);
            this.tlp.Controls.Add(this.tb_RabbitMqPassword, 1, 4);
            this.tlp.Controls.Add(this.tb_RabbitMqUserName, 1, 3);
            this.tlp.Controls.Add(this.tb_RabbitMqHost, 1, 2);
            this.tlp.Controls.Add(this.tb_RabbitMqVhost, 1, 1);
            this.tlp.Controls.Add(this.lbl_PlatformId, 0, 0);
            this.tlp.Controls.Add(this.lbl_RabbitMqVhost, 0, 1);
            this.tlp.Controls.Add(this.lbl_RabbitMqHost, 0, 2);
            this.tlp.Controls.Add(this.lbl_RabbitMqUserName, 0, 3);
            this.tlp.Controls.Add(this.lbl_RabbitMqPassword, 0, 4);
            this.tlp.Controls.Add(this.lbl_RabbitMqPort, 0, 5);
            this.tlp.Controls.Add(this.lbl_RabbitMqPrefetchCount, 0, 6);
            this.tlp.Controls.Add(this.lbl_RabbitMqTimeout, 0, 7);
            this.tlp.Controls.Add(this.lbl_RabbitMqHeartBeat, 0, 8);
            this.tlp.Controls.Add(this.lbl_RabbitMqPublisherConfirms, 0, 9);
            this.tlp.Controls.Add(this.tb_PlatformId, 1, 0);
            this.tlp.Controls.Add(this.chb_UseTls, 1, 11);
            this.tlp.Controls.Add(this.lbl_UseTls, 0, 11);
            this.tlp.Controls.Add(this.lbl_ServerName, 0, 10);
            this.tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlp.Location = new System.Drawing.Point(0, 0);
            this.tlp.Name = "tlp";
            this.tlp.RowCount = 13;
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlp.Size = new System.Drawing.Size(480, 315);
            this.tlp.TabIndex = 0;
            // 
            // cb_SslVersions
            // 
            this.cb_SslVersions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cb_SslVersions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_SslVersions.FormattingEnabled = true;
            this.cb_SslVersions.Location = new System.Drawing.Point(195, 267);
            this.cb_SslVersions.Name = "cb_SslVersions";
            this.cb_SslVersions.Size = new System.Drawing.Size(282, 21);
            this.cb_SslVersions.TabIndex = 23;
            // 
            // tb_ServerName
            // 
            this.tb_ServerName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_ServerName.Location = new System.Drawing.Point(195, 291);
            this.tb_ServerName.Name = "tb_ServerName";
            this.tb_ServerName.Size = new System.Drawing.Size(282, 20);
            this.tb_ServerName.TabIndex = 22;
            // 
            // tb_RabbitMqPublisherConfirms
            // 
            this.tb_RabbitMqPublisherConfirms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_RabbitMqPublisherConfirms.Location = new System.Drawing.Point(195, 219);
            this.tb_RabbitMqPublisherConfirms.Name = "tb_RabbitMqPublisherConfirms";
            this.tb_RabbitMqPublisherConfirms.Size = new System.Drawing.Size(282, 20);
            this.tb_RabbitMqPublisherConfirms.TabIndex = 21;
            // 
            // lbl_SslVersion
            // 
            this.lbl_SslVersion.AutoEllipsis = true;
            this.lbl_SslVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_SslVersion.Location = new System.Drawing.Point(3, 264);
            this.lbl_SslVersion.Name = "lbl_SslVersion";
            this.lbl_SslVersion.Size = new System.Drawing.Size(186, 24);
            this.lbl_SslVersion.TabIndex = 11;
            this.lbl_SslVersion.Text = "Ssl Version";
            this.lbl_SslVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_SslVersion.TextID = 0;
            this.lbl_SslVersion.TooltipText = "";
            // 
            // tb_RabbitMqHeartBeat
            // 
            this.tb_RabbitMqHeartBeat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_RabbitMqHeartBeat.Location = new System.Drawing.Point(195, 195);
            this.tb_RabbitMqHeartBeat.Name = "tb_RabbitMqHeartBeat";
            this.tb_RabbitMqHeartBeat.Size = new System.Drawing.Size(282, 20);
            this.tb_RabbitMqHeartBeat.TabIndex = 20;
            // 
            // tb_RabbitMqTimeout
            // 
            this.tb_RabbitMqTimeout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_RabbitMqTimeout.Location = new System.Drawing.Point(195, 171);
            this.tb_RabbitMqTimeout.Name = "tb_RabbitMqTimeout";
            this.tb_RabbitMqTimeout.Size = new System.Drawing.Size(282, 20);
            this.tb_RabbitMqTimeout.TabIndex = 19;
            // 
            // tb_RabbitMqPrefetchCount
            // 
            this.tb_RabbitMqPrefetchCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_RabbitMqPrefetchCount.Location = new System.Drawing.Point(195, 147);
            this.tb_RabbitMqPrefetchCount.Name = "tb_RabbitMqPrefetchCount";
            this.tb_RabbitMqPrefetchCount.Size = new System.Drawing.Size(282, 20);
            this.tb_RabbitMqPrefetchCount.TabIndex = 18;
            // 
            // tb_RabbitMqPort
            // 
            this.tb_RabbitMqPort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_RabbitMqPort.Location = new System.Drawing.Point(195, 123);
            this.tb_RabbitMqPort.Name = "tb_RabbitMqPort";
            this.tb_RabbitMqPort.Size = new System.Drawing.Size(282, 20);
            this.tb_RabbitMqPort.TabIndex = 17;
            // 
            // tb_RabbitMqPassword
            // 
            this.tb_RabbitMqPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_RabbitMqPassword.Location = new System.Drawing.Point(195, 99);
            this.tb_RabbitMqPassword.Name = "tb_RabbitMqPassword";
            this.tb_RabbitMqPassword.PasswordChar = '*';
            this.tb_RabbitMqPassword.Size = new System.Drawing.Size(282, 20);
            this.tb_RabbitMqPassword.TabIndex = 16;
            // 
            // tb_RabbitMqUserName
            // 
            this.tb_RabbitMqUserName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_RabbitMqUserName.Location = new System.Drawing.Point(195, 75);
            this.tb_RabbitMqUserName.Name = "tb_RabbitMqUserName";
            this.tb_RabbitMqUserName.Size = new System.Drawing.Size(282, 20);
            this.tb_RabbitMqUserName.TabIndex = 15;
            // 
            // tb_RabbitMqHost
            // 
            this.tb_RabbitMqHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_RabbitMqHost.Location = new System.Drawing.Point(195, 51);
            this.tb_RabbitMqHost.Name = "tb_RabbitMqHost";
            this.tb_RabbitMqHost.Size = new System.Drawing.Size(282, 20);
            this.tb_RabbitMqHost.TabIndex = 14;
            // 
            // tb_RabbitMqVhost
            // 
            this.tb_RabbitMqVhost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_RabbitMqVhost.Location = new System.Drawing.Point(195, 27);
            this.tb_RabbitMqVhost.Name = "tb_RabbitMqVhost";
            this.tb_RabbitMqVhost.Size = new System.Drawing.Size(282, 20);
            this.tb_RabbitMqVhost.TabIndex = 13;
            // 
            // lbl_PlatformId
            // 
            this.lbl_PlatformId.AutoEllipsis = true;
            this.lbl_PlatformId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_PlatformId.Location = new System.Drawing.Point(3, 0);
            this.lbl_PlatformId.Name = "lbl_PlatformId";
            this.lbl_PlatformId.Size = new System.Drawing.Size(186, 24);
            this.lbl_PlatformId.TabIndex = 0;
            this.lbl_PlatformId.Text = "Platform Id";
            this.lbl_PlatformId.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_PlatformId.TextID = 0;
            this.lbl_PlatformId.TooltipText = "";
            // 
            // lbl_RabbitMqVhost
            // 
            this.lbl_RabbitMqVhost.AutoEllipsis = true;
            this.lbl_RabbitMqVhost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_RabbitMqVhost.Location = new System.Drawing.Point(3, 24);
            this.lbl_RabbitMqVhost.Name = "lbl_RabbitMqVhost";
            this.lbl_RabbitMqVhost.Size = new System.Drawing.Size(186, 24);
            this.lbl_RabbitMqVhost.TabIndex = 1;
            this.lbl_RabbitMqVhost.Text = "RabbitMq Vhost";
            this.lbl_RabbitMqVhost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_RabbitMqVhost.TextID = 0;
            this.lbl_RabbitMqVhost.TooltipText = "";
            // 
            // lbl_RabbitMqHost
            // 
            this.lbl_RabbitMqHost.AutoEllipsis = true;
            this.lbl_RabbitMqHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_RabbitMqHost.Location = new System.Drawing.Point(3, 48);
            this.lbl_RabbitMqHost.Name = "lbl_RabbitMqHost";
            this.lbl_RabbitMqHost.Size = new System.Drawing.Size(186, 24);
            this.lbl_RabbitMqHost.TabIndex = 2;
            this.lbl_RabbitMqHost.Text = "RabbitMq host";
            this.lbl_RabbitMqHost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_RabbitMqHost.TextID = 0;
            this.lbl_RabbitMqHost.TooltipText = "";
            // 
            // lbl_RabbitMqUserName
            // 
            this.lbl_RabbitMqUserName.AutoEllipsis = true;
            this.lbl_RabbitMqUserName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_RabbitMqUserName.Location = new System.Drawing.Point(3, 72);
            this.lbl_RabbitMqUserName.Name = "lbl_RabbitMqUserName";
            this.lbl_RabbitMqUserName.Size = new System.Drawing.Size(186, 24);
            this.lbl_RabbitMqUserName.TabIndex = 3;
            this.lbl_RabbitMqUserName.Text = "RabbitMq user name";
            this.lbl_RabbitMqUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_RabbitMqUserName.TextID = 0;
            this.lbl_RabbitMqUserName.TooltipText = "";
            // 
            // lbl_RabbitMqPassword
            // 
            this.lbl_RabbitMqPassword.AutoEllipsis = true;
            this.lbl_RabbitMqPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_RabbitMqPassword.Location = new System.Drawing.Point(3, 96);
            this.lbl_RabbitMqPassword.Name = "lbl_RabbitMqPassword";
            this.lbl_RabbitMqPassword.Size = new System.Drawing.Size(186, 24);
            this.lbl_RabbitMqPassword.TabIndex = 4;
            this.lbl_RabbitMqPassword.Text = "RabbitMq password";
            this.lbl_RabbitMqPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_RabbitMqPassword.TextID = 0;
            this.lbl_RabbitMqPassword.TooltipText = "";
            // 
            // lbl_RabbitMqPort
            // 
            this.lbl_RabbitMqPort.AutoEllipsis = true;
            this.lbl_RabbitMqPort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_RabbitMqPort.Location = new System.Drawing.Point(3, 120);
            this.lbl_RabbitMqPort.Name = "lbl_RabbitMqPort";
            this.lbl_RabbitMqPort.Size = new System.Drawing.Size(186, 24);
            this.lbl_RabbitMqPort.TabIndex = 5;
            this.lbl_RabbitMqPort.Text = "RabbitMq port";
            this.lbl_RabbitMqPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_RabbitMqPort.TextID = 0;
            this.lbl_RabbitMqPort.TooltipText = "";
            // 
            // lbl_RabbitMqPrefetchCount
            // 
            this.lbl_RabbitMqPrefetchCount.AutoEllipsis = true;
            this.lbl_RabbitMqPrefetchCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_RabbitMqPrefetchCount.Location = new System.Drawing.Point(3, 144);
            this.lbl_RabbitMqPrefetchCount.Name = "lbl_RabbitMqPrefetchCount";
            this.lbl_RabbitMqPrefetchCount.Size = new System.Drawing.Size(186, 24);
            this.lbl_RabbitMqPrefetchCount.TabIndex = 6;
            this.lbl_RabbitMqPrefetchCount.Text = "RabbitMq prefetch count";
            this.lbl_RabbitMqPrefetchCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_RabbitMqPrefetchCount.TextID = 0;
            this.lbl_RabbitMqPrefetchCount.TooltipText = "";
            // 
            // lbl_RabbitMqTimeout
            // 
            this.lbl_RabbitMqTimeout.AutoEllipsis = true;
            this.lbl_RabbitMqTimeout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_RabbitMqTimeout.Location = new System.Drawing.Point(3, 168);
            this.lbl_RabbitMqTimeout.Name = "lbl_RabbitMqTimeout";
            this.lbl_RabbitMqTimeout.Size = new System.Drawing.Size(186, 24);
            this.lbl_RabbitMqTimeout.TabIndex = 7;
            this.lbl_RabbitMqTimeout.Text = "RabbitMq timeout";
            this.lbl_RabbitMqTimeout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_RabbitMqTimeout.TextID = 0;
            this.lbl_RabbitMqTimeout.TooltipText = "";
            // 
            // lbl_RabbitMqHeartBeat
            // 
            this.lbl_RabbitMqHeartBeat.AutoEllipsis = true;
            this.lbl_RabbitMqHeartBeat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_RabbitMqHeartBeat.Location = new System.Drawing.Point(3, 192);
            this.lbl_RabbitMqHeartBeat.Name = "lbl_RabbitMqHeartBeat";
            this.lbl_RabbitMqHeartBeat.Size = new System.Drawing.Size(186, 24);
            this.lbl_RabbitMqHeartBeat.TabIndex = 8;
            this.lbl_RabbitMqHeartBeat.Text = "RabbitMq heartBeat";
            this.lbl_RabbitMqHeartBeat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_RabbitMqHeartBeat.TextID = 0;
            this.lbl_RabbitMqHeartBeat.TooltipText = "";
            // 
            // lbl_RabbitMqPublisherConfirms
            // 
            this.lbl_RabbitMqPublisherConfirms.AutoEllipsis = true;
            this.lbl_RabbitMqPublisherConfirms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_RabbitMqPublisherConfirms.Location = new System.Drawing.Point(3, 216);
            this.lbl_RabbitMqPublisherConfirms.Name = "lbl_RabbitMqPublisherConfirms";
            this.lbl_RabbitMqPublisherConfirms.Size = new System.Drawing.Size(186, 24);
            this.lbl_RabbitMqPublisherConfirms.TabIndex = 9;
            this.lbl_RabbitMqPublisherConfirms.Text = "RabbitMq publisher confirms";
            this.lbl_RabbitMqPublisherConfirms.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_RabbitMqPublisherConfirms.TextID = 0;
            this.lbl_RabbitMqPublisherConfirms.TooltipText = "";
            // 
            // tb_PlatformId
            // 
            this.tb_PlatformId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_PlatformId.Location = new System.Drawing.Point(195, 3);
            this.tb_PlatformId.Name = "tb_PlatformId";
            this.tb_PlatformId.Size = new System.Drawing.Size(282, 20);
            this.tb_PlatformId.TabIndex = 12;
            // 
            // chb_UseTls
            // 
            this.chb_UseTls.AutoSize = true;
            this.chb_UseTls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chb_UseTls.Location = new System.Drawing.Point(195, 243);
            this.chb_UseTls.Name = "chb_UseTls";
            this.chb_UseTls.Size = new System.Drawing.Size(282, 18);
            this.chb_UseTls.TabIndex = 23;
            this.chb_UseTls.TabStop = false;
            this.chb_UseTls.TextID = 0;
            this.chb_UseTls.UseVisualStyleBackColor = true;
            // 
            // lbl_UseTls
            // 
            this.lbl_UseTls.AutoEllipsis = true;
            this.lbl_UseTls.Location = new System.Drawing.Point(3, 240);
            this.lbl_UseTls.Name = "lbl_UseTls";
            this.lbl_UseTls.Size = new System.Drawing.Size(186, 24);
            this.lbl_UseTls.TabIndex = 10;
            this.lbl_UseTls.Text = "Use Tls";
            this.lbl_UseTls.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_UseTls.TextID = 0;
            this.lbl_UseTls.TooltipText = "";
            // 
            // lbl_ServerName
            // 
            this.lbl_ServerName.AutoEllipsis = true;
            this.lbl_ServerName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_ServerName.Location = new System.Drawing.Point(3, 288);
            this.lbl_ServerName.Name = "lbl_ServerName";
            this.lbl_ServerName.Size = new System.Drawing.Size(186, 27);
            this.lbl_ServerName.TabIndex = 11;
            this.lbl_ServerName.Text = "Server name";
            this.lbl_ServerName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbl_ServerName.TextID = 0;
            this.lbl_ServerName.TooltipText = "";
            // 
            // BizBusSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlp);
            this.MinimumSize = new System.Drawing.Size(480, 315);
            this.Name = "BizBusSettingsControl";
            this.Size = new System.Drawing.Size(480, 315);
            this.tlp.ResumeLayout(false);
            this.tlp.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tlp;
        private PelriDor.TzLabel lbl_PlatformId;
        private PelriDor.TzLabel lbl_RabbitMqVhost;
        private PelriDor.TzLabel lbl_RabbitMqHost;
        private PelriDor.TzLabel lbl_RabbitMqUserName;
        private PelriDor.TzLabel lbl_RabbitMqPassword;
        private PelriDor.TzLabel lbl_RabbitMqPort;
        private PelriDor.TzLabel lbl_RabbitMqPrefetchCount;
        private PelriDor.TzLabel lbl_RabbitMqTimeout;
        private PelriDor.TzLabel lbl_RabbitMqHeartBeat;
        private PelriDor.TzLabel lbl_RabbitMqPublisherConfirms;
        private PelriDor.TzLabel lbl_UseTls;
        private PelriDor.TzLabel lbl_ServerName;
        private System.Windows.Forms.TextBox tb_RabbitMqPublisherConfirms;
        private System.Windows.Forms.TextBox tb_RabbitMqHeartBeat;
        private System.Windows.Forms.TextBox tb_RabbitMqTimeout;
        private System.Windows.Forms.TextBox tb_RabbitMqPrefetchCount;
        private System.Windows.Forms.TextBox tb_RabbitMqPort;
        private System.Windows.Forms.TextBox tb_RabbitMqPassword;
        private System.Windows.Forms.TextBox tb_RabbitMqUserName;
        private System.Windows.Forms.TextBox tb_RabbitMqHost;
        private System.Windows.Forms.TextBox tb_RabbitMqVhost;
        private System.Windows.Forms.TextBox tb_PlatformId;
        private System.Windows.Forms.TextBox tb_ServerName;
        private PelriDor.TzCheckBox chb_UseTls;
        private System.Windows.Forms.ComboBox cb_SslVersions;
        private PelriDor.TzLabel lbl_SslVersion;
    }
}
