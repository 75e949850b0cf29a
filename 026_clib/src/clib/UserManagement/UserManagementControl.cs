/*
 * Shows a tabbed view of users, groups, licenses and clients backed by a client manager. Refresh
 * stores the manager and an optional help provider, then loads data for whichever tab is selected.
 * Each later tab switch reloads the newly selected tab and updates its help keyword, so only the
 * visible page is filled with data. Nothing loads until a manager has been supplied.
 */
using System.Windows.Forms;
using PelvaTor;
using IxtaVik;
using PelriDor;

namespace TelbeNix.UserManagement;

public partial class UserManagementControl : UserControl
{
    private TzBaseClientManager? _manager;
    private TzHelpProvider? _helpProvider;

    public UserManagementControl()
    {
        InitializeComponent();
        // The connections page is taken out as soon as the designer builds the tabs, so the user
        // never sees it.
        tabControl.TabPages.Remove(pageConnections);
    }

    /// <summary>
    /// Both stored references are replaced on every call, so omitting the help provider clears any
    /// earlier one.
    /// </summary>
    public void Refresh(TzBaseClientManager manager, TzHelpProvider? helpProvider = null)
    {
        _manager = manager;
        _helpProvider = helpProvider;
        RefreshCurrentTab();
    }

    public void Localization()
    {
        pageUsers.TextID = 284351; // 'Users' 
        pageGroups.TextID = 284352; // 'Groups' 
        pageLicenses.TextID = 284350; // 'Licenses' 
        pageConnections.TextID = 284354; // 'Active Connections' 
        pageClients.TextID = 284353; // 'Clients' 
    }

    private void RefreshCurrentTab()
    {
        // Tab switches made before Refresh supplies a manager are ignored.
        if (_manager == null) return;

        HelpProcessing();

        if (tabControl.SelectedTab == pageUsers)
        {
            userListControl.RefreshData(_manager, null);
        }
        else if (tabControl.SelectedTab == pageGroups)
        {
            userGroupsListControl.RefreshData(_manager);
        }
        else if (tabControl.SelectedTab == pageLicenses)
        {
            licenseManagementControl.RefreshData(_manager);
        }
        else if (tabControl.SelectedTab == pageConnections)
        {
            activeConnectionsControl.RefreshData(_manager);
        }
        else if (tabControl.SelectedTab == pageClients)
        {
            clientListControl.RefreshData(_manager, null);
        }
    }

    /// <summary>
    /// Only the users, groups and licenses tabs set a keyword. On any other tab the previously set
    /// keyword stays in effect.
    /// </summary>
    private void HelpProcessing()
    {
        if (_helpProvider == null) return;

        if (tabControl.SelectedTab == pageUsers)
        {
            _helpProvider.SetHelpKeyword(this, TzHelpTopic.M_xUSER_LIST);
            _helpProvider.SetShowHelp(this, true);
        }
        else if (tabControl.SelectedTab == pageGroups)
        {
            _helpProvider.SetHelpKeyword(this, TzHelpTopic.M_xGROUP_LIST);
            _helpProvider.SetShowHelp(this, true);
        }
        else if (tabControl.SelectedTab == pageLicenses)
        {
            _helpProvider.SetHelpKeyword(this, TzHelpTopic.M_xLICENCE_DLG);
            _helpProvider.SetShowHelp(this, true);
        }
    }

    /// <summary>
    /// Runs each time the user picks a different tab.
    /// </summary>
    private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        RefreshCurrentTab();
    }
}
