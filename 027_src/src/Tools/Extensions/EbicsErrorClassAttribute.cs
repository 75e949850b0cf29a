/*
 * Attaches EBICS return codes to names. EbicsErrorClassEnum ties each two-digit code prefix to an
 * error class and a flag. EBICSReturnCodeType gives each return code a six-digit code and a short
 * text. A code's class follows from its first two digits: for example, 091005 starts with 09, so
 * it falls under ErrorNonRecoverable. The flag is false for prefixes 00 and 01 and true for 03, 06
 * and 09.
 */
using System;

namespace LanviRa.EBICS
{
    // Error return code prefixes associated with error class
    public enum EbicsErrorClassEnum
    {
        // 00 Technical return code. It is not used.
        [EbicsErrorClass("00", false)]
        Information,

        // 01 Technical return code. positive acknowledgement.
        [EbicsErrorClass("01", false)]
        Note,

        // 03 Technical return code. negative acknowledgement.
        [EbicsErrorClass("03", true)]
        Warning,

        // 06 Technical and business error codes. Could be used on the next iteration.
        [EbicsErrorClass("06", true)]
        ErrorRecoverable,

        // 09 Technical and business error codes. Should not be used on the next iteration.
        [EbicsErrorClass("09", true)]
        ErrorNonRecoverable,
    }

    // Type denoting error return code
    public enum EBICSReturnCodeType
    {
        /// <summary>
        /// Implicit value 0 with no EBICSReturnCode attribute, so default(EBICSReturnCodeType) is
        /// Unknown and carries no code or text. Every later member takes the next value in
        /// declaration order, so inserting a member anywhere shifts all the values after it.
        /// </summary>
        Unknown,

        /// <summary>
        /// Prefix 00 places OK in the Information class, whose flag is false, so it counts with the
        /// codes flagged as non-errors.
        /// </summary>
        [EBICSReturnCode(ErrorCode = "000000", ShortText = "OK")]
        EBICS_OK,

        /// <summary>
        /// Prefix 01 puts both acknowledgement outcomes, positive and negative, in the Note class
        /// with flag false; a negative acknowledgement is therefore not flagged here.
        /// </summary>
        [EBICSReturnCode(ErrorCode = "011000", ShortText = "Positive acknowledgement received")]
        EBICS_DOWNLOAD_POSTPROCESS_DONE,

        [EBICSReturnCode(ErrorCode = "011001", ShortText = "Negative acknowledgement received")]
        EBICS_DOWNLOAD_POSTPROCESS_SKIPPED,

        /// <summary>
        /// Also prefix 01 even though the name describes a segment condition: the class comes from
        /// the digits of the code, not from the member name.
        /// </summary>
        [EBICSReturnCode(ErrorCode = "011101", ShortText = "Segment number not reached")]
        EBICS_TX_SEGMENT_NUMBER_UNDERRUN,

        /// <summary>
        /// 031101 is the only code here with prefix 03, so this is the only Warning-class member.
        /// </summary>
        [EBICSReturnCode(ErrorCode = "031101", ShortText = "Unknown order parameters are ignored")]
        EBICS_ORDER_PARAMS_IGNORED,

        /// <summary>
        /// Start of the 06 block, ErrorRecoverable. Its four codes, 061001, 061002, 061099 and
        /// 061101, are the only recoverable ones in this enum. This member has implicit value 6.
        /// </summary>
        [EBICSReturnCode(ErrorCode = "061001", ShortText = "Authentication signature error")]
        EBICS_AUTHENTICATION_FAILED,

        [EBICSReturnCode(ErrorCode = "061002", ShortText = "Message not EBICSconformant")]
        EBICS_INVALID_REQUEST,

        [EBICSReturnCode(ErrorCode = "061099", ShortText = "Internal EBICS error ")]
        EBICS_INTERNAL_ERROR,

        [EBICSReturnCode(ErrorCode = "061101", ShortText = "Synchronisation necessary")]
        EBICS_TX_RECOVERY_SYNC,

        /// <summary>
        /// Start of the 09 block, ErrorNonRecoverable. Every member from here to the end has a 09
        /// prefix except EBICS_NO_ONLINE_CHECKS.
        /// </summary>
        [EBICSReturnCode(ErrorCode = "091002", ShortText = "Subscriber unknown or subscriber state inadmissible ")]
        EBICS_INVALID_USER_OR_USER_STATE,

