/*
 * Fills dynamic pain.008 message nodes: creditor name and address from a client party, the account
 * identifier, and the debtor agent's clearing member id.
 */
using System;

namespace ZALVILIX
{
	public abstract partial class pain_008_001Manager : XmlDocumentManager
	{
		protected abstract dynamic CreateAccountID();
		
		protected virtual dynamic OnCreatePaymentInstruction(dynamic instruction, IParty client)
		{
			instruction.Cdtr.Nm = ConvertText(client.Nm);

			FillAddress(instruction.Cdtr.PstlAdr, client.PstlAdr);

			// Runs after the name and address are filled so that truncation covers the values just
			// written.
			TrancatePartyStrings(instruction.Cdtr);
			return instruction;
		}

        private void FillAccount(dynamic account, IAccount sourceAccount)
		{
			// A non-empty IBAN wins; otherwise the subclass-built ID object carries the account's
			// Id.
			if (!String.IsNullOrEmpty(sourceAccount.IBAN))
				account.Id.Item = sourceAccount.IBAN;
			else
			{
				dynamic Id = CreateAccountID();

				Id.Id = sourceAccount.Id;

				account.Id.Item = Id;
			}
		}

		protected virtual void OnSetFinInstnId(dynamic transfer, DebtorPayment payment, DebtorPaymentDetail paymentDetail)
		{
			// The DD service level takes a fixed member id instead of the detail's BC.
			if (payment.PmtTpInf.SvcLvl == DebtorServiceLevel.DD)
				transfer.DbtrAgt.FinInstnId.ClrSysMmbId.MmbId = "09000";
			else
				transfer.DbtrAgt.FinInstnId.ClrSysMmbId.MmbId = paymentDetail.DbtrAgt.BC;
		}
	}
}
