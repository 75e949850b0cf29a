using PelriDor;

namespace TelbeNix.UserManagement;

partial class UserManagementControl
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

    #region Component Designer generated code

    private void InitializeComponent()
    {
        tabControl = new TzTabControl();
        pageUsers = new TzTabPage();
        userListControl = new UserListControl();
        pageGroups = new TzTabPage();
        userGroupsListControl = new UserGroupsListControl();
        pageClients = new TzTabPage();
        pageLicenses = new TzTabPage();
        licenseManagementControl = new LicenseManagementControl();
        pageConnections = new TzTabPage();
        this.activeConnectionsControl = new ActiveConnectionsControl();
        this.clientListControl = new ClientListControl();
        tabControl.SuspendLayout();
        pageUsers.SuspendLayout();
        pageGroups.SuspendLayout();
        pageClients.SuspendLayout();
        pageLicenses.SuspendLayout();
        pageConnections.SuspendLayout();
        this.SuspendLayout();
        // 
        // tabControl
        // 
        tabControl.Controls.Add(pageUsers);
        tabControl.Controls.Add(pageGroups);
        tabControl.Controls.Add(pageClients);
        tabControl.Controls.Add(pageLicenses);
        tabControl.Controls.Add(pageConnections);
        tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
        tabControl.ItemSize = new System.Drawing.Size(20, 20);
        tabControl.Location = new System.Drawing.Point(0, 0);
        tabControl.Name = "tabControl";
        tabControl.SelectedIndex = 0;
        tabControl.Size = new System.Drawing.Size(761, 464);
        tabControl.TabIndex = 3;
        tabControl.SelectedIndexChanged += tabControl_SelectedIndexChanged;
        // 
        // pageUsers
        // 
        pageUsers.Controls.Add(userListControl);
        pageUsers.Location = new System.Drawing.Point(4, 24);
        pageUsers.Name = "pageUsers";
        pageUsers.Padding = new System.Windows.Forms.Padding(3);
        pageUsers.Size = new System.Drawing.Size(753, 436);
        pageUsers.TabIndex = 0;
        pageUsers.Text = "Users";
        pageUsers.UseVisualStyleBackColor = true;
        // 
        // userListControl
        // 
        userListControl.Dock = System.Windows.Forms.DockStyle.Fill;
        userListControl.Location = new System.Drawing.Point(3, 3);
        userListControl.Name = "userListControl";
        userListControl.Size = new System.Drawing.Size(747, 430);
        userListControl.TabIndex = 0;
        // 
        // pageGroups
        // 
        pageGroups.Controls.Add(userGroupsListControl);
        pageGroups.Location = new System.Drawing.Point(4, 24);
        pageGroups.Name = "pageGroups";
        pageGroups.Padding = new System.Windows.Forms.Padding(3);
        pageGroups.Size = new System.Drawing.Size(753, 436);
        pageGroups.TabIndex = 1;
        pageGroups.Text = "Groups";
        pageGroups.UseVisualStyleBackColor = true;
        // 
        // userGroupsListControl
        // 
        userGroupsListControl.Dock = System.Windows.Forms.DockStyle.Fill;
        userGroupsListControl.Location = new System.Drawing.Point(3, 3);
        userGroupsListControl.Name = "userGroupsListControl";
        userGroupsListControl.Size = new System.Drawing.Size(747, 430);
        userGroupsListControl.TabIndex = 0;
        // 
        // pageClients
        // 
        pageClients.Controls.Add(this.clientListControl);
        pageClients.Location = new System.Drawing.Point(4, 24);
        pageClients.Name = "pageClients";
        pageClients.Padding = new System.Windows.Forms.Padding(3);
        pageClients.Size = new System.Drawing.Size(753, 436);
        pageClients.TabIndex = 4;
        pageClients.Text = "Clients";
        pageClients.UseVisualStyleBackColor = true;
        // 
        // pageLicenses
        // 
        pageLicenses.Controls.Add(licenseManagementControl);
        pageLicenses.Location = new System.Drawing.Point(4, 24);
        pageLicenses.Name = "pageLicenses";
        pageLicenses.Padding = new System.Windows.Forms.Padding(3);
        pageLicenses.Size = new System.Drawing.Size(753, 436);
        pageLicenses.TabIndex = 2;
        pageLicenses.Text = "Licenses";
        pageLicenses.UseVisualStyleBackColor = true;
        // 
        // licenseManagementControl
        // 
        licenseManagementControl.Dock = System.Windows.Forms.DockStyle.Fill;
        licenseManagementControl.Location = new System.Drawing.Point(3, 3);
        licenseManagementControl.Name = "licenseManagementControl";
        licenseManagementControl.Size = new System.Drawing.Size(747, 430);
        licenseManagementControl.TabIndex = 0;
        // 
        // pageConnections
        // 
        pageConnections.Controls.Add(this.activeConnectionsControl);
        pageConnections.Location = new System.Drawing.Point(4, 24);
        pageConnections.Name = "pageConnections";
        pageConnections.Padding = new System.Windows.Forms.Padding(3);
        pageConnections.Size = new System.Drawing.Size(753, 436);
        pageConnections.TabIndex = 3;
        pageConnections.Text = "Active Connections";
        pageConnections.UseVisualStyleBackColor = true;
        // 
        // activeConnectionsControl
        // 
        this.activeConnectionsControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.activeConnectionsControl.Location = new System.Drawing.Point(3, 3);
        this.activeConnectionsControl.Name = "activeConnectionsControl";
        this.activeConnectionsControl.Size = new System.Drawing.Size(747, 430);
        this.activeConnectionsControl.TabIndex = 0;
        // 
        // clientListControl
        // 
        this.clientListControl.Dock = System.Windows.Forms.DockStyle.Fill;
        this.clientListControl.Location = new System.Drawing.Point(3, 3);
        this.clientListControl.Name = "clientListControl1";
        this.clientListControl.Size = new System.Drawing.Size(747, 430);
        this.clientListControl.TabIndex = 0;
        // 
        // UserManagementControl
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        Controls.Add(tabControl);
        Name = "UserManagementControl";
        Size = new System.Drawing.Size(761, 464);
        tabControl.ResumeLayout(false);
        pageUsers.ResumeLayout(false);
        pageGroups.ResumeLayout(false);
        pageClients.ResumeLayout(false);
        pageLicenses.ResumeLayout(false);
        pageConnections.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    #endregion

    private TzTabControl tabControl;
    private TzTabPage pageUsers;
    private UserListControl userListControl;
    private TzTabPage pageGroups;
    private UserGroupsListControl userGroupsListControl;
    private TzTabPage pageLicenses;
    private LicenseManagementControl licenseManagementControl;
    private TzTabPage pageConnections;
    private ActiveConnectionsControl activeConnectionsControl;
    private TzTabPage pageClients;
    private ClientListControl clientListControl;
}
