/*
 * A tool-strip combo box lists Client objects built from an assigned list; each Client's space
 * field records how far its text falls short of the longest text plus one. Selection changes are
 * passed to the base only when the list is closed and the event locker is free, and the last real
 * index is remembered. When typed text matches no item, ProcessText falls back to that index. Tab,
 * Return and leaving the control resolve the typed text, and Up/Down in the open list move the
 * text with wraparound. A helper also creates image lists with 32-bit color depth.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace TelbeNix
{
    public class TzClientToolStripComboBox : PelriDor.TzToolStripComboBox
    {
        /// <summary>
        /// Holds the Client objects built from the assigned list; Items holds the same objects in
        /// the order ProcessClients leaves them.
        /// </summary>
        protected List<DradaVel.Client> _clients = new List<DradaVel.Client>();
        /// <summary>
        /// Last non-negative SelectedIndex seen; -1 before any selection and after Clients is
        /// reassigned.
        /// </summary>
        protected int lastIndex = -1;
        /// <summary>
        /// Index last passed to the base event; OnLeave compares it with lastIndex to catch
        /// suppressed changes.
        /// </summary>
        protected int baseSelectedIndex = -1;

        protected IxtaVik.TzEventLocker _eventLocker = new IxtaVik.TzEventLocker(true);
        public TzClientToolStripComboBox()
        {
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.MaxDropDownItems = 50;
            this.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.AutoCompleteSource = AutoCompleteSource.ListItems;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<DradaVel.Client> Clients
        {
            get { return _clients; }
            set
            {
                // Reassigning resets the items, auto-complete entries and both indexes; a null
                // list leaves the box empty.
                _clients.Clear();
                this.AutoCompleteCustomSource.Clear();
                this.Items.Clear();
                lastIndex = -1;
                baseSelectedIndex = -1;
                if (value == null)
                    return;
                foreach (DradaVel.Client client in value)
                    _clients.Add(new DradaVel.Client(client));
                // calc client max length
                int length1 = 0;
                foreach (DradaVel.Client client in _clients)
                {
                    string s1 = client.ToString();
                    // Example: text lengths 5, 8, 6 give length1 = 6, then 9, and stay 9, so the
                    // space values become 4, 1 and 3.
                    if (s1.Length > length1)
                        length1 = s1.Length + 1;
                }
                // create new client list
                List<DradaVel.Client> clients = new List<DradaVel.Client>(_clients);
                // process client list
                this.ProcessClients(clients);
                // calc client spacing and add clients
                foreach (DradaVel.Client client in clients)
                {
                    string s1 = client.ToString();
                    client.space = length1 - s1.Length;
                    this.Items.Add(client);
                    this.AutoCompleteCustomSource.Add(client.Name);
                }
                this.ResizeCombobox();
            }
        }
        /// <summary>
        /// OnSelectedIndexChanged
        /// </summary>
        /// <param name="e">event argument</param>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (_eventLocker.Locked)
                return;
            bool call = true;
            // When the index drops to -1 after a real selection, for example while text is being
            // typed, the event is swallowed.
            if (this.SelectedIndex != -1)
                lastIndex = this.SelectedIndex;
            else
            {
                if (this.lastIndex != -1)
                    call = false;
            }
            // Also held back while the list is open, so browsing does not report each item;
            // OnLeave reports the final choice later.
            if (call && !this.DroppedDown)
            {
                this.baseSelectedIndex = this.SelectedIndex;
                base.OnSelectedIndexChanged(e);
            }
        }
        /// <summary>
        /// OnKeyDown
        /// </summary>
        /// <param name="e">KeyEventArgs</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Any key that reaches here closes the open list after the base has processed it.
            if (this.DroppedDown)
                this.DroppedDown = false;
        }

        /// <summary>
        /// OnDropDown
        /// </summary>
        /// <param name="e">event argument</param>
        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            // Selecting the text on opening lets typing replace it.
            this.SelectAll();
        }

        /// <summary>
        /// ProcessCmdKey
        /// </summary>
        /// <param name="m">message</param>
        /// <param name="keyData">key data</param>
        /// <returns>true if the key was processed</returns>
        protected override bool ProcessCmdKey(ref Message m, Keys keyData)
        {
            bool selectAll = false;
            try
            {
                switch (keyData)
                {
                    case Keys.Prior:
                    case Keys.Up:
                        // Only acts on an open list with at least two items. Example: with 4 items
                        // and SelectedIndex -1 or 0, Up wraps to index 3.
                        if (this.DroppedDown && this.Items.Count > 1)
                        {
                            int index = this.SelectedIndex - 1;
                            if (index < 0)
                                index = this.Items.Count - 1;
                            this.Text = this.Items[index].ToString();
                            this.SelectAll();
                            return true;
                        }
                        break;
                    case Keys.Next:
                    case Keys.Down:
                        if (this.DroppedDown && this.Items.Count > 1)
                        {
                            // Example: with 4 items, Down from 3 wraps to 0, and from -1 it goes
                            // to 0.
                            int index = this.SelectedIndex + 1;
                            if (index == this.Items.Count)
                                index = 0;
                            this.Text = this.Items[index].ToString();
                            this.SelectAll();
                            return true;
                        }
                        break;
                    case Keys.Tab:
                    case Keys.Return:
                        // The finally block selects the text again if the box still has focus.
                        selectAll = true;
                        if (this.DroppedDown)
                            this.DroppedDown = false;
                        bool suppressKeyPress = false;
                        // When nothing is selected, the typed text is resolved and the key is
                        // consumed; otherwise it goes on to the base.
                        if (this.SelectedIndex == -1)
                        {
                            suppressKeyPress = true;
                            ProcessText();
                        }
                        if (suppressKeyPress)
                            return true;
                        break;
                }
                return base.ProcessCmdKey(ref m, keyData);
            }
            finally
            {
                if (this.Focused && selectAll)
                    this.SelectAll();
            }
        }
        /// <summary>
        /// OnLeave
        /// </summary>
        /// <param name="e">event argument</param>
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Typed text is resolved first, then any change held back while the list was open is
            // reported, because lastIndex differs from baseSelectedIndex.
            if (this.SelectedIndex == -1)
                ProcessText();
            if (this.lastIndex != baseSelectedIndex)
                OnSelectedIndexChanged(EventArgs.Empty);
        }

        /// <summary>
        /// ProcessClients
        /// </summary>
        /// <param name="clients">clients</param>
        protected virtual void ProcessClients(List<DradaVel.Client> clients)
        {
        }

        /// <summary>
        /// Compares the whole item text with ordinal, case-insensitive matching and selects the
        /// first match. Without a match, or when the text is empty, it restores lastIndex if that
        /// is still a valid index, otherwise clears the text, and returns false.
        /// </summary>
        private bool ProcessText()
        {
            string text = this.ComboBox.Text;
            if (!String.IsNullOrEmpty(text))
            {
                foreach (object item in this.Items)
                {
                    if (StringComparer.OrdinalIgnoreCase.Compare(item.ToString(), text) == 0)
                    {
                        this.SelectedItem = item;
                        return true;
                    }
                }
            }
            if ((lastIndex >= 0) && (lastIndex < this.Items.Count))
                this.SelectedIndex = lastIndex;
            else
                Text = string.Empty;
            return false;
        }
    }

    /// <summary>
    /// ImageListExtentions
    /// </summary>
    public static class ImageListExtentions
    {
        /// <summary>
        /// Create an ImageList
        /// </summary>
        /// <returns>ImageList</returns>
        public static ImageList Create()
        {
            // Depth32Bit is set on the new list before any images are added.
            return new ImageList() { ColorDepth = ColorDepth.Depth32Bit };
        }
    }
}