        [EBICSReturnCode(ErrorCode = "091003", ShortText = "Subscriber unknown")]
        EBICS_USER_UNKNOWN,

        [EBICSReturnCode(ErrorCode = "091004", ShortText = "Subscriber state unknown")]
        EBICS_INVALID_USER_STATE,

        [EBICSReturnCode(ErrorCode = "091005", ShortText = "Order type inadmissible")]
        EBICS_INVALID_ORDER_TYPE,

        [EBICSReturnCode(ErrorCode = "091006", ShortText = "Order type not supported ")]
        EBICS_UNSUPPORTED_ORDER_TYPE,

        [EBICSReturnCode(ErrorCode = "091007", ShortText = "Subscriber possesses no authorisation of signature for the referenced order in the VEU administration (Request recent signature folder)")]
        EBICS_DISTRIBUTED_SIGNATURE_AUTHORISATION_FAILED,

        [EBICSReturnCode(ErrorCode = "091008", ShortText = "Bank key invalid")]
        EBICS_BANK_PUBKEY_UPDATE_REQUIRED,

        [EBICSReturnCode(ErrorCode = "091009", ShortText = "Segment size exceeded ")]
        EBICS_SEGMENT_SIZE_EXCEEDED,

        [EBICSReturnCode(ErrorCode = "091010", ShortText = "XML invalid according to EBICS XML schema ")]
        EBICS_INVALID_XML,

        [EBICSReturnCode(ErrorCode = "091011", ShortText = "The transmitted HostID is unknown on the bank’s side ")]
        EBICS_INVALID_HOST_ID,

        [EBICSReturnCode(ErrorCode = "091101", ShortText = "Transaction ID invalid")]
        EBICS_TX_UNKNOWN_TXID,

        [EBICSReturnCode(ErrorCode = "091102", ShortText = "Transaction cancelled")]
        EBICS_TX_ABORT,

        [EBICSReturnCode(ErrorCode = "091103", ShortText = "Suspected Message replay (wrong time/time zone or nonce error) ")]
        EBICS_TX_MESSAGE_REPLAY,

        [EBICSReturnCode(ErrorCode = "091104", ShortText = "Segment number exceeded ")]
        EBICS_TX_SEGMENT_NUMBER_EXCEEDED,

        [EBICSReturnCode(ErrorCode = "091112", ShortText = "Invalid order parameters")]
        EBICS_INVALID_ORDER_PARAMS,

        [EBICSReturnCode(ErrorCode = "091113", ShortText = "Message content semantically not compliant to EBICS ")]
        EBICS_INVALID_REQUEST_CONTENT,

        [EBICSReturnCode(ErrorCode = "091117", ShortText = "The bank system does not support the requested order size")]
        EBICS_MAX_ORDER_DATA_SIZE_EXCEEDED,

        [EBICSReturnCode(ErrorCode = "091118", ShortText = "Submitted number of segments for upload is too high ")]
        EBICS_MAX_SEGMENTS_EXCEEDED,

        [EBICSReturnCode(ErrorCode = "091119", ShortText = "Maximum number of parallel transactions per customer is exceeded ")]
        EBICS_MAX_TRANSACTIONS_EXCEEDED,

        [EBICSReturnCode(ErrorCode = "091120", ShortText = "The partner ID (=customer ID) of the ES file is not identical to the partner ID (=customer ID) of the submitter. ")]
        EBICS_PARTNER_ID_MISMATCH,

        [EBICSReturnCode(ErrorCode = "091121", ShortText = "The specified order attribute is not compatible with the order in the bank system")]
        EBICS_INCOMPATIBLE_ORDER_ATTRIBUTE,

        /// <summary>
        /// Declared among the 09 codes but prefixed 011301, so it belongs to the Note class with
        /// flag false. Its implicit value is 31.
        /// </summary>
        [EBICSReturnCode(ErrorCode = "011301", ShortText = "Optional preliminary verification is not supported by the bank system")]
        EBICS_NO_ONLINE_CHECKS,

