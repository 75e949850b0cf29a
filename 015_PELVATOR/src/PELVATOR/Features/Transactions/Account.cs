using System;
using IxtaVik;

namespace PelvaTor.Features.Transactions
{
    /// <summary>Ein Konto des Mandanten mit seiner Währung und den Vorgaben für MWST-Code und Kostenstelle.</summary>
    public class Account
    {
        public Account(TzDataRow dataRow, Currency currency, Vat defaultVat, CostCenter defaultCostCenter)
        {
            DataRow = dataRow ?? throw new ArgumentNullException(nameof(dataRow));
            Currency = currency;
            DefaultVat = defaultVat ?? Vat.CreateDefaultVat();
            DefaultCostCenter = defaultCostCenter ?? CostCenter.CreateDefaultCostCenter();
        }
        public TzDataRow DataRow { get; }
        public string Code => DataRow[TzAccountFrnFilter.code].StringTrimValue;
        public Currency Currency { get; }
        public Vat DefaultVat { get; }
        public CostCenter DefaultCostCenter { get; }
    }
}
