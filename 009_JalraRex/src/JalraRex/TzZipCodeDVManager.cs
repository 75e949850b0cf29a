/*
 * Zip code data view that runs the base schema step and then adds the current client's countries,
 * ordered by country name, as an out table. An error from either step is returned before the table
 * is added.
 */
using System.Data;
using IxtaVik;

namespace JalraRex
{
    internal class TzZipCodeDVManager : TzDBDataViewManager // Page TzZipCodeDataView
    {
        internal TzZipCodeDVManager(TzNetClient TZ_CI) : base(TZ_CI) { }

        protected override TzDataViewEnum DataViewType
        {
            get { return TzDataViewEnum.ZipCodes; }
        }

        internal override TzCommandError FillSchema() {
            #region Fill Schema

            TzDBManager dbm = new TzDBManager(TZ_CI, false);

            TzCommandError err = base.FillSchema();
            if (err != TzCommandError.SUCCEEDED)
                return err;

            dbm.Table = TzTable.Country;
            dbm.SelFlt |= TzCountryFilter.Country;
            // Limits the countries to those of the current client.
            dbm.Criteria.Add(TzCountryFilter.Client, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            dbm.Order.Add(TzCountryFilter.Country);
            DataTable dtCountry = null;
            err = dbm.dbSelect(out dtCountry);
            if (err != TzCommandError.SUCCEEDED)
                return err;

            TZ_CI.AddOutTable(dtCountry);

            #endregion

            return err;
        }
    }
}
