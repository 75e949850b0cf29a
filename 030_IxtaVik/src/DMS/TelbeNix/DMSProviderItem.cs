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
    }
}
