/*
 * Adapts the shared pain.001.001 payment-initiation manager to the pain.001.001.03 schema by
 * overriding its hooks with this version's concrete types: the Document container,
 * GenericAccountIdentification1, ActiveOrHistoricCurrencyAndAmount and the DocumentType3Code enum.
 * Both constructors pass the SEPA text converter to the base.
 */
using System;


using Obbenix.Core.ISO20022;
using ZALVILIX.pain_001_001_03;

using Obbenix.Core;

namespace ZALVILIX
{
    public class pain_001_001_03Manager : pain_001_001Manager   
    {
        
        #region Конструктор

        /// <summary>
        /// Starts a new, empty Document for the given party.
        /// </summary>
        public pain_001_001_03Manager(IParty client)
            : base(
                    client, // чья платежка
                    new Document(), // тип контейнера                    
                    Obbenix.Core.ISO20022.TextConvertion.TextConverter.SepaConverter    // конвертер текста
                  )
        {}


        /// <summary>
        /// Wraps an existing Document; no party is passed.
        /// </summary>
        public pain_001_001_03Manager(Document document)
            : base(
                    document, // контент для документа
                    Obbenix.Core.ISO20022.TextConvertion.TextConverter.SepaConverter    // конвертер текста
                  )
        {}

        #endregion

        //--------------------------------------------------------------------------
        #region Инструкция отдельной группы платежей

        protected override Type CreditorRemmitanceInfoDocumentTypeEnum
        {
            // Returns the enum's Type itself, not one of its values.
            get { return typeof(DocumentType3Code); }
        }


        #endregion

        //--------------------------------------------------------------------------

        #region Создание инструкций отдельного платежа

        #region Basic types

        /// <summary>
        /// Создает объект информации GenericAccountIdentification1
        /// </summary>
        protected override object CreateAccountID()
        {
            // <Id>            
            return new GenericAccountIdentification1();
        }

        /// <summary>
        /// Returns an empty amount object, which the caller fills.
        /// </summary>
        protected override object CreateAmount()
        {
            // <Amt> - "Amount"            
            return new ActiveOrHistoricCurrencyAndAmount();
        }

        /// <summary>
        /// Binding through dynamic happens at run time, so an object without FinInstnId.BIC throws,
        /// and a null FinInstnId throws. Only the BIC is copied.
        /// </summary>
        protected override void OnFillBank(object bank, IBank sourceBank)
        {
            ((dynamic)bank).FinInstnId.BIC = sourceBank.BICFI; // код банка
        }


        #endregion

        #endregion        
    }
}
