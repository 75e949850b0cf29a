using System.Collections.Generic;
using System.Data;
using System.Threading;
using Obbenix.Core.Migration;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Mappers;
using Obbenix.Core.Migration.Mappers.Coas;
using Obbenix.Core.Migration.Mappers.Parties;
using Obbenix.Core.Migration.Mappers.Transactions;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Target.Mappers;
using IxtaVik;
using IClientQueryManager = DradaVel.IClientQueryManager;

namespace PelvaTor.Features.Migration
{
    /// <summary>
    /// Ziel der Sage-Migration: bildet das Modell des Sage-Mandanten mit den DataSet-Mappern auf die Tabellen von
    /// Obbenix ab (IDs der Datensätze über einen IdentityManager) und schreibt sie mit dem <see cref="Importer"/> über
    /// den Import des Servers.
    /// </summary>
    public class ImportTarget : ITarget
    {
        private readonly IClientQueryManager _netClient;
        private readonly Importer _importer;
        private readonly string _dbName;
        private readonly MappingSettings _mappingSettings;

        public ImportTarget(IClientQueryManager netClient, Importer importer, string dbName, MappingSettings mappingSettings)
        {
            _netClient = netClient;
            _importer = importer;
            _dbName = dbName;
            _mappingSettings = mappingSettings;
        }

        public void SetModelData(IView view, ModelData modelData, CancellationToken cancellationToken)
        {
            var dataSet = new DataSet(_dbName);
            var context = new MappingContext(dataSet, new IdentityManager(), modelData);
            foreach (IDataSetMapper mapper in GetMappers(view, modelData))
            {
                cancellationToken.ThrowIfCancellationRequested();
                mapper.Map(context);
            }

            view.ShowInfo(TzLocalization.Localize("ID_SAGE_MIGRATION"), string.Format("{0}: {1}", _dbName, _netClient.ClientName));
            _importer.Import(dataSet, cancellationToken);
        }

        /// <summary>
        /// Die Mapper in der Reihenfolge der Abhängigkeiten (Stammdaten, Geschäftsjahr, Kontenplan, MWST, Parteien,
        /// Buchungen), zuerst der Mandant mit seinen Vorgaben (in den offenen Mandanten nimmt der Importer die Tabelle
        /// Client nicht mit).
        /// </summary>
        private IEnumerable<IDataSetMapper> GetMappers(IView view, ModelData modelData)
        {
            if (modelData.Client != null)
                yield return new ClientDataSetMapper();
            yield return new CountryDataSetMapper();
            yield return new LanguageDataSetMapper();
            yield return new CurrencyDataSetMapper();
            if (modelData.FiscalYear != null)
            {
                yield return new FiscalYearDataSetMapper();
                yield return new NumRangeDataSetMapper();
            }
            yield return new BankDataSetMapper();
            yield return new PayTermDataSetMapper();
            yield return new AccountAreaDataSetMapper();
            yield return new CostCenterDataSetMapper();
            yield return new CoaDataSetMapper();
            yield return new VatDataSetMapper();
            yield return new BudgetDataSetMapper();
            yield return new BankAccountDataSetMapper();
            yield return new PartyDataSetMapper();
            yield return new TransactionDataSetMapper(_mappingSettings.MapUserNameToBarcode, view);
            yield return new PaymentRunDataSetMapper();
            yield return new PaymentDataSetMapper();
        }
    }
}
