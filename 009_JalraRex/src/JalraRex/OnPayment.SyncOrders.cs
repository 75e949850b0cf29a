using IxtaVik;
using ZALVILIX;
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using ZenveRa;

namespace JalraRex
{
  // Aus OnPayment.PaymentOrders.cs verschoben: GetSyncOrders wählt die Aufträge nach der Bankverbindungsart eines anderen Schemas
  // (TzPaymentOrderFrnFilter.BankConnectionComParameterTypeID, BankConnectionComParameterType.MT940Import)
  internal partial class OnPayment : SQLTransaction
  {
    internal static TzCommandError GetSyncOrders(TzNetClient TZ_CI)
    {
      TzCommandError tzCommandError = TzCommandError.NoError;
      ArrayList syncOrderDurables = null;
      tzCommandError = CheckOnOptionalInputValues(TZ_CI.ds_in, "PaymentOrder", -1, "paymentOrderID", ObjectType.Guid);
      if (tzCommandError == TzCommandError.NoError)
      {
        syncOrderDurables = TableColumnToArray(TZ_CI.ds_in.Tables["PaymentOrder"], TzPaymentOrderFilter.Durable);
      }

      // Payment-Orders holen
      TzDBManager TZ_DB = new TzDBManager(TZ_CI, false);
      TZ_DB.Table = TzTable.PaymentOrder;
      TZ_DB.SelFlt = TZ_DB.SelFlt.All;
      TZ_DB.Criteria.Add(TzPaymentOrderFilter.FiscalYearID, TzSQLOperator.IsEqual, TZ_CI.FiscalYearID, true);
      if (syncOrderDurables != null && syncOrderDurables.Count > 0)
      {
        TZ_DB.Criteria.Add(TzPaymentOrderFilter.Durable, TzSQLOperator.IsIn, syncOrderDurables, true);
      }
      else
      {
        TZ_DB.Criteria.Add(TzPaymentOrderFrnFilter.BankConnectionComParameterTypeID, TzSQLOperator.IsEqual, (int)BankConnectionComParameterType.MT940Import, true);
        TZ_DB.Criteria.Add(TzPaymentOrderFilter.Status, TzSQLOperator.IsLessOrEqual, (int)TzPaymentOrderState.Booked, true);
      }

      DataTable dataTable;
      tzCommandError = TZ_DB.dbSelect(out dataTable);
      if (tzCommandError != TzCommandError.NoError)
      {
        return tzCommandError;
      }

      List<Guid> paymentOrders = new List<Guid>();
      foreach (DataRow row in dataTable.Rows)
      {
        TzDataRow TZd_PaymentOrder = new TzDataRow(row);
        TzPaymentOrderType orderType = (TzPaymentOrderType)TZd_PaymentOrder[TzPaymentOrderFilter.Type].IntValue;
        TzPersonRoleAttribute attr = TzAttributProvider.GetAttribute<TzPersonRoleAttribute>(orderType);
        TzPersonRole personRole = attr.PersonRole;
        if (personRole == TzPersonRole.Debitor)
        {
          if (!TZ_CI.Access(TzAccessArea.InwardPayment, TzAccessMethod.Read))
          {
            return TzCommandError.UserHasNoAccessToTask;
          }
        }
        else if (personRole == TzPersonRole.Creditor)
        {
          if (!TZ_CI.Access(TzAccessArea.Payment, TzAccessMethod.Read))
          {
            return TzCommandError.UserHasNoAccessToTask;
          }
        }
        else
        {
          return TzCommandError.UnsupportedPersonRoleType;
        }
        paymentOrders.Add(TZd_PaymentOrder.Guid);
      }

      // PaymentOrderDetails dazu holen, um FID foreignBankConnectionSettings zu bekommen
      DataTable paymentOrderDetails = null;

      TZ_DB.Table = TzTable.PaymentOrderDetail;
      TZ_DB.SelFlt = TZ_DB.SelFlt.Empty | TzPaymentOrderDetailFilter.PaymentOrderFID;
      TZ_DB.FrnFlt = TZ_DB.FrnFlt.Empty | TzPaymentOrderDetailFrnFilter.BankConnectionSettingsFID;
      TZ_DB.Criteria.Add(TzPaymentOrderDetailFilter.PaymentOrderFID, TzSQLOperator.IsIn, paymentOrders, true);

      tzCommandError = TZ_DB.dbSelect(out paymentOrderDetails);
      if (tzCommandError != TzCommandError.NoError)
      {
        return tzCommandError;
      }

      TzDataTable TZd_PaymentOrders = new TzDataTable(dataTable);
      foreach (TzDataRow TZd_PaymentOrder in TZd_PaymentOrders.Rows)
      {
        DataRow[] paymentOrderDetail = paymentOrderDetails.Select(string.Format("paymentOrderFID = '{0}'", TZd_PaymentOrder.Guid));

        if (paymentOrderDetail.Length > 0)
        {
          TZd_PaymentOrder[TzPaymentOrderFrnFilter.BankConnectionSettingsFID].Value = paymentOrderDetail[0]["bankConnectionSettingsFID"];
        }
      }

      TZ_CI.AddOutTable(TZd_PaymentOrders);
      return TzCommandError.NoError;
    }
  }
}
