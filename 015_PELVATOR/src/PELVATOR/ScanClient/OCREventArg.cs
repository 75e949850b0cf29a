/*
 * Carries one file's OCR progress between event handlers: file name, image and temp paths, the
 * recognized invoice, its grid row, state and messages.
 */
using System;
using PelriDor;

namespace PelvaTor
{
    public class OCREventArg : EventArgs
    {
        public string FileName { get; private set; }
        public string ImagePath { get; set; }
        public string TempFileName { get; set; }
        public IScanInvoice Invoice { get; set; }
        public TzRow GridRow { get; set; }

        public OCRState State { get; set; }
        public bool CreateInvoiceAfterRecognizing { get; set; }
        public string InfoMessage { get; set; }
        public string WarningMessage { get; set; }
        public string ErrorMessage { get; set; }
        public InvoiceData InvoiceData { get; set; }

        public OCREventArg(string file)
        {
            this.FileName = file;
            // Reset gives every new instance its own InvoiceData, so FillInvoiceData has a target
            // to write into.
            Reset();
        }

        /// <summary>
        /// Clears results for a rerun but keeps FileName, TempFileName and GridRow; InvoiceData is
        /// replaced rather than cleared.
        /// </summary>
        public void Reset()
        {
            CreateInvoiceAfterRecognizing = false;
            ImagePath = null;
            Invoice = null;
            State = OCRState.None;
            InfoMessage = null;
            WarningMessage = null;
            ErrorMessage = null;
            InvoiceData = new InvoiceData();
        }

        public void FillInvoiceData()
        {
            Invoice?.FillInvoiceData(InvoiceData);
        }
    }
}
