/*
 * Turns each country in the model into a Country table row holding its code and name. The base
 * class adds the row and sets its ID.
 */
using System.Collections.Generic;
using IxtaVik;

namespace Obbenix.Core.Migration.Target.Mappers
{
    public class CountryDataSetMapper : SingleTableDataSetMapper<Model.Country>
    {
        public const string TABLE = "Country";
        public const string ID = "countryID";

        protected override TzTable TableEnum => TzTable.Country;

        protected override IEnumerable<Model.Country> GetModel(Model.ModelData model) => model.Countries;

        protected override void MapItem(Model.Country model, TzDataRow row, Abstractions.IIdentityManager identityManager)
        {
            row[TzCountryFilter.Code].Value = model.Code;
            row[TzCountryFilter.Name].Value = model.Name;
        }
    }
}
