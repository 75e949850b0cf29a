/*
 * Exposes one TzTable.Partner row to COM clients as IPartner. Name and Description are read
 * through StringTrimValue rather than StringValue, while Participation is a decimal column. Every
 * setter writes the raw value back through the same indexer.
 */
using System.Runtime.InteropServices;
using IxtaVik;

namespace DradaVel
{
    [Guid("A283AF63-D75B-4495-9272-12D10F18D670")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class Partner: TzDataRow, IPartner
    {
        #region Constructor

        public Partner()
        : base(TzTable.Partner)
        {
            
        }

        #endregion Constructor
        #region Properties

        public string Name
        {
            get { return this[TzPartnerFilter.name].StringTrimValue; }
            set { this[TzPartnerFilter.name].Value = value; }
        }

        public string Description
        {
            get { return this[TzPartnerFilter.description].StringTrimValue; }
            set { this[TzPartnerFilter.description].Value = value; }
        }

        public decimal Participation
        {
            get { return this[TzPartnerFilter.participation].DecimalValue; }
            set { this[TzPartnerFilter.participation].Value = value; }
        }
        #endregion Properties
    }
}