        /// <summary>
        /// From here on the codes no longer ascend (091001 follows 011301, and 090003 follows
        /// 091002), so a member's position says nothing about its code.
        /// </summary>
        [EBICSReturnCode(ErrorCode = "091001", ShortText = "The bank system only supports bank-technically signed download order data for the order in question ")]
        EBICS_DOWNLOAD_SIGNED_ONLY,

        [EBICSReturnCode(ErrorCode = "091002", ShortText = "The bank system only supports unsigned download order data for the order in question ")]
        EBICS_DOWNLOAD_UNSIGNED_ONLY,

        /// <summary>
        /// Codes 090003 to 090006 still begin with 09, so they count as ErrorNonRecoverable even
        /// though their third digit is 0 rather than 1.
        /// </summary>
        [EBICSReturnCode(ErrorCode = "090003", ShortText = "The subscriber is not entitled to submit orders of the selected order type")]
        EBICS_AUTHORISATION_ORDER_TYPE_FAILED,

        [EBICSReturnCode(ErrorCode = "090004", ShortText = "The transferred order data does not correspond with the specified format ")]
        EBICS_INVALID_ORDER_DATA_FORMAT,

        [EBICSReturnCode(ErrorCode = "090005", ShortText = "No data are available at present for the selected download order type")]
        EBICS_NO_DOWNLOAD_DATA_AVAILABLE,

        [EBICSReturnCode(ErrorCode = "090006", ShortText = "The bank system does not support the selected order request for the concrete business transaction associated with this order ")]
        EBICS_UNSUPPORTED_REQUEST_FOR_ORDER_INSTANCE,

        [EBICSReturnCode(ErrorCode = "091105", ShortText = "The bank system does not support Recovery")]
        EBICS_RECOVERY_NOT_SUPPORTED,

        [EBICSReturnCode(ErrorCode = "091111", ShortText = "The ES file cannot be parsed syntactically (no business-related verification!)")]
        EBICS_INVALID_SIGNATURE_FILE_FORMAT,

        [EBICSReturnCode(ErrorCode = "091114", ShortText = "The submitted order number is unknown ")]
        EBICS_ORDERID_UNKNOWN,

        [EBICSReturnCode(ErrorCode = "091115", ShortText = "The submitted order number is already existent ")]
        EBICS_ORDERID_ALREADY_EXISTS,

        [EBICSReturnCode(ErrorCode = "091116", ShortText = "During processing of the EBICS request, other business-related errors have ocurred ")]
        EBICS_PROCESSING_ERROR,

        /// <summary>
        /// The 0912xx codes cover key management and X.509 certificate checks. They run from
        /// algorithm versions through key lengths to certificate validity and trust.
        /// </summary>
        [EBICSReturnCode(ErrorCode = "091201", ShortText = "The algorithm version of the bank-technical signature key is not supported by the financial institution (order types INI, HCS and PUB)")]
        EBICS_KEYMGMT_UNSUPPORTED_VERSION_SIGNATURE,

        [EBICSReturnCode(ErrorCode = "091202", ShortText = "")]
        EBICS_KEYMGMT_UNSUPPORTED_VERSION_AUTHENTICATION,

        [EBICSReturnCode(ErrorCode = "091203", ShortText = "The algorithm version of the encryption key is not supported by the financial institution (order types HIA, HSA and HCA) This error message is returned particularly when the process ID E001 is used which is invalid from schema version H003 on")]
        EBICS_KEYMGMT_UNSUPPORTED_VERSION_ENCRYPTION,

        [EBICSReturnCode(ErrorCode = "091204", ShortText = "The key length of the banktechnical signature key is not supported by the financial institution (order types INI and PUB or HCS) ")]
        EBICS_KEYMGMT_KEYLENGTH_ERROR_SIGNATURE,

        [EBICSReturnCode(ErrorCode = "091205", ShortText = "The key length of the authentication key is not supported by the financial institution (order types HIA, HSA, HCS and HCA)")]
        EBICS_KEYMGMT_KEYLENGTH_ERROR_AUTHENTICATION,

        [EBICSReturnCode(ErrorCode = "091206", ShortText = "The key length of the encryption key is not supported by the financial institution (order types HIA, HSA, HCS and HCA)")]
        EBICS_KEYMGMT_KEYLENGTH_ERROR_ENCRYPTION,

