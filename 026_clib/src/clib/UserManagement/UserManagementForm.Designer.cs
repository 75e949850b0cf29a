using TelbeNix.UserManagement;

namespace TelbeNix.UserManagement;

partial class UserManagementForm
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

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        userManagementControl = new UserManagementControl();
        SuspendLayout();
        // 
        // userManagementControl
        // 
        userManagementControl.Dock = System.Windows.Forms.DockStyle.Fill;
        userManagementControl.Location = new System.Drawing.Point(0, 0);
        userManagementControl.Name = "userManagementControl";
        userManagementControl.Size = new System.Drawing.Size(1008, 473);
        userManagementControl.TabIndex = 4;
        // 
        // UserManagementForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(1008, 473);
        Controls.Add(userManagementControl);
        MinimumSize = new System.Drawing.Size(480, 240);
        Name = "UserManagementForm";
        StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        Text = "UserManagementForm";
        ResumeLayout(false);
    }

    #endregion

    private UserManagementControl userManagementControl;
} 
