using System;
using System.Data;
using IxtaVik;
using JalraRex;
using Xunit;
using static Obbenix.Tests.Server.CommandSession;

namespace Obbenix.Tests.Server
{
	/// <summary>
	/// Zahlungsauftrag in eine Datei geschrieben (015 FormPaymentOrder): COMMAND_SAVE_PAYMENT_ORDER_SET_ISSENT markiert die
	/// Zahlungsläufe (PaymentRun.paymentID) als gesendet.
	/// </summary>
	[Collection(TzServerCollection.Name)]
	public class PaymentSetIsSentTests
	{
		readonly TzServerFixture fixture;
		public PaymentSetIsSentTests(TzServerFixture fixture) { this.fixture = fixture; }

		static DataSet Query(params object[] ids)
		{
			var ds = new DataSet("DS");
			DataTable dt = ds.Tables.Add("PaymentRun");
			dt.Columns.Add("paymentID", ids.Length > 0 && ids[0] is string ? typeof(string) : typeof(Guid));
			foreach (object id in ids)
				dt.Rows.Add(id);
			return ds;
		}

		[Fact]
		public void PaymentRunIsMarkedSent()
		{
			var c = (TzNetClient)fixture.Server.CreateNetClient();
			try
			{
				LoginTopUser(c);
				NewCurrentClient(c, TzBooksTests.NewClientQuery("Zahlung Gesendet AG", "ZGS", new DateTime(2025, 1, 1)));
				Guid id = Guid.NewGuid();
				Open(c);
				Scalar(c, $"INSERT INTO [Payment] ([paymentID], [personRoleFID]) VALUES ('{id}', 2)");
				Scalar(c, $"INSERT INTO [PaymentRun] ([paymentRunID], [isSent]) VALUES ('{id}', 0)");
				Done(c);

				using (TzQuery answer = Ask(c, TzCommand.COMMAND_SAVE_PAYMENT_ORDER_SET_ISSENT, Query(id)))
					Assert.True(answer.Result == TzCommandError.OK, TzBooksTests.Describe(answer));
				Open(c);
				Assert.True((bool)Scalar(c, $"SELECT [isSent] FROM [PaymentRun] WHERE [paymentRunID] = '{id}'"));
				Assert.NotEqual(DBNull.Value, Scalar(c, $"SELECT [sentDate] FROM [PaymentRun] WHERE [paymentRunID] = '{id}'"));
				Done(c);

				// eine Zeile ohne Guid weist der Server ab
				using (TzQuery answer = Ask(c, TzCommand.COMMAND_SAVE_PAYMENT_ORDER_SET_ISSENT, Query("x")))
					Assert.NotEqual(TzCommandError.OK, answer.Result);
			}
			finally
			{
				c.Close();
			}
		}
	}
}
