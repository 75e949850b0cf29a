/*
 * Holds the client settings and the lookup providers that postings use. Until InitContext is
 * called, the provider properties are null. The client flags are read from the query manager's
 * client row on each access.
 */
using System;
using System.Data;
using IxtaVik;
using DradaVel;

namespace PelvaTor.Features.Transactions
{
    public class DataContext : IDisposable
    {
        DradaVel.IClientQueryManager _manager;
        public CostCenterProvider CostCenterProvider { get; private set; }
        public CurrencyProvider CurrencyProvider { get; private set; }
        public VatProvider VatProvider { get; private set; }
        public AccountProvider AccountProvider { get; private set; }
        public string CurrencyCode => _manager.Client[TzClientFrnFilter.cFWAEKurzBez].StringTrimValue;
        /// <summary>
        /// VAT counts as required when the client row asks for it or when WithVat has been set.
        /// </summary>
        public bool VatRequired => _manager.Client[TzClientFilter.XMehrwertsteuer].BooleanValue || WithVat;
        public bool VatSimplefied => _manager.Client[TzClientFilter.XVereinfachteUmsatzbesteuerung].BooleanValue;
        public int ClientCurrencyFID => _manager.Client[TzClientFrnFilter.iFIDKurs].IntValue;
        public bool IsKCSwissRounded => _manager.Client[TzClientFilter.xRundenSchweiz].BooleanValue;
        public bool isVATSwissRounded => _manager.Client[TzClientFilter.xMwStRundenSchweiz].BooleanValue;
        public bool WithVat { get; set; }
        public DataContext(DradaVel.IClientQueryManager manager)
        {
            _manager = manager;
        }
        /// <summary>
        /// The order matters: AccountProvider is built last because its constructor reads the cost
        /// center, currency and VAT providers.
        /// </summary>
        public void InitContext(DataTable dt_Account, DataTable dt_Vat, DataTable dt_CostCenter, DataTable dt_CostCenterMethod, DataTable dt_Currency, DataTable dt_CurrencyRate)
        {
            CostCenterProvider = new CostCenterProvider(this, dt_CostCenter, dt_CostCenterMethod);
            CurrencyProvider = new CurrencyProvider(this, dt_Currency, dt_CurrencyRate);
            VatProvider = new VatProvider(this, dt_Vat);
            AccountProvider = new AccountProvider(this, dt_Account);
        }
        /// <summary>
        /// Each provider is set to null after disposal, so it cannot be used again without another
        /// InitContext call.
        /// </summary>
        public void Dispose()
        {
            CostCenterProvider?.Dispose();
            CostCenterProvider = null;
            VatProvider?.Dispose();
            VatProvider = null;
            AccountProvider?.Dispose();
            AccountProvider = null;
        }
    }
}
