/*
 * Settings for the server agent, built on TzClientManagerSettings, which override the default
 * login, settings kind, XML path, registry key and ID. They also add an AutoStart flag that is
 * kept out of the XML and stored instead as a value named "AlmeDex" under the current user's Run
 * key, in the 32-bit registry view. OnLoad reads that flag after the base load, and Save writes or
 * removes it only after the base save succeeds.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Xml.Serialization;
using System.Windows.Forms;
using TelbeNix;
using IxtaVik;

namespace AlmeDex
{
    public class TzServerAgentSettings : TzClientManagerSettings
    {
        public TzServerAgentSettings()
        {
        }

        public override string DefLoginName => TzTypesSettings.SysLogin;

        public override string DefPassword => TzTypesSettings.SysPassword;

        public override SettingsKind Type => SettingsKind.ObbenixSrv;

        public override string LoginApp => "Administration";

        /// <summary>
        /// Excluded from XML serialization, so its only persistent store is the Run key, read in
        /// OnLoad and written in Save.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool AutoStart;

        /// <summary>
        /// Unlike AutoStart, this field has no XmlIgnore attribute.
        /// </summary>
        public int MaxCountVisibleCommands = 1000;

        protected override string REG_KEY => @"Software\Obbenix Software\Obbenix\AlmeDex";
        protected override string SettingsPath => TzTypesSettings.ObbenixAgentSettingsXML;
        protected override Guid ID => new Guid("88C3ECB8-35A5-4A02-B404-BF14710E7709");

        public override bool CanLoginViaCertificate => false;

        public override void Reset()
        {
            base.Reset();
            // Set after base.Reset, so it overrides whatever IsSysLogin value the base reset left.
            this.IsSysLogin = true;
        }

        protected override void Init()
        {
            base.Init();
            // Starts false, so it stays false if OnLoad cannot read the Run key.
            AutoStart = false;
        }

        public override void OnLoad()
        {
            base.OnLoad();
            try
            {
                // Opened read-only; OpenSubKey returns null when the key is missing, and AutoStart
                // then keeps its current value.
                RegistryKey rk = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, RegistryView.Registry32).OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
                if (rk != null)
                {
                    List<string> lvn = new List<string>(rk.GetValueNames());
                    // Only whether a value with this name exists matters; the stored path is not
                    // checked.
                    AutoStart = lvn.Contains("AlmeDex");
                    rk.Close();
                }
            }
            catch
            {
                // Any registry error is swallowed, and the settings loaded by base.OnLoad stay in
                // place.
                return;
            }
        }

        public override bool Save(bool throwException = false, string settingsPath = null)
        {
            bool res = base.Save(throwException, settingsPath);
            if (res)
            {
                try
                {
                    // Opened writable because the value is set or deleted below.
                    RegistryKey rk = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, RegistryView.Registry32).OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true);
                    if (rk != null)
                    {
                        // The path is wrapped in double quotes so a path with spaces stays one
                        // command.
                        if (AutoStart)
                            rk.SetValue("AlmeDex", "\"" + TzTypesSettings.AlmeDexPath + "\"");
                        else
                            rk.DeleteValue("AlmeDex", false);
                    }
                }
                catch
                {
                    // A registry failure does not change the returned result and is not thrown,
                    // even when throwException is true.
                    return res;
                }
            }
            return res;
        }
    }
}
