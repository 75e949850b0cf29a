/*
 * Defines liquidity group values plus attribute-tagged enums for the liquidity group type table's
 * columns and an optional localized name column.
 */
using System;

namespace IxtaVik {

    /// <summary>
    /// Numbering starts at 1, so default(TzLiquidityGroup), which is 0, matches no named member.
    /// </summary>
    public enum TzLiquidityGroup {
		[TzLocalization(532900, "Liquid Assets")]
		LiquidAssets = 1,
		[TzLocalization(532901, "Receivables")]
		Receivables = 2,
		[TzLocalization(532902, "Stock")]
		Stock = 3,
		[TzLocalization(532903, "Credit Capital")]
		CreditCapital = 4,
    }
    #region TzLiquidityGroup.Type -----------------------------------------
    [TzSetupTable(TzTable.LiquidityGroupType)]
    public enum TzLiquidityGroupTypeFilter {
        /// <summary>
        /// Members here are unnumbered and take 0 and 1 in declaration order, so reordering them
        /// changes their values.
        /// </summary>
        [TzField("liquidityGroupTypeID", TzFieldType.Integer1m)]
        liquidityGroupTypeID,

        [TzField("name", TzFieldType.String, 1, 32)]
        [TzCoincedenceField]
        name,
    }
    #endregion

    #region TzLiquidityGroup.Type.Frn -------------------------------------
    [TzSetupTable(TzTable.LiquidityGroupType, optional: true)]
    public enum TzLiquidityGroupTypeFrnFilter {
        [TzField("locName", TzFieldType.String, TzCriteriaFilter.liquidityGroupTypeName)]
        locName,
    }
    #endregion
}
