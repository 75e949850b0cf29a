/*
 * Adapts the shared pain.001 manager to version 04 by supplying that schema's Document, account
 * identification, amount and document-type enum types, with SEPA text conversion in both
 * constructors.
 */
using System;
using Obbenix.Core.ISO20022.TextConvertion;

namespace ZALVILIX
{
    public class pain_001_001_04Manager : pain_001_001Manager
	{  
        /// <summary>
        /// Starts from a new, empty version 04 document for the given party.
        /// </summary>
        public pain_001_001_04Manager(IParty client) : base(client, new pain_001_001_04.Document(), TextConverter.SepaConverter) { }
        /// <summary>
        /// Wraps an existing version 04 document.
        /// </summary>
        public pain_001_001_04Manager(pain_001_001_04.Document document) : base(document, TextConverter.SepaConverter) {  }

        protected override object CreateAccountID()
        {
            return new pain_001_001_04.GenericAccountIdentification1();
        }

        protected override object CreateAmount()
        {
            return new pain_001_001_04.ActiveOrHistoricCurrencyAndAmount();
        }

        protected override Type CreditorRemmitanceInfoDocumentTypeEnum => typeof(ZALVILIX.pain_001_001_04.DocumentType3Code);
	}

}
