namespace IxtaVik
{
    // EBICS Message Class Codes
    // https://www.ebics.org/message-class

    public enum TzPaymentOrderMessage
    {
        NONE,		

        // Formal / Business Validation
        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_AC01, "Incorrect account number")]
        AC01,             // Incorrect account number

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_AGNT, "Wrong agent")]
        AGNT,             // Wrong agent

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_AM01, "Amount must be greater than zero")]
        AM01,             // Amount must be greater than zero		

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_AM02, "Not allowed amount")]
        AM02,             // Not allowed amount		

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_AM03, "Not allowed currency")]
        AM03,             // Not allowed currency		

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_AM10, "Invalid control sum")]
        AM10,             // Invalid control sum

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_AM18, "Value in Number Of Transactions does not match the number of transactions")]
        AM18,             // Value in Number Of Transactions does not match the number of transactions

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_BE01, "Identification of customer is not consistent with associated account number")]
        BE01,             // Identification of customer is not consistent with associated account number

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_BE09, "Value in Country Code is not valid")]
        BE09,             // Value in Country Code is not valid

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_CH03, "Value in Requested Execution Date or Requested Collection Date is too far in the future")]
        CH03,             // Value in Requested Execution Date or Requested Collection Date is too far in the future		

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_CH04, "Value in Requested Execution Date or Requested Collection Date is too far in the past")]
        CH04,             // Value in Requested Execution Date or Requested Collection Date is too far in the past		

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_CH07, "Element is not to be used at B - and C - Level")]
        CH07,             // Element is not to be used at B - and C - Level

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_CH11, "Value in Creditor Identifier is incorrect")]
        CH11,             // Value in Creditor Identifier is incorrect		

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_CH15, "Content of element includes more than 140 characters")]
        CH15,             // Content of element includes more than 140 characters		

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_CH16, "Content is formally incorrect")]
        CH16,             // Content is formally incorrect

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_CH17, "Element is not admitted")]
        CH17,             // Element is not admitted

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_CH20, "Number of decimal points not compatible with the currency")]
        CH20,             // Number of decimal points not compatible with the currency		

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_CH21, "Required compulsory element missing")]
        CH21,             // Required compulsory element missing		

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_CURR, "Incorrect currency")]
        CURR,             // Incorrect currency

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_DT01, "Invalid date")]
        DT01,             // Invalid date	

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_DT06, "Date of settlement is set for the next possible banking business / Post Office working day(this code does not lead to a rejection; it is only there for information)")]
        DT06,             // Date of settlement is set for the next possible banking business / Post Office working day(this code does not lead to a rejection; it is only there for information)		

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_DU01, "Value of Message Identification is not unique")]
        DU01,             // Value of Message Identification is not unique

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_DU02, "Value in Payment Information Identification is not unambiguously in the message")]
        DU02,             // Value in Payment Information Identification is not unambiguously in the message

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_DU05, "Element Instruction Identification is not unique in the B-Level")]
        DU05,             // Element Instruction Identification is not unique in the B-Level

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_MD01, "No mandate(payment authorization)")]
        MD01,             // No mandate(payment authorization)

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_RC01, "Bank identifier incorrect")]
        RC01,             // Bank identifier incorrect

        [TzLocalization(TzLocalizationItem.PAY_ORDER_STATE_MESSAGE_RR12, "Invalid identification")]
        RR12              // Invalid identification
    };
}
