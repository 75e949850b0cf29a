/*
 * Copies postal address and account data from source interfaces into dynamically typed payment
 * message nodes. Address text fields pass through ConvertText and TrancateAddress before free-form
 * lines are appended. Accounts use the IBAN when present, otherwise a generic identifier node.
 */
using System;

namespace ZALVILIX
{
    public abstract partial class pain_001_001Manager : XmlDocumentManager
    {
        protected virtual void FillAddress(dynamic address, IPostalAddress sourceAddress)
        {
            address.StrtNm = ConvertText(sourceAddress.StrtNm);
            address.BldgNb = ConvertText(sourceAddress.BldgNb);
            address.PstCd = ConvertText(sourceAddress.PstCd);
            address.TwnNm = ConvertText(sourceAddress.TwnNm);
            address.Ctry = ConvertText(sourceAddress.Ctry);
            // Runs before AdrLine entries are added, so those appended lines are not passed to it
            // here.
            TrancateAddress(address);
            foreach (String line in sourceAddress.AdrLine)
                address.AdrLine.Add(ConvertText(line));
        }

        private void FillAccount(dynamic account, IAccount sourceAccount)
        {
            // A null or empty IBAN takes the generic-identifier branch, and that Id is copied
            // without ConvertText.
            if (!String.IsNullOrEmpty(sourceAccount.IBAN))
                account.Id.Item = sourceAccount.IBAN;
            else
            {
                dynamic id = CreateAccountID();
                id.Id = sourceAccount.Id;
                account.Id.Item = id;
            }
        }
    }
}
