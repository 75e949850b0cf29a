/*
 * Provides a button-edit control for picking COA elements. InitControl adds three searchable
 * columns (text, code, name) and sets the button and caption. The two paging methods move the
 * selection one entry back or forward through Items by way of the shared SelectItemAt helper.
 */
using System.Windows.Forms;

namespace PelvaTor
{
    public class TzTreeItemButtonEdit : PelriDor.TzButtonEdit
    {
        public TzTreeItemButtonEdit()
        {
            
        }

        #region InitControl

        protected override void InitControl()
        {
            base.InitControl();

            PelriDor.TzColumn ctcText = new PelriDor.TzColumn("text", "Text");
            ctcText.Width = 160;
            base.Columns.Add(ctcText, -1);
            base.AddSearchColumn(ctcText);

            PelriDor.TzColumn ctcCode = new PelriDor.TzColumn("code", "Code");
            ctcCode.Width = 60;
            base.Columns.Add(ctcCode, -1);
            base.AddSearchColumn(ctcCode);

            PelriDor.TzColumn ctcName = new PelriDor.TzColumn("name", "Name");
            ctcName.Width = 100;
            base.Columns.Add(ctcName, -1);
            base.AddSearchColumn(ctcName);

            base.AutoComplete = true;
            base.DefaultColumnIndex = 0;
            base.ButtonText = "...";
            base.ButtonWidth = 24;
            base.ButtonWidthPercent = 5;
            base.FixedButton = false;
            base.Caption = "COA Elements";
            base.EditStyle = PelriDor.TzButtonEditStyle.Default;
            base.EditText = "";
        }

        #endregion //---------------( InitControl)

        #region Blättern

        /// <summary>Wählt den vorigen Eintrag der Liste (Alt+Bild auf im Editor des Kontenplan-Elements).</summary>
        public void SelectPrevItem()
        {
            SelectItemAt(-1);
        }

        /// <summary>Wählt den nächsten Eintrag der Liste (Alt+Bild ab im Editor des Kontenplan-Elements).</summary>
        public void SelectNextItem()
        {
            SelectItemAt(1);
        }

        /// <summary>
        /// Finds the index of SelectedItem by a linear scan, adds step, and selects the item at the
        /// result only if it lies within the list.
        /// </summary>
        private void SelectItemAt(int step)
        {
            if (base.Items.Count == 0)
                return;
            // If nothing matches, this start value selects the first item going forward (-1+1=0)
            // or the last going back (Count-1).
            int index = step > 0 ? -1 : base.Items.Count;
            // When an item occurs twice, the last match wins.
            for (int i = 0; i < base.Items.Count; i++)
                if (base.Items[i] == base.SelectedItem)
                    index = i;
            index += step;
            // Targets outside the list are ignored, so with 3 items and index 2 selected, stepping
            // forward gives 3 and nothing changes, without wrapping.
            if (index >= 0 && index < base.Items.Count)
                base.SelectedItem = base.Items[index];
        }

        #endregion

    }
}
