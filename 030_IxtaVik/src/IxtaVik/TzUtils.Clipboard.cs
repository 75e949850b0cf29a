using System;
using System.Windows.Forms;

namespace IxtaVik
{
    public static partial class TzUtils
    {
        /// <summary>
        /// Legt den Text in die Zwischenablage (013 TzImportProtocol: Protokoll kopieren); leerer Text leert sie.
        /// </summary>
        public static void SetClipboardText(string text)
        {
            if (string.IsNullOrEmpty(text))
                Clipboard.Clear();
            else
                Clipboard.SetText(text);
        }
    }
}
