/*
 * Client login and connection settings, with a list of saved server/login profiles in SLPList. The
 * constructor calls Reset, which fills in defaults from TzTypesSettings and the virtual Def*
 * properties. OnLoad first runs the base handler, then pushes the timeout back to TzTypesSettings
 * and re-applies the profile matching the loaded ServerAddress and LoginName. AddSLP records or
 * updates a profile, UseSLP copies a profile into the current fields, CheckSLP compares a pass
 * key, and DeleteSLP removes all profiles of a server. Lookups match server and login
 * case-insensitively, and UseSLP, CheckSLP and GetLogins retry on the bare host when the address
 * carries the default server port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
namespace IxtaVik
{
    #region TzClientManagerSettings
    public class TzClientManagerSettings : TzSettings
    {
        public int AutoLoginTimeout { get; set; }

        /// <summary>
        /// So viele Tage vor dem Ablauf der Zertifikate einer Bankverbindung (EBICS) warnt der Client und bietet neue an
        /// </summary>
        public int CertExpWarningDays = 30;

        /// <summary>
        /// Fields marked XmlIgnore, including the password, pass key, server IP, port and instance,
        /// are skipped by XmlSerializer and keep whatever Reset or the caller assigns.
        /// </summary>
        [XmlIgnore]
        public bool AllowNonCompatibleLogin = false;
        public string CertThumbprint;
        public bool CheckCertRevocation = false;
        public bool ClientSelectionOnLogin = false;
        public bool isAutoLogin = false;
        [XmlIgnore]
        public bool IsSSO = false;
        /// <summary>
        /// isSysLogin is only the fallback for IsSysLogin when Type is neither SYS nor USER.
        /// </summary>
        protected bool isSysLogin = false;
        public string LoginName;
        /// <summary>
        /// Ansicht der Anmeldemaske beim letzten Anmelden (Benutzer/Passwort oder Zertifikat)
        /// </summary>
        public LoginViewModeEnum LoginViewMode = LoginViewModeEnum.Standard;
        [XmlIgnore]
        public string PassKey;
        [XmlIgnore]
        public string Password;
        /// <summary>
        /// Null or empty means no redirect; it is set through RedirectAddress.
        /// </summary>
        protected string redirectAddress = null;
        [XmlIgnore]
        public bool SavePassword;
        public string ServerAddress;
        [XmlIgnore]
        public string ServerInstance;
        [XmlIgnore]
        public string ServerIP;
        [XmlIgnore]
        public int ServerPort;
        public bool UseSSL = false;
		[XmlIgnore]
        public Guid PID = Guid.Empty;
		[XmlIgnore]
        public byte QueryCompression = (byte)TzTypesSettings.CompressionLevel;
		
        /// <summary>
        /// AddSLP updates an existing server and login pair instead of adding a second one, and
        /// every lookup takes the first match.
        /// </summary>
        public List<SLP> SLPList = new List<SLP>();

        /// <summary>
        /// Subclasses may override the Def* defaults; Reset, UseSLP and GetServerInstancePort-free
        /// paths read them through virtual dispatch, so overrides take effect there.
        /// </summary>
        public virtual string DefAddress
        {
            get { return System.Environment.MachineName; }
        }
        public virtual string DefLoginName
        {
            get { return "TopUser"; }
        }
        public virtual string DefPassword
        {
            get { return string.Empty; }
        }

        protected override Guid ID
        {
            get
            {
                return (new Guid("BC9F896F-D6BE-4321-A8C5-C6FB32918845"));
            }
        }
        [XmlIgnore]
        public bool IsAutoLogin
        {
            get
            {
				// Precedence: a set PID gives false, then SSO gives true, and only otherwise is
				// the stored isAutoLogin returned.
				if (PID != Guid.Empty) 
					return false;
                if (IsSSO)
                {
                    return true;
                }
                return this.isAutoLogin;
            }
            set
            {
					// Writes are dropped while PID is set or SSO is on, so the stored flag cannot
					// change underneath those overrides.
					if (PID == Guid.Empty && !IsSSO)
                	this.isAutoLogin = value;
            }
        }
        [XmlIgnore]
        public bool IsRedirectNeeded
        {
            get { return !string.IsNullOrEmpty(redirectAddress); }
        }
        [XmlIgnore]
        public bool IsSysLogin
        {
            get
            {
                // Type is USER in this class, so IsSysLogin reads false here unless a subclass
                // overrides Type; the setter still stores the value, which surfaces only for other
                // kinds.
                switch (this.Type)
                {
                    case SettingsKind.SYS:
                        return true;
                    case SettingsKind.USER:
                        return false;
                    default:
                        return this.isSysLogin;
                }
            }
            set { this.isSysLogin = value; }
        }
        public virtual string LoginApp
        {
            get { return "Obbenix API"; }
        }
        [XmlIgnore]
        public string RedirectAddress
        {
            get { return redirectAddress; }
            set
            {
                // Assigning a non-empty address also overwrites ServerAddress; assigning null or
                // empty clears the redirect but leaves ServerAddress as it was.
                this.redirectAddress = value;
                if (this.IsRedirectNeeded)
                    this.ServerAddress = value;

            }
        }
        protected override string REG_KEY
        {
            get
            {
                return @"Software\Obbenix Software\Obbenix\Obbenix API";
            }
        }
        protected override string SettingsPath
        {
            get
            {
                return TzTypesSettings.TelneZaSettingsXML;
            }
        }
        public virtual SettingsKind Type
        {
            get { return SettingsKind.USER; }
        }
        /// <summary>
        /// Darf sich diese Anwendung mit einem Zertifikat anmelden?
        /// </summary>
        public virtual bool CanLoginViaCertificate
        {
            get { return true; }
        }

        /// <summary>
        /// Reset is virtual and called here, so a subclass override of Reset or of the Def*
        /// properties runs before that subclass's own constructor body.
        /// </summary>
        public TzClientManagerSettings()
            : base()
        {
            Reset();
        }
        void AddSLP(List<string> values)
        {
            // Pads short lists so indices 0 to 5 exist: with 4 values the loop adds at i = 4, 5
            // and 6, giving 7 entries.
            if (values.Count < 6)
            {
                for (int i = values.Count; i <= 6; i++)
                {
                    values.Add(string.Empty);
                }
            }
            bool useSSL = false;
            // bool.TryParse sets its out value to false when parsing fails, so an empty padded
            // entry yields false for both flags.
            bool.TryParse(values[4], out useSSL);
            bool isSysLogin = IsSysLogin;
            bool.TryParse(values[5], out isSysLogin);
            // Entries 0 to 3 are server, login, pass key and thumbprint, and the pass key is
            // always kept because savePassword is passed as true.
            AddSLP(values[0], values[1], values[2], values[3], true, useSSL, isSysLogin);
        }
        protected override void Init()
        {
        }
        public override void OnLoad()
        {
            base.OnLoad();

            // The loaded timeout is copied back into the shared TzTypesSettings value.
            TzTypesSettings.AutoLoginTimeout = AutoLoginTimeout;
            if (SLPList.Count > 0)
            {

                foreach (SLP p in SLPList)
                {
                    // With addToList false, each call locates the first entry with p's server and
                    // login (p itself unless an earlier duplicate exists) and rewrites it in
                    // place, turning a null thumbprint into an empty string; no entries are added.
                    AddSLP(p.server, p.login, p.passKey, p.certThumbprint, true, p.useSSL, p.isSysLogin, false);
                }
            
                // Then the profile matching the loaded ServerAddress and LoginName is copied into
                // the current fields; if none matches, PassKey is cleared and Password reset to
                // the default.
                UseSLP(this.ServerAddress, this.LoginName);
            }
        }
        public virtual void Reset()
        {
            // Reset leaves SLPList, PID, redirectAddress, LoginViewMode and CertExpWarningDays
            // untouched; only the connection and credential fields return to defaults.
            this.AutoLoginTimeout = TzTypesSettings.AutoLoginTimeout;
            this.ServerIP = this.DefAddress;
            this.ServerPort = TzTypesSettings.ServerPort;
            this.ServerAddress = TzTypesSettings.GetServerAddress(this.ServerIP, this.ServerPort);
            this.LoginName = this.DefLoginName;
            this.Password = this.DefPassword;
            this.ServerInstance = string.Empty;
            this.PassKey = string.Empty;
            // Goes through the property setter, so it sets only the fallback flag; what IsSysLogin
            // reports still depends on Type.
            this.IsSysLogin = false;
            this.IsSSO = false;
            this.CertThumbprint = string.Empty;
            this.UseSSL = false;
            this.SavePassword = true;
            this.CheckCertRevocation = false;
        }

        public void AddSLP(string server, string login, string passKey, string certThumbprint, bool savePassword, bool useSSL, bool isSysLogin, bool addToList = true)
        {
            if (certThumbprint == null)
            {
                certThumbprint = string.Empty;
            }
            SLP item = null;
            // Server is matched first and login only within those matches, both case-insensitive
            // ordinal, so "SRV"/"Admin" updates an entry stored as "srv"/"admin" and overwrites
            // its spelling.
            List<SLP> slp = this.SLPList.FindAll(new Predicate<SLP>(x => { return StringComparer.OrdinalIgnoreCase.Compare(x.server, server) == 0; }));
            if (slp.Count > 0)
            {
                slp = slp.FindAll(new Predicate<SLP>(x => { return StringComparer.OrdinalIgnoreCase.Compare(x.login, login) == 0; }));
            }
            if (slp.Count > 0)
            {
                item = slp[0];
            }
            else
            {
                item = new SLP();
                // When addToList is false and nothing matches, the new item is filled in below but
                // not kept, so the call changes nothing.
                if (addToList)
                {
                    this.SLPList.Add(item);

                }
            }
            item.server = server;
            item.login = login;
            // With savePassword false, the stored pass key is cleared, even on an existing entry.
            item.passKey = savePassword ? passKey : string.Empty;
            item.certThumbprint = certThumbprint;
            item.useSSL = useSSL;
            item.isSysLogin = isSysLogin;
        }

        public bool UseSLP(string server, string login)
        {
            // ServerAddress is set to the requested server before the lookup, so it stays at that
            // address even when no profile matches.
            this.ServerAddress = server;
            List<SLP> slp = this.SLPList.FindAll(new Predicate<SLP>(x => { return StringComparer.OrdinalIgnoreCase.Compare(x.server, server) == 0; }));
            if (slp.Count > 0)
            {
                slp = slp.FindAll(new Predicate<SLP>(x => { return StringComparer.OrdinalIgnoreCase.Compare(x.login, login) == 0; }));
            }
            if (slp.Count > 0)
            {
                SLP item = slp[0];
                this.ServerAddress = item.server;
                this.LoginName = item.login;
                this.PassKey = item.passKey;
                // A profile with a pass key empties Password, while one without gets DefPassword.
                this.Password = (string.IsNullOrEmpty(this.PassKey) ? this.DefPassword : string.Empty);
                this.CertThumbprint = item.certThumbprint;
                this.UseSSL = item.useSSL;
                this.IsSysLogin = item.isSysLogin;
                return true;
            }
            else
            {
                // Fallback for "host:port": the port is dropped and the lookup retried on the bare
                // host only when the text after the first colon parses to the default ServerPort
                // and that host has profiles; "srv:abc" parses to 0 and goes straight to the
                // failure path.
                if (server.Contains(":"))
                {
                    int port = 0;
                    int ind = server.IndexOf(':');
                    int.TryParse(server.Substring(ind + 1), out port);
                    if (port != 0 && port == TzTypesSettings.ServerPort)
                    {
                        server = server.Substring(0, ind);
                        slp = this.SLPList.FindAll(new Predicate<SLP>(x => { return StringComparer.OrdinalIgnoreCase.Compare(x.server, server) == 0; }));
                        if (slp.Count > 0)
                        {
							// The recursive call runs the full lookup again on the bare host, so
							// it also resets ServerAddress to that host and, if the login still
							// does not match, clears the credentials and returns false.
							return this.UseSLP(server, login);
                        }
                    }
                }
                // On failure, LoginName, CertThumbprint, UseSSL and IsSysLogin keep their previous
                // values.
                this.PassKey = string.Empty;
                this.Password = this.DefPassword;
                return false;
            }
        }
        public bool CheckSLP(string server, string login, string passKey)
        {
            // Like UseSLP, this sets ServerAddress to the requested server before the lookup.
            this.ServerAddress = server;
            List<SLP> slp = this.SLPList.FindAll(new Predicate<SLP>(x => { return StringComparer.OrdinalIgnoreCase.Compare(x.server, server) == 0; }));
            if (slp.Count > 0)
            {
                slp = slp.FindAll(new Predicate<SLP>(x => { return StringComparer.OrdinalIgnoreCase.Compare(x.login, login) == 0; }));
            }
            if (slp.Count > 0)
            {
                SLP item = slp[0];
                // Ordinal string equality against the stored key; an entry saved with savePassword
                // false holds an empty key, so it matches only an empty passKey.
                return item.passKey == passKey;
            }
            else
            {
                if (server.Contains(":"))
                {
                    int port = 0;
                    int ind = server.IndexOf(':');
                    int.TryParse(server.Substring(ind + 1), out port);
                    if (port != 0 && port == TzTypesSettings.ServerPort)
                    {
                        server = server.Substring(0, ind);
                        slp = this.SLPList.FindAll(new Predicate<SLP>(x => { return StringComparer.OrdinalIgnoreCase.Compare(x.server, server) == 0; }));
                        if (slp.Count > 0)
                        {
                            return this.CheckSLP(server, login, passKey);
                        }
                    }
                }
            }
            return false;
        }

        public void DeleteSLP(string server)
        {

            // All entries for the server are removed whatever their login, with no port stripping;
            // the loop walks the copy returned by FindAll, so removing from SLPList does not
            // disturb the enumeration.
            List<SLP> slp = this.SLPList.FindAll(new Predicate<SLP>(x => { return StringComparer.OrdinalIgnoreCase.Compare(x.server, server) == 0; }));
            if (slp.Count > 0)
            {
                foreach (SLP i in slp)
                {
                    this.SLPList.Remove(i);
                }
            }
        }


   
        public string[] GetServers()
        {
            List<string> servers = new List<string>();
            HashSet<string> normServers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Built-in names and the server instance addresses come first, deduplicated
            // case-insensitively so the first spelling wins; profile servers not already listed
            // are added after them.
            List<string> servs = new List<string> { "localhost", System.Environment.MachineName };
            foreach (ObbenixInstance inst in TzServerSettings.GetInstances())
            {
                servs.Add(inst.serverAddressName);
            }
            foreach (string server in servs)
            {
                string normServer = server.ToUpper();
                if (!normServers.Contains(normServer))
                {
                    normServers.Add(normServer);
                    servers.Add(server);
                }
            }
            foreach (SLP item in (this.SLPList))
            {
                if (!normServers.Contains(item.server))
                {
                    normServers.Add(item.server);
                    servers.Add(item.server);
                }
            }
            // The final list is sorted with the default string comparer, so the insertion order is
            // not kept.
            servers.Sort();
            return servers.ToArray();
        }
        public List<string> GetLogins(string server)
        {
            List<string> logins = new List<string>();
            try
            {
                HashSet<string> normLogins = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                List<SLP> slp = SLPList.FindAll(new Predicate<SLP>(x => { return StringComparer.OrdinalIgnoreCase.Compare(x.server, server) == 0; }));
                if (slp.Count == 0)
                {
                    if (server.Contains(":"))
                    {
                        int port = 0;
                        int ind = server.IndexOf(':');
                        int.TryParse(server.Substring(ind + 1), out port);
                        if (port != 0 && port == TzTypesSettings.ServerPort)
                        {
                            server = server.Substring(0, ind);
                            slp = this.SLPList.FindAll(new Predicate<SLP>(x => { return StringComparer.OrdinalIgnoreCase.Compare(x.server, server) == 0; }));
                            if (slp.Count > 0)
                            {
                                return this.GetLogins(server);
                            }
                        }
                    }
                    // With no profile for the server, or for the host without its default port, a
                    // single "TopUser" is offered; this literal does not follow an overridden
                    // DefLoginName.
                    logins.Add("TopUser");
                    return logins;
                }
                foreach (SLP item in slp)
                {
                    // Logins are deduplicated case-insensitively, keeping the first spelling
                    // found.
                    if (!normLogins.Contains(item.login))
                    {
                        normLogins.Add(item.login);
                        logins.Add(item.login);
                    }
                }
                return logins;
            }
            finally
            {
                // The finally block sorts the same list object that is being returned, so callers
                // receive it sorted; on the recursive path the inner call has already sorted its
                // own list.
                if (logins!= null)
                    logins.Sort();
            }
        }
        public bool IsLocalServer(string server)
        {
            return StringComparer.OrdinalIgnoreCase.Compare(server, Environment.MachineName) == 0 || StringComparer.OrdinalIgnoreCase.Compare(server, "localhost") == 0 || StringComparer.OrdinalIgnoreCase.Compare(server, "127.0.0.1") == 0;
        }
        public int GetServerInstancePort(string instanceName)
        {
            bool oldLogin = false;
            // Instance lookup by name happens only when ServerIP is local; a match takes the
            // instance's port and clears ServerInstance, while no match keeps ServerPort unchanged
            // and stores instanceName in ServerInstance.
            if (IsLocalServer(ServerIP))
            {
                ObbenixInstance inst = TzServerSettings.GetInstances().Find(x => { return StringComparer.OrdinalIgnoreCase.Compare(instanceName, x.Name) == 0; });
                if (inst != null)
                {
                    oldLogin = true;
                    ServerPort = inst.ServerPort;
                }
            }
            ServerInstance = (oldLogin ? string.Empty : instanceName);
            return ServerPort;
        }
    }
    #endregion

}
