/*
 * Maps the model's account areas into the t077AccountArea table through the single-table base
 * mapper: GetModel supplies the items and MapItem fills each row's name and balance flag.
 */
using System;
using System.Collections.Generic;
using IxtaVik;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Target.Mappers;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Coas;

namespace Obbenix.Core.Migration.Mappers.Coas
{
    public class AccountAreaDataSetMapper : SingleTableDataSetMapper<AccountArea>
    {
        public const String TABLE = "AccountArea";
        public const String ID = "accAreaID";

        protected override TzTable TableEnum => TzTable.t077AccountArea;

        protected override IEnumerable<AccountArea> GetModel(ModelData model)
        {
            return model.AccountAreas;
        }

        protected override void MapItem(AccountArea model, TzDataRow row, IIdentityManager identityManager)
        {
            row[TzAccountAreaFilter.afName].Value = model.Name;
            // BalanceOrNominal is written into the show-balance field unchanged.
            row[TzAccountAreaFilter.afShowBalance].Value = model.BalanceOrNominal;
        }
    }

}