        [EBICSReturnCode(ErrorCode = "091207", ShortText = "The bank system does not support the evaluation of X.509 data (order types INI, HIA, HSA, PUB, HCA, HCS)")]
        EBICS_KEYMGMT_NO_X509_SUPPORT,

        [EBICSReturnCode(ErrorCode = "091208", ShortText = "certificate is not valid  because it has expired")]
        EBICS_X509_CERTIFICATE_EXPIRED,

        [EBICSReturnCode(ErrorCode = "091209", ShortText = "certificate is not valid because it is not yet in effect")]
        EBICS_X509_ERTIFICATE_NOT_VALID_YET,

        [EBICSReturnCode(ErrorCode = "091210", ShortText = "When verifying the certificate key usage, it has been detected that the certificate has not been issued for the current use. (only applies when key management order types are used) ")]
        EBICS_X509_WRONG_KEY_USAGE,

        [EBICSReturnCode(ErrorCode = "091211", ShortText = "When verifying the certificate algorithm, it has been detected that  the certificate has not been issued for the current use. (only applies when key management order types are used) ")]
        EBICS_X509_WRONG_ALGORITHM,

        [EBICSReturnCode(ErrorCode = "091212", ShortText = "Reserved for next version")]
        EBICS_X509_INVALID_THUMBPRINT,

        [EBICSReturnCode(ErrorCode = "091213", ShortText = "When verifying the certificate, it has been detected that the certificate trust list (CTL) is not valid because, for example, it has expired.")]
        EBICS_X509_CTL_INVALID,

        [EBICSReturnCode(ErrorCode = "091214", ShortText = "The chain cannot be verified due to an unknown certificate authority (CA)")]
        EBICS_X509_UNKNOWN_CERTIFICATE_AUTHORITY,

        [EBICSReturnCode(ErrorCode = "091215", ShortText = "Reserved for next version")]
        EBICS_X509_INVALID_POLICY,

        [EBICSReturnCode(ErrorCode = "091216", ShortText = "Reserved for next version")]
        EBICS_X509_INVALID_BASIC_CONSTRAINTS,

        [EBICSReturnCode(ErrorCode = "091217", ShortText = "With respect to certificates, the bank system only supports the evaluation of X.509 data ")]
        EBICS_ONLY_X509_SUPPORT,

        [EBICSReturnCode(ErrorCode = "091218", ShortText = "During the key management request, it has been detected that the key or certificate sent for authentication or for encryption is the same as the signature key/certificate  (INI, HIA, PUB, HCS,..)")]
        EBICS_KEYMGMT_DUPLICATE_KEY,

        [EBICSReturnCode(ErrorCode = "091219", ShortText = "The server is unable to match the certificate (ES key) with the previously declared information automatically.  ")]
        EBICS_CERTIFICATES_VALIDATION_ERROR,

        /// <summary>
        /// The 0913xx codes, the last group declared, cover checks on signatures, accounts, amounts
        /// and signers.
        /// </summary>
        [EBICSReturnCode(ErrorCode = "091301", ShortText = "Verification of the ES has failed In the case of asynchronouslyimplemented orders, the error can occur during preliminary verification.")]
        EBICS_SIGNATURE_VERIFICATION_FAILED,

        [EBICSReturnCode(ErrorCode = "091302", ShortText = "")]
        EBICS_ACCOUNT_AUTHORISATION_FAILED,

        [EBICSReturnCode(ErrorCode = "091303", ShortText = "Preliminary verification of the account amount limit has failed")]
        EBICS_AMOUNT_CHECK_FAILED,

        [EBICSReturnCode(ErrorCode = "091304", ShortText = "A signatory of the order in question is not a valid subscriber.")]
        EBICS_SIGNER_UNKNOWN,

        [EBICSReturnCode(ErrorCode = "091305", ShortText = "The state of a signatory in the order in question is not admissible. ")]
        EBICS_INVALID_SIGNER_STATE,

        /// <summary>
        /// Implicit value 67: Unknown is 0, and each of the 67 attributed members adds one in
        /// declaration order.
        /// </summary>
        [EBICSReturnCode(ErrorCode = "091306", ShortText = "The signatory has already signed the order on hand. ")]
        EBICS_DUPLICATE_SIGNATURE
    }
}
