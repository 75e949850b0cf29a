using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using PelriDor;
using IxtaVik;

namespace PelvaTor.Reconciliation
{
	/// <summary>
	/// Abgleich der Kontoauszüge (camt) mit den Buchungen, wie ihn die Abgleichsseite (TzReconciliationNavPane) und
	/// die Liste der Ergebnisse (ReconciliationGrid) bedienen.
	/// </summary>
	public interface IReconciliationManager : IDisposable
	{
		/// <summary>Die Ergebnisse des Abgleichs sind geladen.</summary>
		event Action<StatementCompareResult[]> CamtDataLoaded;
		/// <summary>Eine Auszugsdatei ist gelesen (Buchungen zum Abgleich).</summary>
		event Action<IList<SynchronizationPosting>> CamtReportParsed;

		ReconciliationViewModel ReconciliationViewModel { get; }
		TzEventLocker EventLocker { get; }
		string BankAccountCurrencyCode { get; }
		string KeyCurrencyCode { get; }

		CancellationToken CancelAndTakeToken();
		string ChooseStatementFile();
		Task<bool> LoadData();
		Task<bool> ParseStatement(string filename);
		Task<bool> GetCamtReports(string accountCode, bool onlyUnprocessed, ReconciliationTypeEnum type, ReconciliationPeriod period, ReconciliationView view);
		Task<bool> AutoResolve();
		Task FixCamtResult(ICompareResult result, Action<TransactionCompareResult> defaultHandler);
		Task CreateTransaction(TzTransactionEditorType editorType, TransactionCompareResult result);
		void OpenTransaction(DbTransaction transaction);
		void DeleteTransaction(DbTransaction transaction);
		Task<bool> ShowCamtReport(TransactionCompareResult result);
		Task<bool> DeleteCamtReport(int reportID);
	}

	/// <summary>Anzeige der Ergebnisse eines Abgleichs (Auszüge mit ihren Transaktionen).</summary>
	public interface ICamtCompareResultControl
	{
		void FillResults(IReconciliationManager manager, StatementCompareResult[] result);
	}
}
