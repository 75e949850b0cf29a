/*
 * Integer codes for the Sage data, grouped by region into structure entry types, booking types and
 * payment types. Within each group the values are not contiguous. The payment groups also reuse
 * the same numbers, so a code means something only together with its group.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers
{
    public class Const
    {
        #region Const StrukturDaten
        /// <summary>
        /// Structure types skip 1, 2 and 9.
        /// </summary>
        public const int STRUKTUR_TYP_GROUP = 0;
        public const int STRUKTUR_TYP_KONTO = 3;
        public const int STRUKTUR_TYP_ACCOUNTMIRROR = 4;
        public const int STRUKTUR_TYP_COUNTER = 5;
        public const int STRUKTUR_TYP_RESULT = 6;
        public const int STRUKTUR_TYP_COMMENT = 7;
        public const int STRUKTUR_TYP_COSTCENTER = 8;
        public const int STRUKTUR_TYP_ACCOUNTCOPY = 10;
        #endregion

        #region Const BuchungsDaten
        public const int BUCHUNG_TYP_NORMAL = 0;
        public const int BUCHUNG_TYP_COSTCENTER = 1;
        public const int BUCHUNG_TYP_TAX = 2;
        public const int BUCHUNG_TYP_VAT = 3;
        #endregion

        #region Const ZahlungsInformation

        /// <summary>
        /// Zero is the manual payment type and is shared by both payment groups below.
        /// </summary>
        public const int ZAHLUNGSART_MANUAL = 0;

        /// <summary>
        /// This group jumps from 3 to 9. Its values 1 to 3 and 9 collide with the group below.
        /// </summary>
        public const int ZAHLUNGSART_LSV1 = 1;
        public const int ZAHLUNGSART_LSV2 = 2;
        public const int ZAHLUNGSART_LSV3 = 3;
        public const int ZAHLUNGSART_LSV9 = 9;

        /// <summary>
        /// This group runs without gaps from 1 to 12.
        /// </summary>
        public const int ZAHLUNGSART_ESR15 = 1; //Btw ESR9
        public const int ZAHLUNGSART_ESR16 = 2;
        public const int ZAHLUNGSART_ESR27 = 3;
        public const int ZAHLUNGSART_ROTER_BANK = 4;
        public const int ZAHLUNGSART_ROTER_POST = 5;
        public const int ZAHLUNGSART_ROTER_TRUEHAND = 6;
        public const int ZAHLUNGSART_POSTMANDANT = 7;
        public const int ZAHLUNGSART_FREMDWAEHRUNG = 8;
        public const int ZAHLUNGSART_IBAN = 9;
        public const int ZAHLUNGSART_NON = 10;
        public const int ZAHLUNGSART_QRR = 11;
        public const int ZAHLUNGSART_SCOR = 12;

        #endregion
    }
}
