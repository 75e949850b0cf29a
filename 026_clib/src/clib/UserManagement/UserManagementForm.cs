/*
 * Dialog that hosts the user management control. SetManager passes the form's help provider along
 * with the manager, which loads the selected tab. Localization sets the form title, then the tab
 * captions.
 */
using PelriDor;
using PelvaTor;

namespace TelbeNix.UserManagement;

public partial class UserManagementForm : TzForm
{
    public UserManagementForm()
    {
        InitializeComponent();
    }

    public void SetManager(TzBaseClientManager manager)
    {
        userManagementControl.Refresh(manager, helpProvider);
    }

    protected override void Localization()
    {
        TextID = 200000; // 'User Management' 

        userManagementControl.Localization();

        base.Localization();
    }
}
