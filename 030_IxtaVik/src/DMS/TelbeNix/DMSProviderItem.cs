namespace TelbeNix
{
    /// <summary>
    /// DMS-Anbieter (ohne Oberfläche): Name, Typ und Anlage der Profil-Einstellungen.
    /// Die Steuerelemente liefert der DMSEditorProviderItem des Clients.
    /// </summary>
    public abstract class DMSProviderItem
    {
        protected abstract string OnGetName();
        protected abstract DMSType OnGetType();
        protected abstract DMSProfileSettings OnCreateProfileSettings();

        public DMSType Type
        {
            get { return this.OnGetType(); }
        }

        public string Name
        {
            get { return this.OnGetName(); }
        }

        public override string ToString()
        {
            return this.Name;
        }

        private DMSProviderSettings _settings;

        /// <summary>
        /// Einstellungen des Anbieters (Profile); der Typ folgt immer dem Anbieter
        /// </summary>
        public DMSProviderSettings Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = new DMSProviderSettings();
                    _settings.Type = Type;
                }
                return _settings;
            }

            set
            {
                _settings = value;
                if (value != null)
                    _settings.Type = Type;
            }
        }

        /// <summary>
        /// Anbieter eines DMS-Typs (null, wenn es keinen gibt)
        /// </summary>
        public static DMSProviderItem GetByType(DMSType type)
        {
            switch (type)
            {
                case DMSType.Obbenix:
                    return new ObbenixDMSProviderItem();
                case DMSType.DocuWare:
                    return new DocuwareDMSProviderItem();
                case DMSType.Priterel:
                    return new PriterelDMSProviderItem();
                case DMSType.ELO:
                    return new EloDMSProviderItem();
                case DMSType.Therefore:
                    return new ThereforeDMSProviderItem();
                case DMSType.Agorum:
                    return new AgorumDMSProviderItem();
                case DMSType.MFiles:
                    return new MFilesDMSProviderItem();
                default:
                    return null;
            }
        }
    }
}
