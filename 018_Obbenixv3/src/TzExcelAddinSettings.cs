/*
 * Fixes the inherited client-manager settings to constant values for the Excel add-in and adds
 * three public boolean defaults.
 */
using System;
using IxtaVik;

namespace SeldaRio
{
    public class TzExcelAddinSettings : TzClientManagerSettings
    {
        #region Properties (Public)
        protected override string REG_KEY
        {
            get { return @"Software\Obbenix Software\Obbenix\MelriNex"; }
        }
        public override string LoginApp
        {
            get { return @"Excel Addin"; }
        }
        public override SettingsKind Type => SettingsKind.APP;
        protected override string SettingsPath => TzTypesSettings.MelriNexSettingsXML;
        /// <summary>
        /// Each read builds a new Guid from the same literal, so the identifier value never
        /// changes.
        /// </summary>
        protected override Guid ID => new Guid(@"102B306C-A613-42C6-9456-7FA58F88758B");

        public bool DefLoadCOAMonthsBalance = true;
        public bool DefLoadCOAPlainBalance = true;
        /// <summary>
        /// Left uninitialized, so it starts false, unlike the two fields above.
        /// </summary>
        public bool DefLoadCOAMirrorsBalance;
        #endregion
    }
}
