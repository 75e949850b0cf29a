/*
 * Five standing order intervals, each with a localization key and a default English label. The
 * values are implicit, Weekly 0 through Yearly 4, so reordering the members renumbers them.
 */
using System;

namespace IxtaVik
{
    public enum TzStandingOrderPeriod
    {
        [TzLocalization( 534600, "Weekly" )]                                Weekly,
        [TzLocalization( 534601, "Monthly" )]                               Monthly,
        [TzLocalization( 534602, "Quarterly" )]                             Quarterly,
        [TzLocalization( 534603, "Half-Yearly" )]                           HalfYearly,
        [TzLocalization( 534604, "Yearly" )]                                Yearly
    }
}
