/*
 * Runs the localization mode of the client: three navigation buttons, each holding one pane, a
 * toolbar with a language combo box, and a File menu. InitMode builds all of this and fills the
 * combo from a server query. It then subscribes to the manager's language save and delete events
 * so the list reloads. DoneMode undoes those steps. Picking a language in the combo switches the
 * localization form's language, except while GetLanguages is refilling the list under the lock.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using IxtaVik;
using PelriDor;
using PelvaTor;

namespace MivaVan.Action
{
    public class MainAction : UI
    {

        private TzToolStrip toolbar;

        private PelriDor.TzToolStripLabel tlb_language;
        private PelriDor.TzToolStripComboBox tcb_Languages;

        #region Buttons & Panes

        UINavigationBarButton btn_Languages;
        UINavigationBarButton btn_Strings;
        UINavigationBarButton btn_Localization;

        UIPaneItem item_Languages;
        UIPaneItem item_Strings;
        UIPaneItem item_Localization;

        #endregion

        public override void InitMode()
        {
            base.InitMode();
            BeginUpdate();

            #region Create Panes

            // Each pane receives this mode as its owner and is placed as the only item under its
            // button.
            item_Languages = new MivaVan.Action.Language.NavPane(this);
            item_Languages.Text = "Languages";
            btn_Languages = new UINavigationBarButton("Languages");
            btn_Languages.Items.Add(item_Languages);
            Buttons.Add(btn_Languages);

            item_Strings = new MivaVan.Action.Strings.NavPane(this);
            item_Strings.Text = "Strings";
            btn_Strings = new UINavigationBarButton("Strings");
            btn_Strings.Items.Add(item_Strings);
            Buttons.Add(btn_Strings);

            item_Localization = new MivaVan.Action.Localization.NavPane(this);
            item_Localization.Text = "Localization";
            btn_Localization = new UINavigationBarButton("Localization");
            btn_Localization.Items.Add(item_Localization);
            Buttons.Add(btn_Localization);

            #endregion

            EndUpdate();

            #region Toolbar

            toolbar = new TzToolStrip();
            toolbar.Text = "Global Settings";
            toolbar.TextID = 300;
            toolbar.Name = "MainToolBar";
            toolbar.Location = new System.Drawing.Point(0, 30);

            tlb_language = new PelriDor.TzToolStripLabel("Language");
            tlb_language.Width = 80;
            tlb_language.AutoSize = true;
            tcb_Languages = new PelriDor.TzToolStripComboBox();
            tcb_Languages.ComboBox.Width = 120;
            // The handler is attached before GetLanguages first fills the combo, so that fill
            // relies on lockCombo to avoid firing a language change.
            tcb_Languages.SelectedIndexChanged += new EventHandler(tcb_Languages_SelectedIndexChanged);

            toolbar.Items.Add(tlb_language);
            toolbar.Items.Add(tcb_Languages);
            

            AddBar(toolbar);

            #endregion

            // MENU
            MenuStrip.Items.Add("File");

            GetLanguages();
            // These subscriptions must be removed in DoneMode; the removal there works with fresh
            // delegates because delegates compare equal by target and method.
            PelvaTor.TzClient.Manager.OnSaveLocalizationLanguage += new IxtaVik.DataSetEventHandler(Manager_OnSaveLocalizationLanguage);
            PelvaTor.TzClient.Manager.OnDeleteLocalizationLanguage += new IxtaVik.DataSetEventHandler(Manager_OnDeleteLocalizationLanguage);
        }

        /// <summary>
        /// Unsubscribes first so a save or delete event cannot reload the combo while the UI is
        /// being torn down.
        /// </summary>
        public override void DoneMode()
        {
            PelvaTor.TzClient.Manager.OnSaveLocalizationLanguage -= new IxtaVik.DataSetEventHandler(Manager_OnSaveLocalizationLanguage);
            PelvaTor.TzClient.Manager.OnDeleteLocalizationLanguage -= new IxtaVik.DataSetEventHandler(Manager_OnDeleteLocalizationLanguage);

            Buttons.Clear();
            MenuStrip.Items.Clear();

            RemoveBar(toolbar);

            if (btn_Languages != null) { btn_Languages.Dispose(); btn_Languages = null; }
            if (btn_Strings != null) { btn_Strings.Dispose(); btn_Strings = null; }
            if (btn_Localization != null) { btn_Localization.Dispose(); btn_Localization = null; }

            if (item_Languages != null) { item_Languages.Dispose(); item_Languages = null; }
            if (item_Strings != null) { item_Strings.Dispose(); item_Strings = null; }
            if (item_Localization != null) { item_Localization.Dispose(); item_Localization = null; }

            base.DoneMode();
        }

        public void GetLanguages()
        {
            // The query is processed and its reply returned directly. On any error result the
            // combo keeps its previous contents; both queries are disposed either way.
            TzQuery query = new TzQuery(this, TzCommand.GetLocLanguages);
            TzQuery replyQuery = TzClient.Manager.ProcessQuery(query);
            if (replyQuery.Result == TzCommandError.ERROR_NONE)
            {
                TzDataTable table = new TzDataTable(TzTable.Localization_Language, replyQuery.DS);
                // Locking stops the Clear and the SelectedIndex assignments below from reaching
                // ChangeLanguage.
                lockCombo.Lock();
                tcb_Languages.Items.Clear();
                foreach (IxtaVik.TzDataRow row in table.Rows)
                {
                    // The combo shows each row through this callback, which returns the trimmed
                    // description.
                    row.ToStringMethod = LanguageToString;
                    int index = tcb_Languages.Items.Add(row);
                    // Preselects the row whose language ID matches the current language; if
                    // several rows match, the last one stays selected.
                    if (row[TzLocLanguageFilter.LANGUAGEID].IntValue == TzLocalization.CurrentLanguage.languageID)
                    {
                        tcb_Languages.SelectedIndex = index;
                    }
                }

                // Falls back to the first entry when the current language is not listed; with an
                // empty table nothing is selected.
                if (tcb_Languages.SelectedItem == null && tcb_Languages.Items.Count > 0)
                {
                    tcb_Languages.SelectedIndex = 0;
                }
                lockCombo.Unlock();
            }

            query.Dispose();
            replyQuery.Dispose();
        }

        string LanguageToString(IxtaVik.TzDataRow row)
        {
            return row[TzLocLanguageFilter.DESCRIPTION].StringTrimValue;
        }

        /// <summary>
        /// Shared by GetLanguages, which locks it around refills, and the selection handler, which
        /// ignores changes while it is locked.
        /// </summary>
        TzEventLocker lockCombo = new TzEventLocker(true);

        private void tcb_Languages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lockCombo.Locked)
            {
                return;
            }

            if (tcb_Languages.SelectedItem != null)
            {
                IxtaVik.TzDataRow row = (IxtaVik.TzDataRow)tcb_Languages.SelectedItem;
                // Only a user selection gets here; the row's primary key value is passed on as the
                // language to switch to.
                TzClient.Instance.FormLocalization.ChangeLanguage(row.PKey.IntValue);
            }
        }

        /// <summary>
        /// The passed DataSet is ignored; the whole list is queried again, so the selection follows
        /// the current language.
        /// </summary>
        void Manager_OnSaveLocalizationLanguage(System.Data.DataSet ds)
        {
            GetLanguages();
        }

        void Manager_OnDeleteLocalizationLanguage(System.Data.DataSet ds)
        {
            GetLanguages();
        }
    }
}
