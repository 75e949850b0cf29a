/*
 * Maps the model's payments into the target payment table through the single-table base mapper. A
 * payment row carries no Guid of its own. Instead, OnAssignId registers the Guid of the payment's
 * transaction for the payment and puts it on the row. MapItem then fills the amounts, rates,
 * person role, party and account.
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
    public class PaymentDataSetMapper: SingleTableDataSetMapper<Payment>
    {
        public const string TABLE = "Payment";
        public const string ID = "paymentID";

        protected override TzTable TableEnum => TzTable.TB_PAYMENT;

        protected override IEnumerable<Payment> GetModel(ModelData model)
        {
            return model.Payments;
        }

        protected override void OnAssignId(Payment model, TzDataRow row, IIdentityManager identityManager)
        {
            // Bei Zahlungen erhalten wir die ID der Primärtransaktion zurück
            identityManager.SetGuidId(model, identityManager.GetGuidId(model.Transaction));
            // After the SetGuidId above, this returns the transaction's Guid, so the row, the
            // payment and the transaction all share one value.
            row.Guid = identityManager.GetGuidId(model);
        }

        protected override void MapItem(Payment model, TzDataRow row, IIdentityManager identityManager)
        {
            // Account and party go in as integer ids, and amounts are written in book currency and
            // foreign currency side by side.
            row[TzPaymentFilter.AccountID].Value = identityManager.GetIntId(model.Account);
            row[TzPaymentFilter.Amount].Value = model.Amount;
            row[TzPaymentFilter.AmountFC].Value = model.FcAmount;
            row[TzPaymentFilter.PARTY_ID].Value = identityManager.GetIntId(model.Party);
            row[TzPaymentFilter.PaymentRate].Value = model.PaymentRate;
            row[TzPaymentFilter.PAYMENT_TRANSACTION_TYPE].Value = model.PaymentTransactionType;
            row[TzPaymentFilter.PERSON_ROLE].Value = model.PersonRole;
            row[TzPaymentFilter.Text].Value = model.Text;
        }
    }
}
