using System;
using System.IO;
using System.Windows.Forms;
using PelriDor;
using ObbenixLocalisation;

namespace PelvaTor
{
    public class PDFViewer : UserControl
    {
        # region Constructor
        public PDFViewer()
        {
            InitializeComponent();
            lbl_ReaderMessage.TextID = 306087; //D An Acrobat Reader or compatibel PDF Reader is recommended
        }

        # endregion Constructor

        # region Properties

        private System.ComponentModel.IContainer components;
        private WebBrowser webBrowser = new WebBrowser();
        private TzLabel lbl_ReaderMessage = new TzLabel();
        DocumentOpener opener = new DocumentOpener();


        private string _documentPath;
        public string DocumentPath
        {
            get
            {
                return _documentPath;
            }
            set
            {
                SetDocumentPath(value); // and show also in viewer
            }
        }

        private void SetDocumentPath(string path)
        {
            _documentPath = path;
            Controls.Clear();

            if (this.IsAcrobatREaderInstalled())
            {
                if (path == null)
                { // remove reference to document: else DLLs remain locked
                    webBrowser.Navigate("about:blank");
                    return;
                }

                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    { // a URI is recommended as parameter of Navigate method
                    webBrowser.Url = new Uri(path);
                }
                else webBrowser.Navigate("about:blank"); // empty viewer
                this.Controls.Add(webBrowser);
                webBrowser.Dock = DockStyle.Fill;
            }
            else
            {
                this.Controls.Add(lbl_ReaderMessage);
                lbl_ReaderMessage.Dock = DockStyle.Top;
                
                opener.DocumentPath = path;                
                this.Controls.Add(opener);
                opener.Dock=DockStyle.Fill; 
            }
        }

        #endregion Properties

        # region Methods
        /// <summary>
        /// Checks if Acrobat Reader is installed
        /// </summary>
        /// <returns>true if Acrobat Reader is installed, false otherwise</returns>
        private bool IsAcrobatREaderInstalled()
        {
            Microsoft.Win32.RegistryKey adobe;

            //get the reader key
            adobe = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("Adobe");
            if (adobe == null)
            {
                //the reader key wasnt found try under policies
                adobe = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software").OpenSubKey("Policies");
                //if the key is null then acorbat reader isnt installed
                if (adobe == null)
                {
                    return false;
                }
                adobe = adobe.OpenSubKey("Adobe");
            }

            if (adobe != null)
            {
                //get a list of installed programs
                Microsoft.Win32.RegistryKey key = adobe.OpenSubKey("Acrobat Reader");
                if (key != null)
                {
                    string[] programs = key.GetSubKeyNames();

                    //loop through all names in the subkey
                    foreach (String temp in programs)
                    {
                        // if key found
                        return true;
                    }
                }
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (this.webBrowser != null)
            {
                this.webBrowser.Stop(); // may be waiting for doc to load

                Controls.Remove(this.webBrowser);
                this.webBrowser.Dispose();
                this.webBrowser = null;
            }

            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PDFViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.lbl_ReaderMessage);
            this.Name = "PDFViewer";
            this.Size = new System.Drawing.Size(357, 457);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Methods
    }
}
