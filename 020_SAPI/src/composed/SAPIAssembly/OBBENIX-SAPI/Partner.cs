/*
 * Holds one partner row as a TzDataRow bound to TzTable.Partner and exposes it to COM through
 * IPartner. Each property maps to one TzPartnerFilter column through the base indexer. The string
 * getters read StringTrimValue, while the setters store the assigned value as given.
 */
using System;
using System.Runtime.InteropServices;

using IxtaVik;

namespace DradaVel
{
	/// <summary>
	/// Summary description for Partner.
	/// </summary>
	[Guid("A283AF63-D75B-4495-9272-12D10F18D670")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class Partner: TzDataRow, IPartner
	{
        #region Constructors
        public Partner() : base(TzTable.Partner)
		{
		}
        #endregion

        #region IPartner Members
        public string Name
        {
            get
            {
                return (string)base[TzPartnerFilter.PartnerName].StringTrimValue;
            }

            set
            {
                base[TzPartnerFilter.PartnerName].Value = value;
            }
        }

        public string Description
        {
            get
            {
                return (string)base[TzPartnerFilter.PartnerDescription].StringTrimValue;
            }

            set
            {
                base[TzPartnerFilter.PartnerDescription].Value = value;
            }
        }

        /// <summary>
        /// Reads the cell through DecimalValue and writes the decimal unchanged.
        /// </summary>
        public decimal Participation
        {
            get
            {
                return (decimal)base[TzPartnerFilter.PartnerParticipation].DecimalValue;
            }

            set
            {
                base[TzPartnerFilter.PartnerParticipation].Value = value;
            }
        }

        /// <summary>
        /// Explicit interface implementation, so ID is visible only through IPartner. It forwards
        /// to base.ID.
        /// </summary>
        int IPartner.ID
        {
            get
            {
                return base.ID;
            }
            set
            {
                base.ID = value;
            }
        }
        #endregion
    }
}
