/*
 * Loads a signature key into the bank settings, opens the modal key-update dialog with the shared
 * settings and save callback, and frees designer components on disposal.
 */
using System;
using System.Windows.Forms;
using LanviRa.EBICS;
using LanviRa.EBICS.Keys;
using TelbeNix;
using PelriDor;
using IxtaVik;
using static TelbeNix.TreeViewPanel;

namespace PelvaTor
    {
    public partial class EBICSManagerSettingsControl : UserControl, SelviRel.IBCSettingsControl
        {
        private void btn_SignLoad_Click(object sender, EventArgs e)
            {
            // A null key leaves SignKey untouched, but UpdateBankSettings still runs in either
            // case.
            var key = GetKey(TzLocalization.CreateText(520151, "Signature"));
            if (key != null)
                ((EBICSBankSettings)EbicsSettings).SignKey = key;
            UpdateBankSettings();
            }

        private void btn_UpdateKeys_Click(object sender, EventArgs e)
            {
            // The button is disabled while the modal dialog is open; the finally block re-enables
            // it even if the dialog throws, unless the control is already disposed.
            btn_UpdateKeys.Enabled = false;
            try
                {
                using (var frm = new SelviRel.FormUpdateKeys())
                    frm.ShowDialog(this, _settings, _saveSettingsHandler);
                }
            finally
                {
                if (!IsDisposed) btn_UpdateKeys.Enabled = true;
                }
            }

        protected override void Dispose(bool disposing)
            {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
            }
        }
    }
