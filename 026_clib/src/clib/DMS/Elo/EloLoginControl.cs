/*
 * Edits Elo login settings and keeps the URL, repository and port fields in step. OnSetSettings
 * fills the fields from the profile and OnGetSettings copies them back, while user and password
 * edits reach the settings as they are typed. Leaving the URL box, or editing the repository or
 * port, rebuilds the URL around a "rest-<repo>" segment. Each rewrite holds a shared
 * TzEventLocker, and CreateUrl runs only when the locker reports Unlocked, so the code's own text
 * changes start no second rewrite.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TelbeNix.DMS.Elo;
using IxtaVik;

namespace TelbeNix
{
    public partial class EloLoginControl : DMSBaseListLoginControl
    {
        EloLoginSettings _settings;

        /// <summary>
        /// Null until the URL box is entered; tb_Url_Enter sets it to false, tb_Url_TextChanged
        /// sets it to true when HasFalse holds, and tb_Url_Leave rewrites only when HasTrue holds.
        /// </summary>
        private bool? _isUrlChanged;

        protected EloLoginControl()
        {
            InitializeComponent();
        }

        public EloLoginControl(IQueryManager queryManager, DMSProfileSettings settings) : base(queryManager, settings)
        {
            InitializeComponent();

            lbl_Password.TextID = 312049;
            lbl_Url.TextID = 312048;
            lbl_User.TextID = 312047;
            lbl_Languages.TextID = 312052;
            lbl_Port.TextID = 312055;
            btn_Login.TextID = 312046;

            cmb_Language.Items.AddRange(EloLanguage.AllLanguages);
        }

        public override string ListTitle => "ID_MASKS";

        private TzEventLocker _eventLocker = new TzEventLocker(true);

        protected override void OnGetSettings(DMSProfileSettings settings)
        {
            _settings = settings.GeneralSettings as EloLoginSettings;

            _settings.Url = tb_Url.Text;
            _settings.UserName = tb_User.Text;
            _settings.Password = tb_Password.Text;

            // With no language selected, "en" is stored. Repository and port are not copied here;
            // they reach the settings only inside Url.
            _settings.Language = (cmb_Language.SelectedItem as EloLanguage)?.Name ?? "en";

            base.OnGetSettings(settings);
        }

        protected override void OnSetSettings(DMSProfileSettings settings)
        {
            _settings = settings.GeneralSettings as EloLoginSettings;

            if (string.IsNullOrEmpty(_settings.Language))
            {   // Set default 
                _settings.Language = "en";
            }

            // Locked so that setting the repository box below, which fires its TextChanged, does
            // not make CreateUrl rebuild the URL.
            _eventLocker.Lock();

            tb_Url.Text = _settings.Url;
            tb_User.Text = _settings.UserName;
            tb_Password.Text = _settings.Password;

            tb_Repository.Text = GetRepositoryFromUrl(_settings.Url);

            // A Name that matches no language gives null, leaving the combo with no selection.
            cmb_Language.SelectedItem = EloLanguage.AllLanguages
                .Where(i => i.Name == _settings.Language)
                .FirstOrDefault();

            _eventLocker.Unlock();

            base.OnSetSettings(settings);
        }

        protected override void OnBeforeLogin()
        {
            // Disables every input while login runs; OnAfterLogin enables them again.
            panel.Enabled = false;

            base.OnBeforeLogin();
        }

        protected override void OnAfterLogin()
        {
            base.OnAfterLogin();

            panel.Enabled = true;
        }

        private string GetRepositoryFromUrl(string url)
        {
            string result = string.Empty;

            if (!string.IsNullOrEmpty(url))
            {
                if (url.EndsWith(@"/"))
                {
                    url = url.Substring(0, url.Length - 1);
                }
                Match match = Regex.Match(url, @"\/rest-(?<repo>[\w]+)");
                if (match.Success && match.Groups.Count == 2)
                {
                    result = match.Groups[1].Value;
                }
            }

            return result;
        }

        private void btn_Login_Click(object sender, EventArgs e)
        {
            Relogin(false);
        }

        private void tb_Url_TextChanged(object sender, EventArgs e)
        {
            // so that URL does not change once we change repo/ port
            if (_isUrlChanged.HasFalse())
                _isUrlChanged = true;
        }

        private void tb_User_TextChanged(object sender, EventArgs e)
        {
            _settings.UserName = tb_User.Text;
        }

        private void tb_Password_TextChanged(object sender, EventArgs e)
        {
            _settings.Password = tb_Password.Text;
        }

        private void tb_Url_Leave(object sender, EventArgs e)
        {
            Uri url = null;

            // Parsed from the untrimmed text before the rewrite; only its port is used below, and
            // only when it is absolute.
            bool isValidated = !string.IsNullOrEmpty(tb_Url.Text) && Uri.TryCreate(tb_Url.Text, UriKind.RelativeOrAbsolute, out url);

            if (_isUrlChanged.HasTrue() && isValidated && _eventLocker.Unlocked)
            {
                _eventLocker.Lock();

                string text = tb_Url.Text.Trim();
                string repo = string.IsNullOrEmpty(tb_Repository.Text) ? "Archive" : tb_Repository.Text;

                if (!text.EndsWith(@"/"))
                {
                    text += "/";
                }

                Match match = Regex.Match(text, @"rest-(?<repo>[\w]+)");

                if (match.Success && match.Groups.Count == 2)
                {
                    repo = match.Groups[1].Value;

                    tb_Url.Text = text;
                }
                else
                {
                    tb_Url.Text = text + "rest-" + repo + @"/";
                }

                // This assignment and the port assignment fire handlers that reach CreateUrl,
                // which skips its work while the lock is held.
                tb_Repository.Text = repo;

                _settings.Url = tb_Url.Text;
                if (url.IsAbsoluteUri)
                {
                    tb_Port.IntValue = url.Port;
                }

                _eventLocker.Unlock();
            }
        }

        private void tb_Url_Enter(object sender, EventArgs e)
        {
            _isUrlChanged = false;
        }

        private void tb_Repository_TextChanged(object sender, EventArgs e)
        {
            CreateUrl(tb_Repository.Text, tb_Port.IntValue);
        }

        private void tb_Port_TextChanged(object sender, EventArgs e)
        {
            CreateUrl(tb_Repository.Text, tb_Port.IntValue);
        }

        private void CreateUrl(string repository, int port)
        {
            if (!string.IsNullOrEmpty(repository) && _eventLocker.Unlocked)
            {
                _eventLocker.Lock();

                string text = tb_Url.Text.Trim();

                if (!text.EndsWith(@"/"))
                {
                    text += "/";
                }

                Match match = Regex.Match(text, @"rest-(?<repo>[\w]+)");

                if (match.Success && match.Groups.Count == 2)
                {
                    string previousRepo = match.Groups[1].Value;
                    text = text.Remove(match.Groups[1].Index, previousRepo.Length).Insert(match.Groups[1].Index, repository);
                }
                else
                {
                    text = text + "rest-" + repository + @"/";
                }

                if (Uri.TryCreate(text, UriKind.RelativeOrAbsolute, out Uri url))
                {
                    text = url.SetPort(port).ToString();
                }

                // Updates the settings and the box together; the box still raises
                // tb_Url_TextChanged.
                _settings.Url = tb_Url.Text = text;

                _eventLocker.Unlock();
            }
        }
    }
}
