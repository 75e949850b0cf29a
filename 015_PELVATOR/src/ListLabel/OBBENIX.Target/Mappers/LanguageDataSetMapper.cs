/*
 * Turns each language in the model into a Language table row holding its code and name. The base
 * class adds the row and sets its ID.
 */
using System.Collections.Generic;
using IxtaVik;

namespace Obbenix.Core.Migration.Target.Mappers
{
    public class LanguageDataSetMapper : SingleTableDataSetMapper<Model.Language>
    {
        public const string TABLE = "Language";
        public const string ID = "languageID";

        protected override TzTable TableEnum => TzTable.Language;

        protected override IEnumerable<Model.Language> GetModel(Model.ModelData model) => model.Languages;

        protected override void MapItem(Model.Language model, TzDataRow row, Abstractions.IIdentityManager identityManager)
        {
            row[TzLanguageFilter.Code].Value = model.Code;
            row[TzLanguageFilter.Name].Value = model.Name;
        }
    }
}
