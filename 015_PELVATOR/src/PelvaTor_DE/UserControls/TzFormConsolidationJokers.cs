using System;

using PelriDor;

using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Auswahl eines Jokers für den Buchungstext der Konsolidierung (TzConsolidationJokers, ersetzt vom Server beim Generieren)
    /// </summary>
    public class TzFormConsolidationJokers : TzFormSelectJoker
    {
        public TzFormConsolidationJokers()
            : base(typeof(TzConsolidationJokers))
        {
        }
    }
}
