/*
 * Expands a payment term into detail rows. For each of its two day fields that holds a value, Init
 * adds a PayTermDetail row with a fresh ID, the days and the matching discount, linked to the term
 * by this object's ID.
 */
using IxtaVik;

namespace ATM
{
    /// <summary>
    /// Die Klasse repräsentiert alle Inhalte der Tabelle 16x.000 aus Obbenix Finanz.
    /// Hier finden sich die Zahlungsbedingungen.
    /// </summary>
    public class TAFZabObject : TAFObject
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="tafTableInfo"></param>
        public TAFZabObject(TAFTableInfo tafTableInfo)
            : base(tafTableInfo)
        {

        }

        /// <summary>
        /// Datenzeilen für den Import aufbereiten
        /// </summary>
        public override void Init()
        {
            base.Init();

            TzDataTable detailData = Parser.AddonTable(TzTable.PayTermDetail);
            // A null Days value means the slot is absent: a term with only Days1 yields one detail
            // row, and a term with neither yields none.
            if (this[TAFZabEnum.Days1].Value != null)
            {
                TzDataRow detailRow = detailData.NewRow();
                detailRow.ID = Parser.NewID();
                detailRow.Cells[TzPayTermDetailFilter.PayTermID].Value = ID;
                detailRow.Cells[TzPayTermDetailFilter.Days].Value = this[TAFZabEnum.Days1].IntValue;
                detailRow.Cells[TzPayTermDetailFilter.DiscountRate].Value = this[TAFZabEnum.Dis1].DecValue;
                detailData.Rows.Add(detailRow);
            }

            // The second slot is checked independently, so Days2 without Days1 still gives one
            // row.
            if (this[TAFZabEnum.Days2].Value != null)
            {
                TzDataRow detailRow = detailData.NewRow();
                detailRow.ID = Parser.NewID();
                detailRow.Cells[TzPayTermDetailFilter.PayTermID].Value = ID;
                detailRow.Cells[TzPayTermDetailFilter.Days].Value = this[TAFZabEnum.Days2].IntValue;
                detailRow.Cells[TzPayTermDetailFilter.DiscountRate].Value = this[TAFZabEnum.Dis2].DecValue;
                detailData.Rows.Add(detailRow);
            }
        }
    }
}
