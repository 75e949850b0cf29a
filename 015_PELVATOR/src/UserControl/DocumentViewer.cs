/*
 * Shows one document inside this control by choosing a viewer from the file's extension: image
 * files go to an image viewer, PDF files to a PDF viewer, and every other extension to a document
 * opener. Setting DocumentPath empties the control and then docks the chosen viewer to fill it.
 * The three viewers are created once with the control and reused for every later path, so at most
 * one of them is hosted at a time.
 */
using System;
using System.Windows.Forms;
using TelbeNix;

namespace PelvaTor
{
    public class DocumentViewer : UserControl
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Shared viewer instances. A path change hands the new path to one of them rather than
        /// building a new control.
        /// </summary>
        ImageViewer _imageViewer = new ImageViewer();
        PDFViewer _pdfViewer = new PDFViewer();
        DocumentOpener _documentOpener = new DocumentOpener();

        public DocumentViewer()
        {
            InitializeComponent();
        }

        private string _documentPath;
        public string DocumentPath
        {
            get
            {
                return _documentPath;
            }
            set
            {
                SetDocumentPath(value);
            }
        }

        void SetDocumentPath(string path)
        {
            _documentPath = path;
            // Runs before the null check, so assigning null leaves the control with no viewer at
            // all.
            this.Controls.Clear();

            Control viewer = null;

            if (path != null)
            {
                // Lower-casing lets upper-case extensions such as ".PNG" match the cases below. A
                // path without an extension matches no case and goes to the document opener.
                var ext = System.IO.Path.GetExtension(path).ToLower();
                switch (ext)
                {
                    case ".gif":
                    case ".tif":
                    case ".jpg":
                    case ".bmp":
                    case ".png":
                    case ".jpeg":
                    case ".jfif":
                    case ".tiff":
                        _imageViewer.LoadImage(path, null);
                        viewer = _imageViewer;
                        break;
                    case ".pdf":
                        _pdfViewer.DocumentPath = path;
                        viewer = _pdfViewer;
                        break;
                    // Any extension not listed above, for example ".docx", is handed to the
                    // document opener.
                    default:
                        _documentOpener.DocumentPath = path;
                        viewer = _documentOpener;
                        break;
                }
            }
            if (viewer != null)
            {
                viewer.Dock = DockStyle.Fill;
                this.Controls.Add(viewer);
            }
        }

        /// <summary>
        /// The PDF viewer is taken out of Controls, disposed and set to null. The null check then
        /// skips it if Dispose runs again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_pdfViewer != null)
            {
                Controls.Remove(_pdfViewer);
                _pdfViewer.Dispose();
                _pdfViewer = null;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DocumentViewer";
            this.Size = new System.Drawing.Size(394, 440);
            this.ResumeLayout(false);
        }
    }
}
