/*
 * Registers Priterel as a list-based provider bound to PriterelFilesProxySettings. The item
 * reports its localized name, the Priterel type tag and its icon, and builds a
 * PriterelLoginControl over the given query manager and profile.
 */
using System.Windows.Forms;
using RenvaVex;

namespace TelbeNix
{
    public class PriterelDMSProviderItem : BaseListDMSProviderItem<PriterelFilesProxySettings>
    {
        public PriterelDMSProviderItem(IxtaVik.IQueryManager clientManager) : base(clientManager)
        {
        }

        override protected string OnGetName()
        {
            return IxtaVik.TzLocalization.CreateText(312061, @"Priterel");
        }

        override protected DMSType OnGetType()
        {
            return DMSType.Priterel;
        }

        override protected DMSBaseListLoginControl GetLoginControl(IxtaVik.IQueryManager clientManager, DMSProfileSettings settings)
        {
            return new PriterelLoginControl(clientManager, settings);
        }

        /// <summary>
        /// A new PriterelDMSSettings is created on each call, and it in turn supplies
        /// PriterelLoginSettings as its general settings.
        /// </summary>
        override protected DMSProfileSettings OnCreateProfileSettings()
        {
            return new PriterelDMSSettings();
        }

        override protected System.Drawing.Bitmap OnGetImage()
        {
            return Properties.Resources.priterel;
        }
    }
}
