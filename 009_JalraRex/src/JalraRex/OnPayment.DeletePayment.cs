using System;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Zahlung endgültig löschen (für das Entfernen gelöschter Belege, OnAT.CommitDeleted), aus JALRAREX_3.0/OnPayment.cs:
	/// die Zahlung und ihr Zahlungslauf haben die ID ihres Belegs.
	/// </summary>
	internal partial class OnPayment
	{
        internal static TzCommandError DeletePaymentByID(TzNetClient TZ_CI, Guid guidPaymentID, bool deletePhisicaly)
        {
            TzCommandError ce = TzCommandError.Ok;
            if (deletePhisicaly)
            {
                TzDBManager dbManager = new TzDBManager(TZ_CI, TzTable.Payment);
                dbManager.Criteria.Add(TzPaymentFilter.paymentID,
                                        TzSQLOperator.Equal,
                                        guidPaymentID);
                ce = dbManager.dbDelete();
                if (ce != 0)
                    return ce;

                dbManager.Table = TzTable.PaymentRun;
                dbManager.Criteria.Add(TzPaymentRunFilter.paymentRunID,
                                        TzSQLOperator.Equal,
                                        guidPaymentID);

                ce = dbManager.dbDelete();
                return ce;
            }
            else
                return ce;
        }
	}
}
