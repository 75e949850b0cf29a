using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IxtaVik;
using System.Diagnostics;
using System.ServiceModel;
using System.Drawing;

namespace PelvaTor
{
    [TzCustomConfigClassAttribute("Name")]
    public class TzDWIntegrationManager : TzDWIntegrationManagerBase
    {
        private List<TzDWControlsItem> controls = new List<TzDWControlsItem>();
        private ContainerControl parent;
        private PictureBox pb_DocuWare;
        private ToolTip toolTip;
        private bool isConfiguring = false;
        
        public bool isLicensed = false;

        public TzDWIntegrationManager() { }

        public TzDWIntegrationManager(string strValue)
        {
            Load(strValue);
        }

        public TzDWIntegrationManager(ContainerControl parent)
        {
            // die Mandanteneigenschaften (015 TzFormClientDetail) halten die Einstellungen eines anderen Mandanten selbst
            owner = parent as IDWIntegrationManager;
            Init(parent);
        }

        // Besitzer der Einstellungen (Mandanteneigenschaften); null: die Konfiguration des gewählten Mandanten
        private readonly IDWIntegrationManager owner;

        /// <summary>Die Felder der Rechnungsmaske, deren Wert in DocuWare gesucht werden kann (Auswahl der Einstellungen).</summary>
        public IEnumerable<TzDWControl> Items
        {
            get { return Enum.GetValues(typeof(TzDWControl)).Cast<TzDWControl>().Distinct(); }
        }

        /// <summary>
        /// Verbindet die Anbindung mit der Maske parent: das DocuWare-Symbol (öffnet den Beleg in DocuWare) steht neben
        /// dem Feld, dessen Wert gesucht wird; die Felder meldet die Maske mit SetControl. Eine vorher verbundene Maske
        /// wird gelöst.
        /// </summary>
        public void Init(ContainerControl parent)
        {
            if (this.parent != null)
                Done(true);

            this.parent = parent;
            toolTip = new ToolTip();
            pb_DocuWare = new PictureBox();
            pb_DocuWare.Visible = false;
            pb_DocuWare.Image =  Properties.Resources.DocuWare.ToBitmap();
            pb_DocuWare.BackgroundImageLayout = ImageLayout.Center;
            pb_DocuWare.Size = new Size(16, 16);
            pb_DocuWare.Click += new EventHandler(pb_DocuWare_Click);
            pb_DocuWare.MouseEnter += new EventHandler(pb_DocuWare_MouseEnter);
            pb_DocuWare.MouseLeave += new EventHandler(pb_DocuWare_MouseLeave);
            this.parent.Controls.Add(pb_DocuWare);
        }

        /// <summary>
        /// Meldet das Textfeld textControl der Maske als Feld field (Rechnungsnummer, freie Nummer, Strichcode): ist es
        /// das Suchfeld der Einstellungen, steht das DocuWare-Symbol daneben und sein Wert wird gesucht.
        /// </summary>
        public void SetControl(TzDWControl field, TextBox textControl)
        {
            controls.RemoveAll(item => item.textControl == textControl);
            textControl.TextChanged -= new EventHandler(textControl_TextChanged);
            textControl.TextChanged += new EventHandler(textControl_TextChanged);
            this.controls.Add(new TzDWControlsItem(field, textControl));
            Processing();
        }

        /// <summary>
        /// Löst die Anbindung von der Maske (beim Schliessen der Maske): die Felder werden nicht mehr beobachtet, das
        /// Symbol verschwindet aus der Maske; disposing: Symbol und Hinweis werden freigegeben.
        /// </summary>
        public void Done(bool disposing)
        {
            foreach (TzDWControlsItem item in controls)
                item.textControl.TextChanged -= new EventHandler(textControl_TextChanged);
            controls.Clear();

            if (pb_DocuWare != null)
            {
                // das Suchfeld bekommt die Breite zurück, die das Symbol belegt hat
                TextBox tbSerchField = pb_DocuWare.Tag as TextBox;
                if (tbSerchField != null)
                    tbSerchField.Width += 18;
                pb_DocuWare.Tag = null;
                if (parent != null)
                    parent.Controls.Remove(pb_DocuWare);
                pb_DocuWare.Click -= new EventHandler(pb_DocuWare_Click);
                pb_DocuWare.MouseEnter -= new EventHandler(pb_DocuWare_MouseEnter);
                pb_DocuWare.MouseLeave -= new EventHandler(pb_DocuWare_MouseLeave);
                if (disposing)
                {
                    pb_DocuWare.Dispose();
                    toolTip.Dispose();
                }
                pb_DocuWare = null;
                toolTip = null;
            }
            parent = null;
        }

        /// <summary>
        /// Liest die DocuWare-Einstellungen aus der Konfiguration des gewählten Mandanten (mit Besitzer: aus dessen
        /// Einstellungen); ohne gespeicherte Einstellungen die Vorgaben.
        /// </summary>
        public void LoadSettings()
        {
            TzClientConfig config = TzClient.ClientConfig;
            string settings = owner != null ? owner.Settings : config == null ? null : config.docuwareSettings;
            if (string.IsNullOrEmpty(settings))
                Reset();
            else
                Load(settings);
        }

