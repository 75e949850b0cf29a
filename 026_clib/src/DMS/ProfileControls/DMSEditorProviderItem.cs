using System.Drawing;
using TelbeNix.DMS;
using IxtaVik;

namespace TelbeNix
{
    /// <summary>
    /// Oberflächen-Teil eines DMS-Anbieters im Client: Bild und Anmelde-Steuerelement eines Profils.
    /// Der Anbieter selbst (ohne Oberfläche) ist der DMSProviderItem (030).
    /// </summary>
    public abstract class DMSEditorProviderItem
    {
        #region Konstruktor

        protected DMSEditorProviderItem(IQueryManager queryManager, DMSProviderItem providerItem)
        {
            QueryManager = queryManager;
            ProviderItem = providerItem;
        }

        #endregion

        #region Eigenschaften

        protected IQueryManager QueryManager { get; private set; }

        /// <summary>
        /// Der Anbieter (Name, Typ, Profile)
        /// </summary>
        public DMSProviderItem ProviderItem { get; private set; }

        #endregion

        #region Überschreibbare Teile

        protected abstract Bitmap OnGetImage();

        protected abstract DMSLoginControl OnGetGeneralLoginControl(DMSProfileSettings settings);

        #endregion

        #region Öffentliche Methoden

        public Bitmap GetImage()
        {
            return OnGetImage();
        }

        /// <summary>
        /// Anmelde-Steuerelement des Profils
        /// </summary>
        public DMSLoginControl GetGeneralLoginControl(DMSProfileSettings settings)
        {
            ProviderItem.Settings.SetCurrentSettings(settings.GeneralSettings);
            return OnGetGeneralLoginControl(settings);
        }

        /// <summary>
        /// Profil-Steuerelement (Profilname und Anmeldung)
        /// </summary>
        public DMSProfileSettingsControl GetProfileControl(DMSProfileSettings settings, bool autoLogin)
        {
            var control = new DMSProfileSettingsControl();
            control.Init(this, settings);
            if (autoLogin)
                control.Relogin();
            return control;
        }

        /// <summary>
        /// Oberflächen-Teil zu einem Anbieter (null, wenn der Anbieter keine Anmeldung mit Oberfläche hat)
        /// </summary>
        public static DMSEditorProviderItem GetByItem(DMSProviderItem providerItem, IQueryManager queryManager)
        {
            if (providerItem is EloDMSProviderItem elo)
                return new EloDMSEditorProviderItem(queryManager, elo);
            if (providerItem is ThereforeDMSProviderItem therefore)
                return new ThereforeDMSEditorProviderItem(queryManager, therefore);
            if (providerItem is MFilesDMSProviderItem mFiles)
                return new MFilesDMSEditorProviderItem(queryManager, mFiles);
            return null;
        }

        /// <summary>
        /// Oberflächen-Teil zum Anbieter eines DMS-Typs
        /// </summary>
        public static DMSEditorProviderItem GetByType(IQueryManager queryManager, DMSType type)
        {
            return GetByItem(DMSProviderItem.GetByType(type), queryManager);
        }

        #endregion
    }

    /// <summary>
    /// Oberflächen-Teil eines Listen-DMS (ELO, M-Files, Therefore): ein Anmelde-Steuerelement je Profil
    /// </summary>
    public abstract class BaseListDMSEditorProviderItem<TFileProxySettings, TProviderItem> : DMSEditorProviderItem
        where TFileProxySettings : class, IBaseListFileProxySettings, new()
        where TProviderItem : BaseListDMSProviderItem<TFileProxySettings>
    {
        private DMSBaseListLoginControl _loginControl;

        protected BaseListDMSEditorProviderItem(IQueryManager queryManager, TProviderItem providerItem)
            : base(queryManager, providerItem)
        {
        }

        protected abstract DMSBaseListLoginControl GetLoginControl(IQueryManager queryManager, DMSProfileSettings settings);

        protected override DMSLoginControl OnGetGeneralLoginControl(DMSProfileSettings settings)
        {
            // Ein Steuerelement je Profil: dasselbe Profil behält seine Anmeldung
            if (_loginControl != null && !_loginControl.IsDisposed && _loginControl.Settings.ID == settings.ID)
                return _loginControl;

            _loginControl = GetLoginControl(QueryManager, settings);
            _loginControl.Settings = settings;
            return _loginControl;
        }
    }
}
