/*
 * Maps each invoice of the model into one row of the target invoice table through the single-table
 * base mapper, which calls the hooks overridden here. OnAssignId gives the row the invoice's Guid
 * and registers that same Guid for the invoice's transaction. MapItem copies the invoice fields,
 * resolving related objects to integer ids.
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
    public class InvoiceDataSetMapper: SingleTableDataSetMapper<Invoice>
    {
        /// <summary>
        /// Set once in the constructor. When true, MapItem writes the last user name of the
        /// invoice's transaction into the barcode column.
        /// </summary>
        private readonly bool _mapUserNameToBarcode;

        public const string TABLE = "Invoice";
        public const string ID = "invoiceID";

        public InvoiceDataSetMapper(bool mapUserNameToBarcode)
        {
            _mapUserNameToBarcode = mapUserNameToBarcode;
        }
        protected override TzTable TableEnum => TzTable.TB_INVOICE;

        protected override IEnumerable<Invoice> GetModel(ModelData model)
        {
            return model.Invoices;
        }

        /// <summary>
        /// Invoice and transaction end up with one shared Guid in the identity manager; an invoice
        /// without a transaction just keeps its own Guid.
        /// </summary>
        protected override void OnAssignId(Invoice model, TzDataRow row, IIdentityManager identityManager)
        {
            row.Guid = identityManager.GetGuidId(model);
            if (model.Transaction != null)
            {
                identityManager.SetGuidId(model.Transaction, row.Guid);
            }
        }

        protected override void MapItem(Invoice model, TzDataRow row, IIdentityManager identityManager)
        {
            row[TzInvoiceFilter.FREIE_KFZ_NUMMER].Value = model.PayslipCode;
            row[TzInvoiceFilter.TEXT].Value = model.Text;
            row[TzInvoiceFilter.INVOICE_NUMBER].Value = model.FreeInvoiceNum;
            // Party, pay term, pay method and VAT code are written as the integer ids the identity
            // manager returns for those objects.
            row[TzInvoiceFilter.PARTY_ID].Value = identityManager.GetIntId(model.Party);
            row[TzInvoiceFilter.PERSON_ROLE].Value = model.PersonRole;
            row[TzInvoiceFilter.PAY_TERM_ID].Value = identityManager.GetIntId(model.PayTerm);
            row[TzInvoiceFilter.PAY_METHOD_ID].Value = identityManager.GetIntId(model.PayMethod);
            row[TzInvoiceFilter.VAT_ID].Value = identityManager.GetIntId(model.Vat);
            row[TzInvoiceFilter.INVOICE_DATE].Value = model.InvoiceDate;
            row[TzInvoiceFilter.DUE_DATE].Value = model.DueDate;
            row[TzInvoiceFilter.TOTAL_AMOUNT].Value = model.TotalAmount;
            row[TzInvoiceFilter.TOTAL_AMOUNT_FC].Value = model.TotalAmountFC;
            row[TzInvoiceFilter.EXCHANGE_RATE].Value = model.ExchangeRate;
            row[TzInvoiceFilter.REMIND_LEVEL_ID].Value = 0;
            row[TzInvoiceFilter.HAS_BEEN_REMINDED].Value = false;
            row[TzInvoiceFilter.REMIND_LEVEL_ID].Value = model.ReminderLevel;
            row[TzInvoiceFilter.IS_APPROVED].Value = model.IsAuthorized;

            // A missing transaction or a null user name becomes an empty string, so the barcode
            // column never receives null from this branch.
            if (_mapUserNameToBarcode)
                row[TzInvoiceFilter.BARCODE].Value = model.Transaction?.LastUserName ?? string.Empty;
        }
    }
}
