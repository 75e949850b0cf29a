/*
 * Lets the user build a text of bracketed placeholders and see what the supplied
 * TzDateStringJokerManager turns it into. The constructor stores the manager before filling the
 * grid, because InitJokersGrid calls manager.GetString for every preview cell. The grid lists each
 * placeholder with a localized description and its current expansion. Double-clicking a row
 * inserts that placeholder at the caret of the auto text box. The TextChanged handler recomputes
 * the preview box from the trimmed text, and AutoText hands that same trimmed text back to the
 * caller.
 */
namespace PelvaTor
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using PelriDor;
    using IxtaVik;

    public partial class TzFormAutomaticTextsJoker : TzForm
    {
        /// <summary>
        /// Used both for the one-time grid previews and for every live preview, so a null manager
        /// fails as soon as InitJokersGrid runs.
        /// </summary>
        private TzDateStringJokerManager manager;

        /// <summary>
        /// The getter trims surrounding whitespace but the setter stores the value as given, so
        /// text set as "  [d] " reads back as "[d]".
        /// </summary>
        public string AutoText
        {
            get { return tb_AutoText.Text.Trim(); }
            set { tb_AutoText.Text = value; }
        }

        public TzFormAutomaticTextsJoker(TzDateStringJokerManager manager)
        {
            // Must be assigned before InitJokersGrid below, which expands every listed joker
            // through this manager.
            this.manager = manager;

            this.InitializeComponent();

            // The column keys "joker", "description" and "preview" are the names the row indexers
            // in InitJokersGrid and the double-click handler look up, so renaming one here means
            // renaming it there too.
            TzColumn c;

            c = new TzColumn("joker", "Joker");
            c.Width = 90;
            c.CaptionID = 118912;
            grid_Jokers.Columns.Add(c, -1);

            c = new TzColumn("description", "Description");
            c.Width = 200;
            c.CaptionID = 118913;
            grid_Jokers.Columns.Add(c, -1);

            c = new TzColumn("preview", "Preview");
            c.Width = 70;
            c.CaptionID = 118914;
            grid_Jokers.Columns.Add(c, -1);

            InitJokersGrid();
        }

        private void InitJokersGrid()
        {
            // Brackets all fourteen row additions below, and the closing EndUpdate pairs with this
            // call.
            grid_Jokers.BeginUpdate();

            string joker;
            string description;
            TzRow crow;

            // Each block follows the same pattern. The joker is shown verbatim, and its
            // description comes from TzLocalization.CreateText with an English fallback. Its
            // preview is manager.GetString of that joker alone, computed once when the form is
            // built and not refreshed afterwards.
            joker = "[d]";
            description = TzLocalization.CreateText(118915, "Current day");
            crow = grid_Jokers.NewRow();
            crow["joker"].Value = joker;
            crow["description"].Value = description;
            crow["preview"].Value = manager.GetString(joker);
            grid_Jokers.Rows.Add(crow);

            joker = "[-d]";
            description = TzLocalization.CreateText(118916, "First day of month");
            crow = grid_Jokers.NewRow();
            crow["joker"].Value = joker;
            crow["description"].Value = description;
            crow["preview"].Value = manager.GetString(joker);
            grid_Jokers.Rows.Add(crow);

            joker = "[+d]";
            description = TzLocalization.CreateText(118917, "Last day of month");
            crow = grid_Jokers.NewRow();
            crow["joker"].Value = joker;
            crow["description"].Value = description;
            crow["preview"].Value = manager.GetString(joker);
            grid_Jokers.Rows.Add(crow);

            joker = "[m]";
            description = TzLocalization.CreateText(118918, "Current month number");
            crow = grid_Jokers.NewRow();
            crow["joker"].Value = joker;
            crow["description"].Value = description;
            crow["preview"].Value = manager.GetString(joker);
            grid_Jokers.Rows.Add(crow);

            joker = "[mm]";
            description = TzLocalization.CreateText(118919, "Current month short name");
            crow = grid_Jokers.NewRow();
            crow["joker"].Value = joker;
            crow["description"].Value = description;
            crow["preview"].Value = manager.GetString(joker);
            grid_Jokers.Rows.Add(crow);

            joker = "[mmm]";
            description = TzLocalization.CreateText(118920, "Current month full name");
            crow = grid_Jokers.NewRow();
            crow["joker"].Value = joker;
            crow["description"].Value = description;
            crow["preview"].Value = manager.GetString(joker);
            grid_Jokers.Rows.Add(crow);

            // A single bracket can hold several space-separated tokens, and the whole bracket is
            // passed to the manager at once, so the preview is one combined expansion.
            joker = "[+d mm-1 yyyy]";
            description = TzLocalization.CreateText(118921, "Last day of previous month");
            crow = grid_Jokers.NewRow();
            crow["joker"].Value = joker;
            crow["description"].Value = description;
            crow["preview"].Value = manager.GetString(joker);
            grid_Jokers.Rows.Add(crow);

            joker = "[yyyy]";
            description = TzLocalization.CreateText(118922, "Current year");
            crow = grid_Jokers.NewRow();
            crow["joker"].Value = joker;
            crow["description"].Value = description;
            crow["preview"].Value = manager.GetString(joker);
            grid_Jokers.Rows.Add(crow);

            joker = "[<d <mm <yyyy]";
            description = TzLocalization.CreateText(118923, "Fiscal year begin date");
            crow = grid_Jokers.NewRow();
            crow["joker"].Value = joker;
            crow["description"].Value = description;
            crow["preview"].Value = manager.GetString(joker);
            grid_Jokers.Rows.Add(crow);

            joker = "[>d >mm >yyyy]";
            description = TzLocalization.CreateText(118924, "Fiscal year end date");
            crow = grid_Jokers.NewRow();
            crow["joker"].Value = joker;
            crow["description"].Value = description;
            crow["preview"].Value = manager.GetString(joker);
            grid_Jokers.Rows.Add(crow);

            joker = "[q]";
            description = TzLocalization.CreateText(118925, "Quarter since fiscal year begin date");
            crow = grid_Jokers.NewRow();
            crow["joker"].Value = joker;
            crow["description"].Value = description;
            crow["preview"].Value = manager.GetString(joker);
            grid_Jokers.Rows.Add(crow);

            joker = "[w]";
            description = TzLocalization.CreateText(118926, "Week since fiscal year begin date");
            crow = grid_Jokers.NewRow();
            crow["joker"].Value = joker;
            crow["description"].Value = description;
            crow["preview"].Value = manager.GetString(joker);
            grid_Jokers.Rows.Add(crow);

            joker = "[d mm yyyy]";
            description = TzLocalization.CreateText(118932, "Today date");
            crow = grid_Jokers.NewRow();
            crow["joker"].Value = joker;
            crow["description"].Value = description;
            crow["preview"].Value = manager.GetString(joker);
            grid_Jokers.Rows.Add(crow);

            joker = "[mm yyyy]";
            description = TzLocalization.CreateText(118933, "Current month and year");
            crow = grid_Jokers.NewRow();
            crow["joker"].Value = joker;
            crow["description"].Value = description;
            crow["preview"].Value = manager.GetString(joker);
            grid_Jokers.Rows.Add(crow);

            grid_Jokers.EndUpdate();
        }

        /// <summary>
        /// base.Localization() runs first. The form title, both labels and both buttons then get
        /// text IDs rather than literal captions.
        /// </summary>
        protected override void Localization()
        {
            base.Localization();

            this.TextID = 118909;

            lbl_AutoText.TextID = 118910;
            lbl_Preview.TextID = 118911;
            btn_OK.TextID = 520000;
            btn_Cancel.TextID = 520001;
        }

        private void grid_Jokers_MouseDoubleClicked(object sender, EventArgs e)
        {
            // A double-click with no selected row leaves the text untouched.
            if (grid_Jokers.SelectedRow == null) return;

            string joker = grid_Jokers.SelectedRow["joker"].StringTrimValue;
            // Inserts at SelectionStart without replacing any selected text. For example, with
            // "Report " and the caret at 7, the row [yyyy] gives "Report [yyyy]".
            tb_AutoText.Text = tb_AutoText.Text.Insert(tb_AutoText.SelectionStart, joker);
        }

        private void tb_AutoText_TextChanged(object sender, EventArgs e)
        {
            // Trims before expanding, so the preview is computed from the same text that AutoText
            // returns.
            tb_Preview.Text = manager.GetString(tb_AutoText.Text.Trim());
        }
    }
}
