/*
 * Turns each Bank in the model into a Bank table row. The base class adds the row and sets its ID,
 * then MapItem copies the address, code, name, SWIFT and zip fields.
 */
using System.Collections.Generic;
using IxtaVik;

namespace Obbenix.Core.Migration.Target.Mappers
{
    public class BankDataSetMapper : SingleTableDataSetMapper<Model.Bank>
    {
        public const string TABLE = "Bank";
        public const string ID = "bankID";

        protected override TzTable TableEnum => TzTable.Bank;

        protected override IEnumerable<Model.Bank> GetModel(Model.ModelData model) => model.Banks;

        protected override void MapItem(Model.Bank model, TzDataRow row, Abstractions.IIdentityManager identityManager)
        {
            row[TzBankFilter.Address].Value = model.Address;
            // The source's BankPC goes into the BPostAddress column, while PostAddress has its own
            // column below.
            row[TzBankFilter.BPostAddress].Value = model.BankPC;
            row[TzBankFilter.City].Value = model.City;
            row[TzBankFilter.Code].Value = model.Code;
            row[TzBankFilter.Name].Value = model.Name;
            row[TzBankFilter.PostAddress].Value = model.PostAddress;
            row[TzBankFilter.Swift].Value = model.Swift;
            row[TzBankFilter.ZipCode].Value = model.ZipCode;
            // Holds the identity manager's ID for the Country object, which is the same call the
            // country mapper uses to set each Country row's ID.
            row[TzBankFilter.CountryID].Value = identityManager.GetIntId(model.Country);
        }
    }
}
