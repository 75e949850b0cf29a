/*
 * Defines the four liquidity groups with their localized display texts, and the table description
 * for liquidity group types: an ID column and a name column in the main enum, and a localized name
 * column in the foreign one. Members set equal to another member are aliases that share its value
 * and carry none of its attributes.
 */
using System;

namespace IxtaVik
{
    #region TzLiquidityGroup
    /// <summary>
    /// Values start at 1, so default(TzLiquidityGroup), which is 0, names no group. The aliases
    /// reuse 1 to 4, so Availability == LiquidAssets is true, and ToString on 1 may return either
    /// name.
    /// </summary>
    public enum TzLiquidityGroup
    {
        [TzLocalization(532900, "Liquid Assets")]
        LiquidAssets = 1,//1
        [TzLocalization(532901, "Receivables")]
        Receivables,//2
        [TzLocalization(532902, "Stock")]
        Stock,//3
        [TzLocalization(532903, "Credit Capital")]
        CreditCapital,//4
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        Availability = LiquidAssets,
        Receivable = Receivables,
        Inventory = Stock,
        Payables = CreditCapital,
    } 
    #endregion

    #region TzLiquidityGroupTypeFilter
    [TzSetupTable(TzTable.LiquidityGroupType)]
    public enum TzLiquidityGroupTypeFilter
    {
        [TzField("liquidityGroupTypeID", TzFieldType.Integer1m)]
        liquidityGroupTypeID,

        [TzField("name", TzFieldType.String, 1, 32)]
        [TzCoincedenceField]
        name,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        LiquidityGroupTypeFID = liquidityGroupTypeID,
        liquiditTypeID = liquidityGroupTypeID,
        #endregion
    }
    #endregion

    #region TzLiquidityGroupTypeFrnFilter
    [TzSetupTable(TzTable.LiquidityGroupType, true)]
    public enum TzLiquidityGroupTypeFrnFilter
    {
        [TzField("locName",TzFieldType.String,TzCriteriaFilter.liquidityGroupTypeName)]
        locName,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        Description = locName,
        liquidityTypeName = locName,
        #endregion
    }
    #endregion

}