        /// <summary>
        /// Schreibt die DocuWare-Einstellungen in die Konfiguration des gewählten Mandanten (mit Besitzer: in dessen
        /// Einstellungen); der Client speichert
        /// sie mit der Mandantenkonfiguration auf dem Server.
        /// </summary>
        public void SaveSettings()
        {
            TzClientConfig config = TzClient.ClientConfig;
            if (owner != null)
                owner.Settings = Save();
            else if (config != null)
                config.docuwareSettings = Save();
        }

        public List<TzDWControlsItem> Controls
        {
            get { return this.controls; }
        }

        public void AddItem(TextBox textControl, Label labelControl)
        {
            textControl.TextChanged += new EventHandler(textControl_TextChanged);
            this.controls.Add(new TzDWControlsItem(textControl, labelControl));
        }

        public DialogResult ShowSettings()
        {
            string valueBck = Save();
            
            using (TzDWIntegratorForm form = new TzDWIntegratorForm(this))
            {
                isConfiguring = true;
                try
                {
                    DialogResult dres = form.ShowDialog(parent);
                    if (dres == DialogResult.OK)
                    {
                        Processing();
                    }
                    else
                    {
                        Load(valueBck);
                    }
                    return dres;
                }
                finally
                {
                    isConfiguring = false;
                }
            }
        }

        void textControl_TextChanged(object sender, EventArgs e)
        {
            Processing();
        }

        void pb_DocuWare_Click(object sender, EventArgs e)
        {
            Run();
        }

        void pb_DocuWare_MouseLeave(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this.pb_DocuWare, "");
        }

        void pb_DocuWare_MouseEnter(object sender, EventArgs e)
        {
            toolTip.SetToolTip(this.pb_DocuWare, TzLocalization.CreateText(299809, "Click icon to open file from DocuWare"));
        }

        public override void Processing()
        {
            if (this.parent == null || isLicensed == false) return;

            TextBox tbSerchField = null;
            TextBox tbSerchFieldBck = (TextBox)this.pb_DocuWare.Tag;
            string _searchFieldValue = string.Empty;
            if (IsIntegrated)
            {
                foreach (TzDWControlsItem item in controls)
                {
                    if (item.Field.HasValue ? item.Field.Value == InvoiceControl : InvoiceControl.ToString() == item.Name)
                    {
                        tbSerchField = item.textControl;
                        _searchFieldValue = item.Value;
                        break;
                    }
                }
            }

            pb_DocuWare.Tag = tbSerchField;

            if (tbSerchFieldBck != null && tbSerchFieldBck != tbSerchField) tbSerchFieldBck.Width += 18;
            if (tbSerchField == null)
            {
                pb_DocuWare.Visible = false;
            }
            else
            {
                if (tbSerchFieldBck != tbSerchField) tbSerchField.Width -= 18;
                
                this.pb_DocuWare.Location = new Point(tbSerchField.Right + 1, tbSerchField.Top + 2);
                this.pb_DocuWare.BringToFront();
                this.pb_DocuWare.Visible = true;
            }
        }

        public string Run()
        {
            if (this.parent == null) return null;

            if (!isConfiguring)
            {
                TextBox tbSerchField = (TextBox)this.pb_DocuWare.Tag;
                SearchFieldValue = tbSerchField == null ? "" : tbSerchField.Text;
            }

            if (IsValid == false)
            {
                if (isConfiguring == false)
                {
                    if (ShowSettings() != DialogResult.OK) return string.Empty;
                }

                if (IsValid == false)
                {
                    MessageBox.Show(this.parent, TzLocalization.CreateText(299807, "DocuWare parameters is not valid"), TzLocalization.CreateText(299808, "DocuWare"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return string.Empty;
                }
            }

            string url = Generate();
            Process.Start(url);
            
            return url;
        }
    }

    public class TzDWControlsItem
    {
        public readonly TextBox textControl;
        public readonly Label labelControl;
        /// <summary>Das Feld, als das die Maske das Textfeld gemeldet hat (SetControl); null: über den Namen des Textfelds.</summary>
        public readonly TzDWControl? Field;

        public string Name
        {
            get { return textControl.Name; }
        }
        public string Text
        {
            get
            {
                if (labelControl == null && Field.HasValue)
                    return TzLocalization.GetEnumText(Field.Value, false).Replace("&", "");
                return labelControl.Text.Replace("&", "");
            }
        }
        public string Value
        {
            get { return textControl.Text.Trim(); }
        }
        public TzDWControlsItem(TextBox textControl, Label labelControl)
        {
            this.textControl = textControl;
            this.labelControl = labelControl;
        }
        public TzDWControlsItem(TzDWControl field, TextBox textControl)
        {
            this.Field = field;
            this.textControl = textControl;
        }
        public override string ToString()
        {
            return Text;
        }
    }

}
