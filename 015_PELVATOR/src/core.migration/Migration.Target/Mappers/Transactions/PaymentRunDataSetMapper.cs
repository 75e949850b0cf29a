/*
 * Maps the model's payment runs into the target payment-run table through the single-table base
 * mapper. Each run takes its Guid from the transaction behind its payment. MapItem writes the bank
 * account id, the printed and sent flags and the value date.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Migration.Model;
using Obbenix.Core.Migration.Model.Transactions;
using IxtaVik;
using Obbenix.Core.Migration.Abstractions;
using Obbenix.Core.Migration.Target.Mappers;

namespace Obbenix.Core.Migration.Mappers.Transactions
{
    public class PaymentRunDataSetMapper : SingleTableDataSetMapper<PaymentRun>
    {
        public const string TABLE = "PaymentRun";
        public const string ID = "paymentRunID";

        protected override TzTable TableEnum => TzTable.TB_PAYMENT_RUN;

        protected override IEnumerable<PaymentRun> GetModel(ModelData model)
        {
            return model.PaymentRuns;
        }

        /// <summary>
        /// model.Payment must not be null, since its Transaction is read directly. As a result, a
        /// run's row Guid equals the Guid of its payment's transaction.
        /// </summary>
        protected override void OnAssignId(PaymentRun model, TzDataRow row, IIdentityManager identityManager)
        {
            // Beim Abfragen des Paymentruns bekommen wir die GUID der Transaktion und
            // nicht den der Paymentrun zurück!
            identityManager.SetGuidId(model, identityManager.GetGuidId(model.Payment.Transaction));
            row.Guid = identityManager.GetGuidId(model);
        }

        protected override void MapItem(PaymentRun model, TzDataRow row, IIdentityManager identityManager)
        {
            row[TzPaymentRunFilter.AccountID].Value = identityManager.GetIntId(model.BankAccount);
            row[TzPaymentRunFilter.isPrinted].Value = model.isPrinted;
            // The model's isSent flag fills the isTransferred column.
            row[TzPaymentRunFilter.isTransferred].Value = model.isSent;
            row[TzPaymentRunFilter.ValueDate].Value = model.ValueDate;
        }
    }
}
