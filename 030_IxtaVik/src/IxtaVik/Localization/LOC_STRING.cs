/*
 * Holds the program's fixed English interface texts as string constants and registers them, along
 * with the texts of several enums, with a localizer. Localize walks the fields of LOC_STRING by
 * reflection, reads each constant's value and hands it to an ObbenixLocalizer instance. Fields
 * whose names start with IDS_ are keyed by their own text; all others are keyed by the field name.
 * After the string pass, Localize runs LocalizeEnum over TzCommand, TzCommandError and
 * TzInvoiceStringAliases, and only the last of these gets a per-value callback. The class has no
 * mutable fields, and the localizer is created inside Localize, so all work happens within that
 * one call.
 */
using System;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

namespace IxtaVik
{
    /// <summary>
    /// Static class of public const String fields plus two methods. Localize casts every field
    /// value it enumerates to String, so a field of any other type would make that cast throw.
    /// Because these are C# constants, their values are copied into every calling assembly at
    /// compile time, so changing a text only reaches a caller after the caller is rebuilt.
    /// </summary>
    public static class LOC_STRING
    {
        #region DebtbookInvoice
        /// <summary>
        /// These four fields have no ID_ prefix, but Localize still keys them by field name, for
        /// example Localize("Fee", "Fee"). Debtor here and ID_DEBTOR below have the same text but
        /// are registered under the different keys "Debtor" and "ID_DEBTOR", so each can be given
        /// its own translation.
        /// </summary>
        public const String Fee = "Fee";
        public const String Debtor = "Debtor";
        public const String Creditor = "Creditor";
        public const String Folder = "Folder";

        #endregion

        /// <summary>
        /// The key is the exact field name with its mixed case, "ID_AccountAssignment", so renaming
        /// this field or any other non-IDS_ field changes the key it is registered under, even
        /// though the text stays the same.
        /// </summary>
        public const String ID_AccountAssignment = "Account assignment";
        /// <summary>
        /// Short generic captions and button labels. Each is registered as Localize(fieldName,
        /// text), for example Localize("ID_ERROR", "Error").
        /// </summary>
        public const String ID_ERROR = "Error";
        public const String ID_WARNING = "Warning";
        public const String ID_INFORMATION = "Information";
        public const String ID_SYNCHRONIZE = "Synchronize";
        public const String ID_MERGE = "Merge";
        public const String ID_CLOSE = "Close";
        public const String ID_PAGE = "Page";

        /// <summary>
        /// Action labels. ID_SAVE_FILE_AS ends with three literal dots, which are part of both the
        /// constant and the registered text.
        /// </summary>
        public const String ID_EXCEPTION = "Exception";
        public const String ID_RESET = "Reset";
        public const String ID_PRINT = "Print";
        public const String ID_SEND = "Send";
        public const String ID_APPLY = "Apply";
        public const String ID_SHOW = "Show";
        public const String ID_ACTIVATE = "Activate";
        public const String ID_CONFIRM = "Confirm";
        public const String ID_SAVE_FILE_AS = "Save file as...";
        public const String ID_SAVE_ALL_FILES = "Save all files";

        /// <summary>
        /// The angle brackets here are literal characters, not markup, and reach the localizer
        /// unchanged as part of the text "&lt;Empty&gt;".
        /// </summary>
        public const String ID_EMPTY = "<Empty>";

        /// <summary>
        /// ID_ALL_CLIENTS and ID_ALL_CLIENTS2 differ only by the surrounding angle brackets. They
        /// are separate fields and therefore separate keys, so changing one does not affect the
        /// other.
        /// </summary>
        public const String ID_ALL = "<All>";
        public const String ID_ALL_CLIENTS = "All clients";
        public const String ID_ALL_CLIENTS2 = "<All clients>";
        public const String ID_CLIENTS = "Clients";

        public const String ID_CUSTOM = "<Custom>";

        public const String ID_LAST_FY = "<Last>";

        public const String ID_FILTER = "Filter";
        public const String ID_CATEGORY = "Category";
        public const String ID_PROTECTION_DOMAIN = "Protection domain";

        public const String ID_NEW_CLIENT = "<New Client>";

        /// <summary>
        /// Composite format with {0} as the invoice's party name and {1} as the bank's party name.
        /// The {x} item is not a numeric index, so passing this text unchanged to String.Format
        /// would throw a FormatException. The same holds for every constant below that contains
        /// {x}.
        /// </summary>
        public const String ID_INVOICE_BANK_DIFFERENT_PARTY_NAME = "Invoice party name '{0}' is different to party name provided by bank '{1}'.{x}Do you want to update party?";
        public const String ID_PARTY_INSERTED_AUTOMATICALLY = "Party name inserted automatically";
        public const String ID_PARTY_CHANGED_AUTOMATICALLY = "Party name changed automatically";
        public const String ID_UPDATE_PARTY = "Update party";
        /// <summary>
        /// Status texts for file scanning and party or paymethod lookup. None of these contain
        /// format items, so they can be shown as they are.
        /// </summary>
        public const String ID_RECONCILIATION_CREATE_PAYMENT = "Create Payment";
        public const String ID_FILE_WAS_ADDED_SCAN = "File scan not started";
        public const String ID_SCAN_FILE_CANCELLED = "File scanning cancelled or an error exists";
        public const String ID_FILE_SCANNING_IN_PROGRESS = "File scanning: in progress";
        public const String ID_FILE_CANT_BE_RECOGNIZED_NOT_FOUND = "File scanning: No payslip or QR Code found";
        public const String ID_THERE_MORE_ONE_COMPATIBLE_PAYMETHODS = "There exist multiple paymethods with the same account number";
        public const String ID_SELECT_ONLY_ONE_PARTY = "Select a party";
        public const String ID_READY_TO_INVOICE_CREATION = "Ready for invoice creation";
        /// <summary>
        /// {0} is the party name, placed inside single quotes. This pattern recurs in the creditor
        /// and debtor found/not-found messages that follow.
        /// </summary>
        public const String ID_CREDITOR_0_FOUND_BUT_NO_PAYMETHODS = "Creditor '{0}' found, but no paymethod available";
        public const String ID_CREDITOR_0_NOT_FOUND_NOT_EXIST = "Creditor '{0}' not found";
        public const String ID_DEBTOR_0_FOUND_BUT_NO_PAYMETHODS = "Debtor '{0}' found, but no paymethod available";
        public const String ID_DEBTOR_0_NOT_FOUND_NOT_EXIST = "Debtor '{0}' not found";
        public const String ID_THERE_NO_PAYMETHODS = "No paymethods existing";
        /// <summary>
        /// The argument order follows the field name, not the order of the items in the text. For
        /// example, Format(text, "X1", "Inv 5", "P") gives "Inv 5 - Paymethod for IBAN 'X1' not
        /// found in party 'P'", because {1} comes first in the text.
        /// </summary>
        public const String ID_CANT_FIND_IBAN_PAYMETHOD_0_IN_1_FOR_PARTY_2 = "{1} - Paymethod for IBAN '{0}' not found in party '{2}'";
        /// <summary>
        /// {0} is the payslip value and {1} is the party name. Both are quoted in the resulting
        /// message.
        /// </summary>
        public const String ID_CANT_FIND_PAYSLIP_PAYMETHOD_0_FOR_PARTY_1 = "No paymethod for payslip '{0}' found in party '{1}'";
        public const String ID_RECOGNIZED_METADATA = "Recognized metadata";
        /// <summary>
        /// The text has two spaces after the first sentence. Those spaces belong to the constant
        /// and are registered as they are.
        /// </summary>
        public const String ID_PARTY_NOT_CONTAIN_IBAN_PAYMETHOD_DO_SAVE = "The pay method for the given party does not exist.  Would you like to add it?";
        /// <summary>
        /// Column header texts. Several of them, for example "Amount", share text with the SCANGRID
        /// and AccountingGrid columns, but each field is its own key, so translations can differ
        /// per grid.
        /// </summary>
        public const String ID_DOC_RETREIVER_FILENAME_COLUMN = "File name";
        public const String ID_DOC_RETREIVER_MODIFYDATE_COLUMN = "Modify date";
        public const String ID_DOC_RETREIVER_DOCTYPE_COLUMN = "Doc Type";
        public const String ID_DOC_RETREIVER_DOCNUM_COLUMN = "Doc#";
        public const String ID_DOC_RETREIVER_AMOUNT_COLUMN = "Amount";
        public const String ID_DOC_RETREIVER_FCAMOUNT_COLUMN = "FC Amount";
        public const String ID_DOC_RETREIVER_RATE_COLUMN = "Exchange Rate";
        public const String ID_DOC_RETREIVER_DEBACC_COLUMN = "Debit Account";
        public const String ID_DOC_RETREIVER_CREDACC_COLUMN = "Credit Account";
        public const String ID_DOC_RETREIVER_VAT_COLUMN = "VAT Code";
        public const String ID_DOC_RETREIVER_VATRATE_COLUMN = "VAT Rate";
        public const String ID_DOC_RETREIVER_TEXT_COLUMN = "Text";
        public const String ID_DOC_RETREIVER_FREE_COLUMN = "Free Code";
        public const String ID_DOC_RETREIVER_DOCDATE_COLUMN = "Doc Date";
        /// <summary>
        /// A single-letter abbreviation that sits beside the full word in ID_PAYTERM_DAYS. The
        /// lowercase "net" is kept in lowercase in the registered text.
        /// </summary>
        public const String ID_PAYTERM_DAYS_ABBR = "D";
        public const String ID_PAYTERM_DAYS = "Days";
        public const String ID_PAYTERM_NET = "net";

        /// <summary>
        /// Column headers for another grid. The texts repeat those of the DMSGRID group but are
        /// registered under different field-name keys.
        /// </summary>
        public const String ID_SCANGRID_COLUMN_PARTY = "Party Name";
        public const String ID_SCANGRID_COLUMN_CREDITOR_NAME = "Creditor Name";
        public const String ID_SCANGRID_COLUMN_DEBTOR_NAME = "Debtor Name";
        public const String ID_SCANGRID_COLUMN_AMOUNT = "Amount";
        public const String ID_SCANGRID_COLUMN_CURRENCY = "Currency";
        public const String ID_SCANGRID_COLUMN_INVDATE = "Invoice Date";
        public const String ID_SCANGRID_COLUMN_INFO = "Information";
        public const String ID_SCANGRID_COLUMN_META = "Metadata";

        /// <summary>
        /// {0} is the selected VAT rate and {1} is the rate read from the invoice. The variant
        /// without "Selected" below uses the same argument order.
        /// </summary>
        public const String ID_SEL_VAT_RATE_DOES_NOT_CORRESPOND = "Selected VAT Rate '{0}' does not correspond with VAT Rate '{1}' provided in Invoice. Would you like to continue?";
        public const String ID_VAT_RATE_DOES_NOT_CORRESPOND = "VAT Rate '{0}' does not correspond with VAT Rate '{1}' provided in Invoice";
        /// <summary>
        /// ID_ERROR012 joins {1} and {2} directly after the closing quote, with no separator. For
        /// example, Format(text, "x", " ", "y") gives "Error: 'x' y", so any spacing must come from
        /// the arguments.
        /// </summary>
        public const String ID_ERROR0 = "Error: '{0}'";
        public const String ID_ERROR012 = "Error: '{0}'{1}{2}";

        /// <summary>
        /// Four prompts that differ only in the verb. None of them have format items.
        /// </summary>
        public const String ID_CONTINUE_OR_STOP_UPLOAD = "Do you want to continue or stop uploading?";
        public const String ID_CONTINUE_OR_STOP_DOWNLOAD = "Do you want to continue or stop downloading?";
        public const String ID_CONTINUE_OR_STOP_DELETE = "Do you want to continue or stop deleting?";
        public const String ID_CONTINUE_OR_STOP_OPEN = "Do you want to continue or stop opening?";
        /// <summary>
        /// Uses the file-dialog filter form of description|pattern pairs. This one holds a single
        /// pair whose pattern *.* matches every file name.
        /// </summary>
        public const String ID_ALL_FILES_MASK = "All files|*.*";

        /// <summary>
        /// Context actions and column headers for a documents grid. All of them are plain texts
        /// keyed by field name.
        /// </summary>
        public const String ID_DOCSGRID_DELETE = "Delete";
        public const String ID_DOCSGRID_DOWNLOAD = "Download";
        public const String ID_DOCSGRID_OPEN = "Open";
        public const String ID_DOCSGRID_LINK = "Link";
        public const String ID_DOCSGRID_FILENAME = "File Name";
        public const String ID_DOCSGRID_MODIFYDATE = "Modify Date";
        public const String ID_DOCSGRID_EXTENSION = "Extension";
        public const String ID_DOCSGRID_ISMANDATE = "Is Mandate";

        /// <summary>
        /// Progress texts. The ones with a single document insert its name at {0} inside quotes,
        /// and the plural forms take no argument.
        /// </summary>
        public const String ID_DOCSGRID_CONVERT_DOC_FROM_PDF_TO_IMAGE = "Convert document '{0}' from pdf to image...";
        public const String ID_DOCSGRID_LINK_DOC = "Link document '{0}'...";
        public const String ID_DOCSGRID_LOAD_DOCS = "Load documents...";
        public const String ID_DOCSGRID_UPLOAD_DOCS = "Upload documents...";
        public const String ID_DOCSGRID_UPLOAD_DOC = "Upload document '{0}'...";
        public const String ID_DOCSGRID_DOWNLOAD_DOCS = "Download documents...";
        public const String ID_DOCSGRID_DOWNLOAD_DOC = "Download document '{0}'...";
        public const String ID_DOCSGRID_DELETE_DOCS = "Delete documents...";
        public const String ID_DOCSGRID_DELETE_DOC = "Delete document '{0}'...";
        public const String ID_DOCSGRID_TO_DELETE_DOCS = "Do you want to delete documents?";
        public const String ID_DOCSGRID_OPEN_DOCS = "Open documents...";
        public const String ID_DOCSGRID_OPEN_DOC = "Open document '{0}'...";
        public const String ID_DOCSGRID_CREATE_INVOICE = "Create invoice...";
        public const String ID_DOCSGRID_CREATE_TRANSACTION = "Create transaction...";
        public const String ID_DOCSGRID_SCAN_DOC = "Scan document '{0}'...";

        /// <summary>
        /// Client document texts. ID_CLIENT_NOT_HAVE_MANDATE_DOC begins with the quoted {0}, so the
        /// client name comes first in the sentence.
        /// </summary>
        public const String ID_MANAGE_CLIENT_DOCS = "Manage Client documents";
        public const String ID_UPLOAD_MANDATE_DOC = "Upload Mandate Document";
        public const String ID_OPEN_MANDATE_DOC = "Open Mandate Document";
        public const String ID_CLIENT_DOCUMENTS = "Client documents";
        public const String ID_CLIENT_NOT_HAVE_MANDATE_DOC = "'{0}' does not have Mandate document";

        public const String ID_DOCSCONTROL_UPLOAD = "Upload";
        public const String ID_DOCSCONTROL_REFRESH = "Refresh";

        /// <summary>
        /// Storage and release texts. None of these take format arguments.
        /// </summary>
        public const String ID_ALREADY_ACTIVE_CLIENT_STORAGE = "There is already active Client Storage. Do you want to deactivate it?";
        public const String ID_STORAGE_ALREADY_EXISTS = "Storage already exists";
        public const String ID_ADD_CLIENT_STORAGE = "Add Client Storage";
        public const String ID_NOT_ALLOWED_ADD_INVOICE_TO_SEND_PAYMENT_RUN = "It is not allowed to add invoice to sent Payment Run";
        public const String ID_INVOICE_AUTHORIZED_FOR_PAYMENT_DEFAULT_VALUE = "Activate Invoice authorization";
        public const String ID_RELEASE = "Release";
        public const String ID_RELEASE_INVOICES = "Release invoice(s)";
        public const String ID_UNRELEASE = "Unrelease";

        /// <summary>
        /// DMS grid column headers, including two reminder columns. These texts repeat those of the
        /// SCANGRID group but are keyed separately.
        /// </summary>
        public const String ID_DMSGRID_COLUMN_SCAN = "Scan";
        public const String ID_DMSGRID_COLUMN_DEBTOR = "Debtor";
        public const String ID_DMSGRID_COLUMN_CREDITOR = "Creditor";
        public const String ID_DMSGRID_COLUMN_TOTALAMOUNT = "Total Amount";
        public const String ID_DMSGRID_COLUMN_CURRENCY = "Currency";
        public const String ID_DMSGRID_COLUMN_INVDATE = "Invoice Date";
        public const String ID_DMSGRID_COLUMN_INFO = "Information";
        public const String ID_DMSGRID_COLUMN_META = "Metadata";
        public const String ID_DMSGRID_COLUMN_REMINDER = "Reminder";
        public const String ID_DMSGRID_COLUMN_REMINDER_LEVEL = "Reminder level";
        public const String ID_ACTIVATE_DOC_SCANNING = "Activate Doc scanning";

        /// <summary>
        /// Option labels with no format items.
        /// </summary>
        public const String ID_SHOW_ADDITIONAL_TEXT = "Show additional text";
        public const String ID_SHOW_DMS_FILTER = "Show DMS filter";
        public const String ID_DEEP_SCAN = "Deep scan";
        public const String ID_QUICK_SCAN = "Quick scan";

        /// <summary>
        /// {0} is the ignored payslip. In ID_PRITEREL_FIELD_NAME_DUPLICATION, {0} is the field name
        /// that appears twice.
        /// </summary>
        public const String ID_PAYSLIP_IGNORED_OPTION_ENABLED = "Payslip '{0}' ignored because ignore option is enabled";
        public const String ID_PRITEREL_FIELD_NAME_DUPLICATION = "Field name duplication: '{0}'";
        public const String ID_CREATE_TRANSACTIONS = "Create Transactions";

        public const String ID_ALREADY_CHECKED_OUT = "The document is used by another user";

        /// <summary>
        /// {0} is the rejected value and {1} is the cell. Both are quoted in the output.
        /// </summary>
        public const String ID_INVALID_VALUE_ON_CELL = "Invalid value '{0}' on cell '{1}'";
        public const String ID_INVALID_REFERENCE_NUMBER_WOULD_CHANGE = "Invalid Reference number. Would you like to change the reference number?";

        public const String ID_SYNCHRONIZE_ALL_REPORTS = "Synchronize all reports";

        /// <summary>
        /// Labels and prompts for key files. None of these take format arguments.
        /// </summary>
        public const String ID_ENABLE_ELECTRONIC_DISTRIBUTED_SIGNATURE = "Enable Electronic Distributed Signature";

        public const String ID_PLEASE_SELECT_PATH_TO_LOAD_PRIVATE_KEYS = "Please select a path to load your private keys";
        public const String ID_PLEASE_SELECT_PATH_TO_SAVE_PRIVATE_KEYS = "Please select a path to save your private keys";

        public const String ID_BANK_CONNECTION_TEMPLATE = "Bank Profile Template";
        /// <summary>
        /// {0} is placed inside literal parentheses at the end of the wizard title.
        /// </summary>
        public const String ID_BANK_SETTINGS_WIZARD = "Bank Settings Wizard - ({0})";
        public const String ID_SAVE_PRIVATE_KEY = "Save private key";
        public const String ID_SAVE_PUBLIC_KEY = "Save public key";
        public const String ID_CONNECT_NOT_SUCCESS = "Connect was not successful";
        /// <summary>
        /// HIA, INI and HPB are EBICS order type names and are kept as they are in the labels and
        /// failure messages.
        /// </summary>
        public const String ID_SEND_HIA = "Send HIA";
        public const String ID_SEND_HIA_FAILED = "Send HIA key was not successful";
        public const String ID_SEND_INI = "Send INI";
        public const String ID_SEND_INI_FAILED = "Send INI key was not successful";
        public const String ID_SEND_HPB = "Send HPB";
        public const String ID_RETREIVING_BANK_PUBLIC_KEYS_FAILED="Retreiving of bank public keys failed";
        public const String ID_BANK_AUTHENTICATION_KEY = "Bank Authentication Key";
        public const String ID_BANK_ENCRYPTION_KEY = "Bank Encryption Key";
        public const String ID_BANK_KEY_NOT_EQUAL_TEMPLATE = "Bank key are not equal to template";
        /// <summary>
        /// {0} is joined to the start of the text with no separator, and {x} splits the two
        /// sentences. Because of {x}, plain String.Format cannot be applied to this text unchanged.
        /// </summary>
        public const String ID_ACTIVATION_EBICS_KEYS_INFO = "{0}You must print your public keys and send them via post mail to your Financial Institute.{x}Activation is not required at this stage. Your Financial institute will inform you as soon as the activation on Bank side has taken place.";
        /// <summary>
        /// {0} is prepended directly to the sentence, with no space added by the constant.
        /// </summary>
        public const String ID_SFTP_KEYS_INFO = "{0}You may need to send public key to your bank. You can save them to file";
        public const String ID_PRINT_PREVIEW = "Print preview";
        public const String ID_ADD_SETTINGS = "Add settings";

        public const String ID_ONLINE_SERVICES_NOT_AVAILABLE = "Online services not available at the moment";

        /// <summary>
        /// Three description|pattern pairs for a file dialog: key files, certificate files and all
        /// files, in that order.
        /// </summary>
        public const String ID_KEY_DIALOG_FILTER = "Key file (*.key)|*.key|Certificate file (*.pfx)|*.pfx|All files (*.*)|*.*";
        /// <summary>
        /// Labels for the two bank connection kinds and their empty templates, each with a
        /// description entry.
        /// </summary>
        public const String ID_EBICS_BANK_SETTINGS = "EBICS Bank Settings";
        public const String ID_SFTP_BANK_SETTINGS = "SFTP Bank Settings";
        public const String ID_EMPTY_EBICS_TEMPLATE = "Empty EBICS Template";
        public const String ID_EMPTY_EBICS_TEMPLATE_DESCRIPTION = "Empty EBICS Template Description";
        public const String ID_EMPTY_SFTP_TEMPLATE = "Empty SFTP Template";
        public const String ID_EMPTY_SFTP_TEMPLATE_DESCRIPTION = "Empty SFTP Template Description";

        /// <summary>
        /// {0} is the database name. The started and completed forms take the same single argument.
        /// </summary>
        public const String ID_AUTOBACKUP_DB_STARTED = "AutoBackup database '{0}' ...";
        public const String ID_AUTOBACKUP_DB_COMPLETED = "AutoBackup database '{0}' completed";

        public const String ID_REFRESH_DOC_NUMS_CONTINUE_VALUATION = "Do you want to refresh document numbers and continue valuation?";

        /// <summary>
        /// Column or field captions. Note that ID_HAS_BA_WARNINGS and its two siblings have texts
        /// that do not echo their field names.
        /// </summary>
        public const String ID_UID = "UID";
        public const String ID_LEI = "LEI";
        public const String ID_HAS_BA_WARNINGS = "CS Accounts";
        public const String ID_HAS_EBICS_WARNINGS = "CS EBICS Profile";
        public const String ID_HAS_PM_WARNINGS = "CS Payment Methods";
        public const String ID_LEGALSEAT = "Legal seat";
        public const String ID_COMPANY_NAME = "Company name";
        public const String ID_STATUS = "Status";

        /// <summary>
        /// Texts about the online services and UID validation, with no format items.
        /// </summary>
        public const String ID_SEARCH_COMPANY = "Search company";
        public const String ID_CHECK_ONLINE_SERVICES_STATUS = "Check online services status";
        public const String ID_ONLINE_SERVICE_TURNED_OFF = "Online service are turned off, please contact your administrator";
        public const String ID_INVALID_UID = "Invalid UID";

        /// <summary>
        /// Load and save labels for three kinds of key. There are six entries, each with a distinct
        /// field-name key.
        /// </summary>
        public const String ID_LOAD_AUTH_KEY = "Load Authorization key";
        public const String ID_SAVE_AUTH_KEY = "Save Authorization key";
        public const String ID_LOAD_ENC_KEY = "Load Encryption key";
        public const String ID_SAVE_ENC_KEY = "Save Encryption key";
        public const String ID_LOAD_SIGN_KEY = "Load Signature key";
        public const String ID_SAVE_SIGN_KEY = "Save Signature key";

        /// <summary>
        /// Section captions. ID_BC_BANK_SETTINGS and ID_BANK_SETTINGS share the text "Bank
        /// settings" but are registered under separate keys.
        /// </summary>
        public const String ID_BC_USER_SETTINGS = "User settings";
        public const String ID_BC_BANK_SETTINGS = "Bank settings";
        public const String ID_BC_HIA_SETTINGS = "HIA/INI settings";
        public const String ID_BC_ORDER_TYPES = "Order types";
        public const String ID_BC_BANK_PUB_KEYS = "Bank public keys";
        public const String ID_BC_GENERAL = "General";
        public const String ID_BC_FOLDERS = "Folders";

        /// <summary>
        /// Key and file selection labels.
        /// </summary>
        public const String ID_AUTO_GENERATE_KEYS = "Automatically Generate Keys";
        public const String ID_SELECT_KEY_FILE = "Select Key";
        public const String ID_SELECT_FILE = "Select file";
        public const String ID_SAVE_KEY = "Save Key";

        public const String ID_OPERATION_TIMEOUT = "Operation timeout";

        /// <summary>
        /// {0} is the bank and {1} is the new specification, and {x} separates the two sentences.
        /// The caption below names ISO 20022 as the specification family.
        /// </summary>
        public const String ID_SPECIFICATION_MISMATCH = "It seems that payment order specification of bank '{0}' has been changed to '{1}'{x}Do you want to change it in MD Bank Accounts?";
        public const String ID_SPECIFICATION_MISMATCH_CAPTION = "ISO 20022 Specification Mismatch";
        public const String ID_MELROVIK_SERVICES = "Obbenix online services";
        /// <summary>
        /// Prompts about sharing settings and cancelling, plus a message with no format items that
        /// limits scanning to one file.
        /// </summary>
        public const String ID_SHARE_SYSTEM_SETTINGS_Q = "Do you agree to share system settings?";
        public const String ID_ABORT_COMMAND = "Abort command";
        public const String ID_SCAN_NOT_ACTIVATED_ONLY_ONE_ALLOWED = "Obbenix Scan is not activated. Only one file to scan allowed";

        /// <summary>
        /// Captions for type, scope and scheduling fields.
        /// </summary>
        public const String ID_DATA_TYPE = "Type";
        public const String ID_OBJECT_TYPE = "Object Type";
        public const String ID_CLASS = "Class";

        public const String ID_SCOPE = "Scope";
        public const String ID_HOURLY = "Hourly";
        public const String ID_ON_STARTUP = "On startup";
        public const String ID_SPECIFICATION = "Specification";
        public const String ID_SYNC_ONLINE = "Sync. settings";

        /// <summary>
        /// Short grid column captions.
        /// </summary>
        public const String ID_GRID_COL_INFO = "Info";
        public const String ID_GRID_COL_ALT_IBAN = "Alt. IBAN";

        /// <summary>
        /// Option labels.
        /// </summary>
        public const String ID_VAULTS = "Vaults";
        public const String ID_SEND_SYS_INFO = "Send system information";
        public const String ID_USE_ONLINE_SERVICES = "Use online services";
        public const String ID_SEND_KEYS_TO_BANK = "Send keys to bank";

        public const String ID_EINVOICE_FILETYPE = "File Type";

        /// <summary>
        /// ID_PARTY_MERGE has the same text as ID_MERGE but a separate key. The source and target
        /// texts end with a colon that is part of the constant.
        /// </summary>
        public const String ID_PARTY_MERGE = "Merge";
        public const String ID_PARTY_MERGE_SOURCE = "Source:";
        public const String ID_PARTY_MERGE_TARGET = "Target:";
        public const String ID_MSG_SELECT_PARTIES = "Select two or more parties to merge into one";
        public const String ID_MSG_WILL_BE = "All parties will be merged into selected party";

        /// <summary>
        /// Labels for an export with four statement kinds. Each text pairs an English name with an
        /// abbreviation after a slash.
        /// </summary>
        public const String ID_HRM2_EXPORT = "HRM2 Export";
        public const String ID_HRM2_BALANCE_SHEET = "Balance sheet";
        public const String ID_HRM2_IR = "Investment statement / IR";
        public const String ID_HRM2_ER = "Profit and loss statement / ER";
        public const String ID_HRM2_AGER = "Income statement classification / AG ER";
        public const String ID_HRM2_AGIR = "Investment statement classification / AG IR";
        public const String ID_HRM2_BTN_EXPORT = "Export";

        /// <summary>
        /// {0} is the party name and {1} is the UID, both quoted in the output.
        /// </summary>
        public const String ID_PARTY_UID_EXISTS_DO_OPEN = "Party '{0}' with uid '{1}' allready exists. Do you want open party?";
        public const String ID_USER_DROPPED_BECAUSE_LICENSE = "User dropped because licence has been changed";
        /// <summary>
        /// {0} is the mode text shown after "switched to".
        /// </summary>
        public const String ID_USER_DROPPED_BECAUSE_MODE_0 = "User dropped because Obbenix Server switched to {0}";
        public const String ID_DEMO_MODE = "Demo mode";
        public const String ID_LICENSE_MODE = "Licensed mode";

        /// <summary>
        /// ID_CAMT_FILES_FILTER holds two description|pattern pairs, *.xml first and then all
        /// files.
        /// </summary>
        public const String ID_OPEN_CAMT_FILE = "Open CAMT file";
        public const String ID_CAMT_FILES_FILTER = "CAMT files (*.xml)|*.xml|All files (*.*)|*.*";

        /// <summary>
        /// Synchronization status messages and the three source choices below, none with format
        /// items.
        /// </summary>
        public const String ID_NOTHING_TO_SYNC = "Nothing to synchronize";
        public const String ID_NO_LINKED_BA = "There is no linked bank account to this account";
        public const String ID_LINKED_BA_MORE_THAN_ONE = "There are multiple linked bank accounts to this account";

        public const String ID_SYNC_FROM_EXCEL_FILE = "From Excel file";
        public const String ID_SYNC_FROM_CAMT_FILE = "From Camt file";
        public const String ID_SYNC_FROM_BANK = "From Bank";

        /// <summary>
        /// ID_FORMACCSYNC_OPENDIALOGFILTER has a single description whose patterns are joined by
        /// semicolons, so all four spreadsheet extensions are matched by the first entry. A second
        /// pair matches all files.
        /// </summary>
        public const String ID_FORMACCSYNC_TEXT = "Accounting synchronization";
        public const String ID_FORMACCSYNC_OPENDIALOGTITLE = "Open excel statement file";
        public const String ID_FORMACCSYNC_OPENDIALOGFILTER = "Excel files|*.xlsx;*.xls;*.xlsm;*.csv|All files|*.*";
        /// <summary>
        /// These field names mix case, for example ID_FormAccSync_gbFile, and the key is that exact
        /// name. The trailing colons are part of the text.
        /// </summary>
        public const String ID_FormAccSync_gbFile = "File:";
        public const String ID_FormAccSync_gbSynchronization = "Synchronization:";
        public const String ID_FormAccSync_SyncPreview = "Sync preview";
        public const String ID_ACC_SYNC = "Accounting synchronization";

        /// <summary>
        /// Labels for standing orders and template invoices.
        /// </summary>
        public const String ID_HRM2 = "HRM2";
        public const String ID_STANDING_ORDER = "Standing Order";
        public const String ID_CM_STANDING_ORDER = "Standing Order, PayOff";
        public const String ID_PAY_OFF = "PayOff";
        public const String ID_SELECT_TEMPLATE_INVOICE = "Select template invoice";
        public const String ID_INVOICE_TEXT = "Invoice text";
        public const String ID_STANDING_ORDER_INVOICES = "Standing order invoices";
        public const String ID_DO_YOU_WANT_CHANGE_ORIGINAL_INVOICE = "Do you want to change the original invoice?";

        /// <summary>
        /// Labels for the migration dialog and its source, storage and conversion steps.
        /// </summary>
        public const String ID_SAGE_MIGRATION = "Migration";
        public const String ID_SAGE_MIGRATION_TITLE = "Migration from Sage";
        public const String ID_SAGE_MIGRATION_SOURCE = "Source";
        public const String ID_SAGE_MIGRATION_ADD_FOLDER = "Add Sage folder";
        public const String ID_SAGE_MIGRATION_INFO = "Please choose path(s) for Sage client(s)";
        public const String ID_SAGE_MIGRATION_DATA_STORAGE = "Data storage";

        public const String ID_SAGE_MIGRATION_MIGRATE = "Migrate";
        public const String ID_SAGE_MIGRATION_CONVERT = "Convert";
        public const String ID_SAGE_MIGRATION_VAT_CONVERSION = "Vat conversion";
        /// <summary>
        /// The text ends with a space after the colon, and that space is part of the constant and
        /// of the registered text.
        /// </summary>
        public const String ID_SAGE_MIGRATION_VAT_CONVERSION_FOR_PERIOD = "Vat period: ";

        /// <summary>
        /// The caption-named field holds the longer question, while the shorter field holds the
        /// title-like text. Each stays under its own key.
        /// </summary>
        public const String ID_SAGE_MIGRATION_ACCOUNT_CONVERTION = "Foreign currency nominal account conversion";
        public const String ID_SAGE_MIGRATION_ACCOUNT_CONVERTION_CAPTION = "Some nominal accounts are in foreign currency. Do you want to convert them to key currency?";

        public const String ID_SAGE_MIGRATION_IMPORT = "Import";
        /// <summary>
        /// {0} is the item being imported in the started, completed and error texts.
        /// ID_SAGE_MIGRATION_IMPORT_ROWS takes {0} as the item and {1} as the row count, and the
        /// error text takes {1} as the error message.
        /// </summary>
        public const String ID_SAGE_MIGRATION_IMPORT_STARTED = "'{0}' - Import started ...";
        public const String ID_SAGE_MIGRATION_IMPORT_ROWS = "Import {0}: {1} Row(s)";
        public const String ID_SAGE_MIGRATION_IMPORT_MSG = "";
        public const String ID_SAGE_MIGRATION_IMPORT_COMPLETED = "'{0}' - Import completed";
        public const String ID_SAGE_MIGRATION_IMPORT_ERROR = "'{0}' - Import error: {1}";

        /// <summary>
        /// Path labels and the log-opening action.
        /// </summary>
        public const String ID_SAGE_MIGRATION_PATH = "Sage path";
        public const String ID_SAGE_MIGRATION_DS_PATH = "Dataset path";
        public const String ID_SAGE_MIGRATION_LOG_PATH = "Log path";
        public const String ID_SAGE_MIGRATION_LOG_OPEN = "Open log file";

        /// <summary>
        /// {0} leads each outcome message, which differ only in their closing words.
        /// </summary>
        public const String ID_SAGE_MIGRATION_OK = "'{0}' - Migration successfully completed";
        public const String ID_SAGE_MIGRATION_WARNINGS = "'{0}' - Migration completed with warnings";
        public const String ID_SAGE_MIGRATION_ERRORS = "'{0}' - Migration completed with errors";

        /// <summary>
        /// The escaped quotes produce literal double-quote characters around Barcode in the stored
        /// text.
        /// </summary>
        public const String ID_SAGE_MIGRATION_MIGRATE_USER_TO_BARCODE = "Add the username of the last editor to the \"Barcode\" field.";

        /// <summary>
        /// {0} is the newly assigned transaction number.
        /// </summary>
        public const String ID_SAGE_MIGRATION_TRANSACTION_NUMBER_ASSIGNED = "Tranaction with DocNum = 0 detected. New number assigned: {0}";

        /// <summary>
        /// The angle brackets in "&lt;Ignore&gt;" are literal, and the tooltip below holds the
        /// longer wording.
        /// </summary>
        public const String ID_IGNORE = "<Ignore>";
        public const String ID_IGNORE_TOOLTIP = "Ignore Vat";
        public const String ID_SAGE_VAT = "Sage Vat";
        public const String ID_OBBENIX_VAT = "Obbenix Vat";

        /// <summary>
        /// Captions for the migration log, parsing status, migrator and notification columns, none
        /// with format items.
        /// </summary>
        public const String ID_SAGE_MIGRATION_LOG = "Migration Log";

        public const String ID_SAGE_MIGRATION_PARSING_STARTED = "Migration parsing started";
        public const String ID_SAGE_MIGRATION_PARSING_COMPLETED = "Migration parsing completed";
        public const String ID_SAGE_MIGRATION_PARSING_CANCELLED = "Migration parsing cancelled";

        public const String ID_SAGE_MIGRATOR = "Migrator";

        public const String ID_NOTIFICATION_TIME = "Time";
        public const String ID_NOTIFICATION_SOURCE = "Source";
        public const String ID_NOTIFICATION_MESSAGE = "Message";

        public const String ID_SAGE_SOURCE = "Sage";

        /// <summary>
        /// {0} is the item being parsed or processed. The "..." and "completed" forms take the same
        /// argument.
        /// </summary>
        public const String ID_SAGE_PARSE = "Parse {0} ...";
        public const String ID_SAGE_PARSE_COMPLETED = "Parse {0} completed";

        public const String ID_SAGE_PROCESSING = "Processing {0} ...";
        public const String ID_SAGE_PROCESSING_COMPLETED = "Processing {0} completed";

        public const String ID_SAGE_VAT_CONVERT_MENUITEM = "Load Conversion File";

        /// <summary>
        /// ID_SAGE_VAT_ACC_NOT_FOUND takes {0} as the VAT code and {1} as the account code.
        /// </summary>
        public const String ID_SAGE_VAT_CODE_NOT_FOUND = "Vat code {0} not found";
        public const String ID_SAGE_VAT_ACC_NOT_FOUND = "Sage account was not found for vat with code: {0}, account code: {1}";

        /// <summary>
        /// Captions for the target client selection.
        /// </summary>
        public const String ID_SAGE_MIGRATION_GB_TARGET_CLIENT = "Target Client";
        public const String ID_SAGE_MIGRATION_LBL_TARGET_CLIENT = "Client";

        /// <summary>
        /// Log messages in which {0} is a code or name.
        /// ID_COMPARE_ITEM_NOT_FOUND_0CODE_1COMPARECODE and
        /// ID_COA_ITEM_KEYID_SKIPPED_UNSUPPORTED_1TYPE also take {1}, as their names indicate.
        /// </summary>
        public const String ID_COA_0NAME_CANNOT_PARSED_IGNORED = "Sage COA {0} cannot be parsed and therefore ignored";
        public const String ID_COUNTER_WITH_0CODE_NOT_FOUND = "Sage Counter with code: {0} was not found";
        public const String ID_COMPARE_ITEM_NOT_FOUND_0CODE_1COMPARECODE = "Sage compare item was not found for coa item code: {0}, compare code: {1}";

        public const String ID_KONTO_0CODE_NOT_FOUND = "Konto {0} not found in Sage COA";
        public const String ID_CAN_FOUND_PARENT_KONTO_0CODE = "Can not found parent group for Sage konto {0}";
        public const String ID_KONTO_0CODE_NOT_EXIST = "Sage konto {0} not exist";
        public const String ID_COA_ITEM_CREATED_FOR_ACCOUNT_0CODE = "Coa item was created for account {0}";
        public const String ID_COST_CENTER_UNKNOWN_CODE_CREATED = "Cost center with code {0} was created because it was not found in Sage.";
        public const String ID_COA_ITEM_KEYID_SKIPPED_UNSUPPORTED_1TYPE = "COA element {0} skipped, due to unsupported type {1}";
        
        /// <summary>
        /// {0} is the account and {1} is the type that cannot be mapped. In
        /// ID_KONTO_CURRENCY_CHANGED_TO_KEY_CURRENCY, {1} is the original currency.
        /// </summary>
        public const String ID_KONTO_0CODE_CANT_LOADED = "Konto {0} can not be loaded in importStruktur";
        public const String ID_KONTO_0CODE_IGNORED_CANT_MAPPED_1TYPE = "Konto {0} is ignored because typ cannot be mapped to account type: {1}";
        public const String ID_KONTO_CURRENCY_CHANGED_TO_KEY_CURRENCY = "Nomianl account {0} currency {1} has been changed to key currency";

        /// <summary>
        /// {0} is the invoice number. The party and payterm variants add {1} for the missing
        /// reference.
        /// </summary>
        public const String ID_CANT_FIND_PARTY_FOR_INVOICE_0FREEINVNUM_1PKNR = "Can't find party for invoice: {0}, party pkNr: {1}";
        public const String ID_CANT_FIND_PAYTERM_FOR_INVOICE_0FREEINVNUM_1PAYTERM = "Can't find payment term for invoice: {0}, payterm: {1}";
        public const String ID_CANT_FIND_PAYMETHOD_FOR_INVOICE = "Can't find paymethod for invoice: {0}";

        /// <summary>
        /// Three arguments, {0} to {2}. The square brackets and the equals signs around them are
        /// literal text, not format syntax.
        /// </summary>
        public const String ID_PK_OBJ_NOT_EXIST_LINK_TO_ADDRESSE_0ADDRESSID = "PK [{0}] object [pk.PKNr = {1}] has link to not existing object Adresse [pk.AdressID = {2}]";
        public const String ID_PK_OBJ_NOT_EXIST_LINK_TO_BANK_ACCOUNT = "PK [{0}] object [pk.PKNr = {1}] has link to not existing object Bankstamm [pk.BankNr = {2}]";

        /// <summary>
        /// {0} is the document number inside literal square brackets. The second text has two
        /// spaces before "has", and those spaces are stored as they are.
        /// </summary>
        public const String ID_PAYMENT_TRANSACTION_HAS_NO_LINK_TO_INVOICES = "Payment transaction [docNum = {0}] has no link to invoices";
        public const String ID_PAYMENT_TRANSACTION_HAS_LINK_TO_PAYABLES_AND_RECEIVABLES_INVOICES = "Payment transaction [docNum = {0}]  has link to receivables and payables invoices";

        /// <summary>
        /// The leading segment between the two '#' characters is part of the constant and is passed
        /// to the localizer as it is, together with the rest of the text.
        /// </summary>
        public const String ID_SAGE_VALIDATE_BALANCES = "#AFCA0B#Validate account balances";
        public const String ID_SAGE_VALIDATE_RECEIVABLES = "#AFCA0B#Validate receivables";
        public const String ID_SAGE_VALIDATE_PAYABLES = "#AFCA0B#Validate payables";

        /// <summary>
        /// Caption for the validation step.
        /// </summary>
        public const String ID_SAGE_VALIDATOR = "Validator";

        /// <summary>
        /// {0} is the account code, {1} is the balance from the migration source and {2} is the
        /// balance after import.
        /// </summary>
        public const String ID_ACC_CODE0_SAGE_BALANCE1_OBBENIX_BALANCE2 = "Account code: {0}, Sage balance: {1}, Obbenix balance: {2}";
        public const String ID_ACC_CODE0_NOT_FOUND = "Account code: {0}, not found in Obbenix";
        /// <summary>
        /// Uses the same literal '#' prefix as the validation texts above.
        /// </summary>
        public const String ID_SAGE_VALIDATE_BALANCES_OK = "#AFCA0B#Accounts balances validated successfully";

        public const String ID_SAGE_VALIDATE_INVOICES_OK = "#AFCA0B#Invoice balances validated successfully";

        /// <summary>
        /// {0} is the document number, {1} is the balance amount and {2} is the VAT amount. The
        /// rule stated in the text is that the two amounts must be equal.
        /// </summary>
        public const String ID_SAGE_AMOUNT_MUST_BE_EQUAL_100_VAT_POSTING_0BELEGNR_1AMOUNT_2VATAMOUNT = "Sage 100% VAT Transaction: BelegNr = {0} shows a difference between balance and VAT amount, but must be equal. Balance amount = {1}, VAT Amount = {2}";
        /// <summary>
        /// Four arguments: {0} is the document, {1} is the source account, {2} is the VAT code and
        /// {3} is the target account.
        /// </summary>
        public const String ID_SAGE_100_VAT_POSTING_ACCOUNT_CHANGED = "Sage 100% VAT Transaction: BelegNr = {0} amount has been applied from account {1} to vat {2} account {3}";

        /// <summary>
        /// Message with no format items.
        /// </summary>
        public const String ID_SAGE_VALIDATOR_TARGET_NO_MASTER_COA = "Obbenix client has no master COA";

        /// <summary>
        /// {0} is the invoice free number, and {1} and {2} are the two balances, in the same order
        /// as ID_ACC_CODE0_SAGE_BALANCE1_OBBENIX_BALANCE2.
        /// </summary>
        public const String ID_INVOICE_NUMBER_SAGE0_BALANCE1_OBBENIX_BALANCE2 = "Invoice free number: {0}, Sage balance: {1}, Obbenix balance: {2}";
        public const String ID_INVOICE_NUMBER_NOT_FOUND = "Invoice free number: {0}, not found in Obbenix";

        /// <summary>
        /// Context menu labels for VAT inclusive or exclusive.
        /// </summary>
        public const String ID_SET_VAT_INCLUSIVE = "Set Vat Inclusive";
        public const String ID_SET_VAT_EXCLUSIVE = "Set Vat Exclusive";

        /// <summary>
        /// ID_DEBIT and ID_CREDIT repeat the AccountingGrid texts under separate keys. ID_DEBTOR
        /// and ID_CREDITOR repeat the bare Debtor and Creditor fields in the same way.
        /// </summary>
        public const String ID_DEBIT = "Debit";
        public const String ID_CREDIT = "Credit";

        public const String ID_DEBTOR = "Debtor";
        public const String ID_CREDITOR = "Creditor";

        /// <summary>
        /// Version labels for the EBICS protocol.
        /// </summary>
        public const String ID_EBICS_25 = "EBICS 2.5";
        public const String ID_EBICS_30 = "EBICS 3.0";

        /// <summary>
        /// Parameter captions. The ISO 20022 message names pain.001, pain.008, pain.002, camt.053
        /// and camt.054 below are kept as they are, with a leading capital.
        /// </summary>
        public const String ID_SERVICE_NAME = "Service name";
        public const String ID_SERVICE_SCOPE = "Service scope";
        public const String ID_SERVICE_OPTION = "Service option";
        public const String ID_MESSAGE_NAME = "Message name";
        public const String ID_MESSAGE_VERSION = "Message version";
        public const String ID_CONTAINER = "Container";
        public const String ID_ORDER_TYPE = "Order type";
        public const String ID_PAIN_001 = "Pain.001";
        public const String ID_PAIN_008 = "Pain.008";
        public const String ID_PAIN_002 = "Pain.002";
        public const String ID_CAMT_053 = "Camt.053";
        public const String ID_CAMT_054 = "Camt.054";

        /// <summary>
        /// Labels for actions that detect parameters and update keys.
        /// </summary>
        public const String ID_AUTODETECT_PARAMETERS = "Automatically detect parameters";
        public const String ID_UPDATEKEYS = "Update Keys";

        /// <summary>
        /// Tooltips that tell the user to use the context menu on the cell.
        /// </summary>
        public const String ID_CLICK_ON_THIS_CELL_INCL_EXCL = "Click on this cell and call the context menu to change inclusive / exclusive";
        public const String ID_CLICK_ON_THIS_CELL_DEB_CRE = "Click on this cell and call the context menu to change debit / credit";
        public const String ID_VAT_CONTROL_DISPLAYNAME = "Display name";

        /// <summary>
        /// {0} is the subject of the certificates and {1} is the number of days left. The expired
        /// variant takes only {0}.
        /// </summary>
        public const String ID_UPDATE_CERTIFICATE = "Update certificate";
        public const String ID_CERTIFICATES_EXPIRE_IN_X_DAYS = "Certificates of {0} expire in {1} days. Do you want to update your certificates?";
        public const String ID_CERTIFICATES_EXPIRED = "Certificates of {0} expired. Do you want to update your certificates?";

        /// <summary>
        /// Captions for storage and service columns.
        /// </summary>
        public const String ID_CLIENTSGRID_DMS = "DMS";
        public const String ID_CLIENTSGRID_TORDAVO = "Obbenix Scan";
        public const String ID_CLIENTSGRID_TOPALARCHIVE = "Obbenix Archive";
        public const String ID_CLIENTSGRID_DOCUWARELIGHT = "Docuware Light";
        public const String ID_CLIENTSGRID_EINVOICE = "E Invoice";

        /// <summary>
        /// Dialog titles for editing and adding a posting.
        /// </summary>
        public const String ID_POSTINGSGRID_EDIT_POSTING = "Edit posting";
        public const String ID_POSTINGSGRID_ADD_POSTING = "Add posting";

        /// <summary>
        /// Texts for certificate renewal and key acceptance.
        /// </summary>
        public const String ID_PROPOSAL_PAYMENT_RUN = "Proposal payment run";
        public const String ID_YOUR_KEY_ACCEPTED = "Your key have been accepted by the bank";
        public const String ID_CREATE_NEW_CERTIFICATE = "Create new certificate by Obbenix Financial accounting";
        public const String ID_ADD_CERTIFICATE_CREATED = "Add certificate created in 3rd. party application";
        public const String ID_CERTIFICATE_UPDATE = "Certificate update";
        public const String ID_EBICS_PROFILE = "Ebics profile";
        public const String ID_ADD_CREATE_NEW_CETIFICATE = "Add/Create new certificate";
        public const String ID_SELECT_CERTIFICATE = "Select certificate";
        public const String ID_SAVE_KEYS = "Save Keys";

        /// <summary>
        /// CAMT settings captions. The account labels end with a colon that is part of the text.
        /// </summary>
        public const String ID_CAMT_REF_SETTINGS = "CAMT Reference Settings";
        public const String ID_CAMT_DEF_ACCOUNTS = "CAMT Default Accounts";
        public const String ID_CAMT_TEXT_SETTINGS = "CAMT Text Settings";
        public const String ID_CAMT_KASSE_ACC = "Kasse:";
        public const String ID_CAMT_COST_ACC = "Cost Account:";
        public const String ID_CAMT_REVENUE_ACC = "Revenue Account:";

        /// <summary>
        /// Caption with no format items.
        /// </summary>
        public const String ID_LICENSE_INITIALIZATION = "License initialization";

        /// <summary>
        /// ID_REF_USE_INFO holds two \n escapes, so the stored text has three lines.
        /// ID_DELETE_ROW_ASSOCIATED_FILE has a comma before "will", which is stored as it is.
        /// </summary>
        public const String ID_FILTER_BY_CELL = "Filter by cell";
        public const String ID_TOLERANCE_DAYS = "Tolerance days";
        public const String ID_REF_NUM_FOR_SELECTION = "Ref number for selection";
        public const String ID_DELETE_ROW_ASSOCIATED_FILE = "Deletion of this row, will also delete the associated file. Would you like to delete the file?";
        public const String ID_REF_USE_INFO = "Copy and Paste a Reference number into that Field.\nThen select the numbers indicating the Invoice No.resp.Adr.No.position and press apply.\nThe respective positions will be applied.";
        public const String ID_KEY_CURR = "Key.Cur.";
        public const String ID_TO_PAY_KC = "To pay KC";

        /// <summary>
        /// Bank settings captions. The trailing " A" on several of these texts is part of each
        /// constant and is registered as it is.
        /// </summary>
        public const String ID_BANK_SETTINGS = "Bank settings";
        public const String ID_ISO_SPEC_CREDIT_TRANSFER = "ISO Specification Credit Transfer A";
        public const String ID_ISO_SPEC_CASH_MANAGEMENT = "ISO Specification Cash Management A";
        public const String ID_ISO_SPEC_DIRECT_DEBIT = "ISO Specification Direct Debit";
        public const String ID_SYNC_WITH_SERVICE = "Sync.with Service A";

        /// <summary>
        /// Uses the same trailing " A" as the group above, after the CAMT message name.
        /// </summary>
        public const String ID_CAMT53_ASSIGN_TEXT_TO_TRAN_TEXT = "CAMT.053 assign text to transaction text A";
        public const String ID_CAMT54_ASSIGN_TEXT_TO_TRAN_TEXT = "CAMT.054 assign text to transaction text A";
        public const String ID_ADDITIONAL_TEXT_INFO = "Additional Text Info A";

        /// <summary>
        /// Prompts about pending changes.
        /// </summary>
        public const String ID_PLEASE_APPLY_CHANGES = "Please press button to apply changes";
        public const String ID_CHANGES_WILL_BE_LOST = "Your changes will be lost. Would you like to apply changes?";

        /// <summary>
        /// View captions.
        /// </summary>
        public const String ID_CAMT_VIEW = "Camt view";
        public const String ID_ACC_SYNC_VIEW = "Account sync view";

        public const String ID_VIEW_MODE = "View mode";

        public const String ID_REMITTANCE_INFO = "Remmitance Info";

        /// <summary>
        /// Party choice prompts and options.
        /// </summary>
        public const String ID_PLEASE_CHOOSE_PARTY = "Please choose party";
        public const String ID_PLEASE_CHOOSE_PARTY_PAYMETHOD = "Please choose party paymethod";
        public const String ID_PLEASE_THE_REQUIRED_OPTION = "Please the required Option";
        public const String ID_CHOOSE_EXISTING_PARTY = "Choose existing Party";
        public const String ID_CREATE_NEW_PARTY = "Create new Party";

        /// <summary>
        /// Column headers for the accounting grid. Names in the form ID_AccountingGrid_X are keyed
        /// as written, and ID_AccountingGrid_IsDebtorPayment carries the text "Posting Advice",
        /// which does not match its name.
        /// </summary>
        public const String ID_AccountingGrid_AccountCode = "Account code";
        public const String ID_AccountingGrid_VatCode = "Vat code";
        public const String ID_AccountingGrid_Text = "Text";
        public const String ID_AccountingGrid_Debit = "Debit";
        public const String ID_AccountingGrid_Credit = "Credit";
        public const String ID_AccountingGrid_FcAmount = "Amount FC";
        public const String ID_AccountingGrid_Amount = "Amount";
        public const String ID_AccountingGrid_Balance = "Balance";
        public const String ID_AccountingGrid_Status = "Status";
        public const String ID_AccountingGrid_PartyName = "Party name";
        public const String ID_AccountingGrid_Date = "Date";
        public const String ID_AccountingGrid_DocNum = "Doc num";
        public const String ID_AccountingGrid_FcDebit = "Debit FC";
        public const String ID_AccountingGrid_FcCredit = "Credit FC";
        public const String ID_AccountingGrid_IsDebit = "Is debit";
        public const String ID_AccountingGrid_CurrencyCode = "Currency code";
        public const String ID_AccountingGrid_ExchangeRate = "Exchange rate";
        public const String ID_AccountingGrid_PostingErrors = "Posting errors";
        public const String ID_AccountingGrid_IsValid = "Is valid";
        public const String ID_AccountingGrid_PostingId = "Posting Id";
        public const String ID_AccountingGrid_TransactionId = "Transaction Id";
        public const String ID_AccountingGrid_ReferenceNumber = "Reference number";
        public const String ID_AccountingGrid_Ignore = "Ignore";
        public const String ID_AccountingGrid_PersonRole = "Person role";
        public const String ID_AccountingGrid_ValueDate = "Value date";
        public const String ID_AccountingGrid_FcBalance = "Balance FC";
        public const String ID_AccountingGrid_AdditionalInfo = "Additional info";
        public const String ID_AccountingGrid_IsDebtorPayment = "Posting Advice";

        /// <summary>
        /// Each setting has an _INFO explanation paired with a short label.
        /// </summary>
        public const String ID_RECONCILIATION_WITHOUT_SUBLEDGERS_INFO = "Activate this setting if you use account reconciliation without subledgers";
        public const String ID_RECONCILIATION_WITHOUT_SUBLEDGERS = "Reconciliation without sub ledgers";
        public const String ID_RECONCILIATION_CHECKING_FOR_BOOKING_DATE_INFO = "Activate, when checking for booking date. Inactivate, when checking for value date.";
        public const String ID_RECONCILIATION_CHECKING_FOR_BOOKING_DATE = "Reconciliation checking for booking date";

        /// <summary>
        /// Activation labels and captions.
        /// </summary>
        public const String ID_ACTIVATE_INBOX = "Activate Inbox";
        public const String ID_ACTIVATE_SCAN = "Activate Scan";
        public const String ID_INBOX = "Inbox";
        public const String ID_SCAN = "Scan";
        public const String ID_MASKS = "Masks";

        public const String ID_REMINDER = "Reminder";

        public const String ID_ESR_NO_SUPPORT_AFTER_WARNING = "The Swiss financial sector has decided to cancel support for red and orange payment products (ES/ESR) by 30. September 2022. Red and orange payment products will not be processed after this date";
        public const String ID_ESR_NO_SUPPORT_NOW_ERROR = "The Swiss financial sector does not support red and orange payment products (ES/ESR) anymore. Please remove such payments.";
        /// <summary>
        /// Checkbox label with no format items.
        /// </summary>
        public const String ID_DONT_SHOW_AGAIN = "Don't show again";

        /// <summary>
        /// Captions for the fields used to match and identify.
        /// </summary>
        public const String ID_SEARCH_PATTERN = "Search Pattern";
        public const String ID_ID_FIELD = "Id Field";

        /// <summary>
        /// DMS storage messages. None of these take format arguments.
        /// </summary>
        public const String ID_SUCH_STORAGE_NOT_SUPPORTED_FOR_DMS = "Such storage is not supported for selected DMS";

        public const String ID_CURRENT_STORAGE_NOT_SUPPORTED_THIS_FUNCTION = "Current DMS storage is not supported this function";
        public const String ID_DUPLICATED_DOCUMENT_DELETED = "Duplicated document deleted";
        public const String ID_DMS_STORAGE_HAS_LINKED_DOCUMENTS = "Target storage already has linked documents";
        public const String ID_DO_YOU_WANT_REMOVE_THEM = "Do you want to remove them?";
        public const String ID_DMS_STORAGE_HAS_DUPLICATED_DOCUMENTS = "Source storage has duplicated documents";
        /// <summary>
        /// Two captions and a status message.
        /// </summary>
        public const String ID_DISCOUNT_DUE_DATE = "Discount Due Date";
        public const String ID_TENANT_NAME = "Tenant Name";
        public const String ID_BANK_SYNCHRONIZATION_STARTED = "Bank synchronization started";

        /// <summary>
        /// Messages for the password, request and bank sync status. ID_EXCEPTION_0 and
        /// ID_UNHANDLED_EXCEPTION_0 put the exception text at {0}.
        /// </summary>
        public const String ID_WRONG_PASSWORD = "Wrong password";
        public const String ID_PASSWORD_HAS_NOT_BEED_ENTERED = "Password has not beed entered";
        public const String ID_EXCEPTION_0 = "Exception: {0}";
        public const String ID_UNHANDLED_EXCEPTION_0 = "Unhandled Exception: {0}";
        public const String ID_SETTINGS_ARE_EMPTY = "Settings are empty";
        public const String ID_REQUEST_HAS_BEEN_CANCELED = "Request has been canceled";
        /// <summary>
        /// {0} is the settings name in the first text and the number of reports in
        /// ID_LOADED_0_REPORTS.
        /// </summary>
        public const String ID_CURRENT_BANK_CONNECTION_SETTINGS_NAME0 = "Current bank connection settings Name: {0}";
        public const String ID_REQUESTING_REPORTS = "Requesting reports";
        public const String ID_LOADED_0_REPORTS = "Loaded {0} reports";
        public const String ID_NO_REPORTS_AVAILABLE = "No reports available";
        public const String ID_BANK_SYNCHRONIZATION_COMPLETED = "Bank synchronization completed";
        public const String ID_BANK_SYNCHRONIZATION_CANCELLED = "Bank synchronization cancelled";
        public const String ID_FILE_SYNCHRONIZATION_STARTED = "File synchronization started";
        public const String ID_FILE_SYNCHRONIZATION_COMPLETED = "File synchronization completed";
        /// <summary>
        /// {0} is the statements file, placed inside quotes.
        /// </summary>
        public const String ID_INVALID_STATEMENTS_FILE0 = "Invalid statements file: '{0}'";
        public const String ID_NO_DOCUMENTS_FOUND = "No documents found";


        /// <summary>
        /// Payment order validation texts. None of these three take format arguments, and "RFxxx"
        /// is literal text.
        /// </summary>
        public const String ID_CANT_GENERATE_PAIN_MULTI_SPECS_PLEASE_CHECK = "A payment order can be created based on different specifications (e.g. SPS2020, SPS2022, etc.). Please check your bank accounts.";
        public const String ID_PAYMENT_ORDER_NOT_QR_REFERENCE_WITH_QR_IBAN = "QR Reference does not match with QR-IBAN Number. Please add a valid QR Reference.";
        public const String ID_PAYMENT_ORDER_QR_REFERENCE_WITH_NOT_QR_IBAN = "Creditor Reference does not match with IBAN Number. Please add a valid Creditor Reference (RFxxx).";

        /// <summary>
        /// Rules for instant payments as stated in these texts: types may not be mixed, only CHF,
        /// only IBAN or QR-IBAN, and the same bank account.
        /// </summary>
        public const String ID_PAYMENT_ORDER_SHOULD_NOT_CONTAIN_ISNTANT_AND_NON_INSTANT = "A payment order must be of the same type. Payment runs for instant payments and standard payments may not be mixed";
        public const String ID_PAYMENT_RUN_INSTANT_PAYMENT_MUST_BE_CHF = "Instant Payments may only contain CHF invoices";
        public const String ID_PAYMENT_RUN_INSTANT_PAYMENT_MUST_BE_IBAN = "Only invoices with IBAN/QR-IBAN may be used for instant payments";
        /// <summary>
        /// {0} is the payment limit, placed after the literal currency code.
        /// </summary>
        public const String ID_PAYMENT_RUN_TOTAL_AMOUNT_IS_HIGHER_THAT_ALLOWED = "The payment limit of CHF {0} for instant payments was exceeded";
        public const String ID_PAYMENT_ORDER_BATCH_BOOKING_NOT_ALLOWED = "Batch bookings for Instant Payments are not supported by this financial institut";
        public const String ID_PAYMENT_ORDER_INSTANT_PAYMENT_NOT_ALLOWED = "Instant Payments are not supported by this financial institut";
        /// <summary>
        /// This field has no ID_ prefix. Localize only tests for IDS_, so it is still keyed by its
        /// full field name.
        /// </summary>
        public const String PAYMENT_RUN_INSTANT_PAYMENT_MUST_BE_TO_SAME_BANK = "If several payments are made as instant payments in one payment run, this must be done via the same bank account. Please select a bank account";

        

        /// <summary>
        /// ID_STANDARD_PAYMENT and ID_EXPORT_STANDARD share the text "Standard" but are separate
        /// keys.
        /// </summary>
        public const String ID_INSTANT_PAYMENT = "Instant payment";
        public const String ID_STANDARD_PAYMENT = "Standard";

        /// <summary>
        /// Dialog captions for payment orders.
        /// </summary>
        public const String ID_CREATE_PAYMENT_ORDER = "Create payment order";
        public const String ID_PAYMENT_ORDER_SETTINGS_GENERAL = "Payment types";
        public const String ID_PAYMENT_ORDER_SETTINGS_ADDITIONAL = "Additional Settings";
        public const String ID_PAYMENT_ORDER_SETTINGS_CHARGE_BEARER = "Charge bearer";
        public const String ID_PAYMENT_ORDER_CHARGE_BEARER_SLEV = "Service level";

        /// <summary>
        /// Yes/no question with no format items.
        /// </summary>
        public const String ID_REMOVE_FC_INVOICES_FOR_INSTANT_PAYMENT = "FC Invoices are not allowed with Instant payments. Would you like to remove the FC invoice(s) from payment run?";
        
        /// <summary>
        /// ID_POSTING_AMOUNT_CAN_BE_ZERO holds the text "cannot be zero", which is the opposite of
        /// what its name says. The key is the name and the shown text is the value.
        /// </summary>
        public const String ID_SPLIT_TEXT_DIFFERENCE = "Split for text difference";
        public const String ID_POSTING_AMOUNT_CAN_BE_ZERO = "Posting amount cannot be zero";
        
        public const String ID_EXPORT_STANDARD = "Standard";
        public const String ID_EXPORT_DETAILED = "Detailed";

        /// <summary>
        /// Login option captions. ID_CHOOSE_CERTIFICATE uses literal angle brackets.
        /// </summary>
        public const String ID_LOGIN_LABEL_CERTIFICATE = "Certificate";
        public const String ID_TOOLTIP_LOGIN_VIA_CERTIFICATE = "Login via certificate";
        public const String ID_TOOLTIP_LOGIN_VIA_CREDENTIALS = "Login via credentials";
        public const String ID_CHOOSE_CERTIFICATE = "<Choose certificate>";

        public const String ID_OID_FIELD = "Oid or friendly name";
        public const String ID_REGEX_FIELD = "Regular expression";

        /// <summary>
        /// Labels for matching certificate fields with a regular expression.
        /// </summary>
        public const String ID_ENABLE_LOGIN_VIA_SSL_CERTIFICATE = "Enable Login via SSL Certificate";
        public const String ID_LOGIN_VIA_CERTIFICATE = "Login Via Certificate";
        public const String ID_REGEX_CHECK = "Check";
        public const String ID_CERTIFICATE_FIELD_NAME = "Certificate Field Name";
        public const String ID_REGEX_CHECK_LABEL = "Regex Check";

        /// <summary>
        /// Setting and feature captions, none with format items.
        /// </summary>
        public const String ID_GENERAL_LEDGER = "General Ledger";
        public const String ID_MONEY_TRANSACTION = "Money Transaction";
        public const String ID_BUDGET = "Budget";
        public const String ID_AUTO_VAT_ASSIGNMENT = "Auto VAT assignment";
        public const String ID_ENABLE_AUTO_DISTRIBUTION = "Enable auto distribution";
        public const String ID_CERTIFICATE_REVOCATION = "Certificate revocation";
        public const String ID_TEXT_PRIORITY_SETTINGS_CAMT_FILE = "Text priority settings (CAMT File)";
        public const String ID_BOOKING_TEXT = "Booking Text";
        public const String ID_DELETE_FILES = "Delete file(s)";
        public const String ID_SERVICE_SYNCHRONIZATION = "Service synchronization";
        public const String ID_SPECIFICATION_SETTINGS = "ISO Specification settings";
        public const String ID_BANK_SPECIFICATION_SETTINGS = "Bank specification settings";
        public const String ID_INSTANT_PAYMENT_SUPPORTED = "Instant payment supported";
        public const String ID_INSTANT_BATCH_BOOKING_SUPPORTED = "Instant payment - batch booking supported";
        public const String ID_INSTANT_REJECTED_ORDER_EXECUTED_AS_NORMAL_PAYMENT = "Instant payment - rejected order executed as normal payment";
        public const String ID_INSTANT_PAYMENT_LIMIT = "Instant payment limit";
        /// <summary>
        /// The second text has "#{0}", where '#' is literal. For example, Format(text, 42) gives
        /// "An invoice #42 has been selected, ...".
        /// </summary>
        public const String ID_INVOICES_WHICH_ALREADY_BEEN_PAID = "An invoice(s) has been selected, which has already been paid";
        public const String ID_INVOICES_WHICH_ALREADY_BEEN_PAID_TO_CONTINUE = "An invoice #{0} has been selected, which has already been paid. Would you like to continue?";
        /// <summary>
        /// Button and path captions.
        /// </summary>
        public const String ID_PAYMENT_ORDER_SETTINGS = "Settings";
        public const String ID_PAYMENT_ORDER_SAVE_TO_FILE = "File";
        public const String ID_PAYMENT_ORDER_CREATE = "Create";
        public const String ID_PAYMENT_ORDER_SAVE = "Save";
        public const String ID_CREDITOR_INBOX_PATH = "Creditor Inbox Path";
        public const String ID_DEBTOR_INBOX_PATH = "Debtor Inbox Path";
        /// <summary>
        /// These fields use the lowercase string keyword, which is the same System.String type, so
        /// the (String) cast in Localize works for them as well.
        /// </summary>
        public const string ID_SAVE_AS_LSV = "LSV";
        public const string ID_SAVE_AS_DEBIT_DIRECT = "Debit direct";
        public const string ID_SHAREPOINT_CLIENT_ID = "Client Id";
        public const string ID_SHAREPOINT_TENANT_ID = "Tenant Id";
        public const string ID_SHAREPOINT_CERTIFICATE = "Certificate";
        public const string ID_SHAREPOINT_SELECT_CERTIFICATE = "Certificates...";
        public const string ID_SHAREPOINT_AUTHENTICATION = "Authentication";

        /// <summary>
        /// Texts for the device-code login dialog.
        /// </summary>
        public const string ID_DEVICE_CODE_REQUEST_MESSAGE = "Copy verification code, open link and apply code on request";
        public const string ID_DEVICE_CODE_REQUEST_VERIFICATION_CODE = "Verification Code";
        public const string ID_DEVICE_CODE_REQUEST_VERIFICATION_LINK = "Verfication Link";
        public const string ID_DEVICE_CODE_REQUEST_TITLE = "Device code login";
        public const string ID_DEVICE_CODE_REQUEST_COPY = "Copy";
        public const string ID_DEVICE_CODE_REQUEST_CANCELLATION_QUESTION = "Authentiication not yet finished. Do you really want to cancel?";
        public const string ID_DEVICE_CODE_REQUEST_CANCEL_AUTHENTICATION = "Cancel Authentication";

        /// <summary>
        /// Question with no format items.
        /// </summary>
        public const string ID_SIMPLE_TO_COMPOUND_QUESTION = "Simple transaction can't have 2 different FC postings. Convert to compound transaction?";

        /// <summary>
        /// Validation messages for mandatory address parts.
        /// </summary>
        public const string ID_PAYMENT_ORDER_COUNTRY_IS_MANDATORY = "Country is mandatory";
        public const string ID_PAYMENT_ORDER_CITY_IS_MANDATORY = "City is mandatory";

        /// <summary>
        /// Button captions for the three key kinds.
        /// </summary>
        public const string ID_BTN_AUTHORIZATION_KEYS = "Authorization keys";
        public const string ID_BTN_ENCRYPTION_KEYS = "Encryption keys";
        public const string ID_BTN_SIGNATURE_KEYS = "Signature Keys";

        /// <summary>
        /// Labels for the old and new expiration dates.
        /// </summary>
        public const string ID_CURRENT_EXP_DATE = "Current Expiration Date";
        public const string ID_NEW_EXP_DATE = "New Expiration Date";

        /// <summary>
        /// IDS_ fields are registered as Localize(text, text), for example Localize("Can't save
        /// inactive group", "Can't save inactive group"). Changing the wording therefore changes
        /// the key as well as the text.
        /// </summary>
        public const string IDS_COST_CENTER_CANT_ADD_INACTIVE_GROUP = "Can't save inactive group";
        public const string IDS_COST_CENTER_CANT_ADD_PROJECT_GROUP = "Can't save group to projects";

        /// <summary>
        /// Same IDS_ rule. Its text does not echo the field name, and the key is the text itself.
        /// </summary>
        public const string IDS_CLIENT_SETTINGS_NOT_FOUND = "Access to password protected client denied";
        
        /// <summary>
        /// Same IDS_ rule. Two IDS_ fields with identical text would be handed to the localizer
        /// with the same key.
        /// </summary>
        public const string IDS_ROOT_ARCHIVE_PATH_ERROR = "The root path cannot be used as archive path";

        /// <summary>
        /// Same IDS_ rule, keyed by its text.
        /// </summary>
        public const string IDS_DMS_NOT_ACTIVATE_FOR_USER = "Can't access to DMS. It is not activated for this user";

        /// <summary>
        /// Registers everything with the localizer in a fixed order: all string fields first, then
        /// the enums TzCommand and TzCommandError, and last TzInvoiceStringAliases with the alias
        /// callback. It takes no arguments and returns nothing.
        /// </summary>
        public static void Localize()
        {

            // A new localizer is created for each call, and every string field is passed through
            // this one instance.
            ObbenixLocalizer l = new ObbenixLocalizer();

            // sloc string all
            foreach (FieldInfo field in typeof (LOC_STRING).GetTypeInfo().GetAllFields())
            {
                // GetValue(null) is valid because const fields are static, so there is no instance
                // to pass. A field that is not a string would fail the cast with
                // InvalidCastException, and a null value would make ts.ToString() throw.
                String ts = (String) field.GetValue(null);

                // The test is case-sensitive, so "IDS_X" is keyed by its text while "ID_X" and
                // "Fee" are keyed by field name. For example, ID_ERROR becomes
                // Localize("ID_ERROR", "Error").
                if (field.Name.StartsWith("IDS_"))
                    l.Localize(ts.ToString(), ts.ToString());
                else
                    l.Localize(field.Name, ts.ToString());

            }

            // The callback reads the TzAliasLocNameAttribute of each enum value. It is passed only
            // to the TzInvoiceStringAliases call below.
            var handler = new Action<Enum>(x =>
                {
                    // The null-conditional ?.Name gives null for a value without that attribute,
                    // instead of throwing.
                    var attributValue = TzAttributProvider.GetAttribute<TzAliasLocNameAttribute>(x)?.Name;
            });

            // These calls pass no callback, so in LocalizeEnum the action is null and only the
            // attribute-based step runs.
            LocalizeEnum(typeof(TzCommand));
            LocalizeEnum(typeof(TzCommandError));

            // Runs last, after all string constants have been handed to the localizer.
            LocalizeEnum(typeof(TzInvoiceStringAliases), handler);
        }

        /// <summary>
        /// Visits every value that TzAttributProvider.GetEnums returns for the given type. action
        /// is optional and defaults to null.
        /// </summary>
        public static void LocalizeEnum(Type type, Action<Enum> action = null)
        {
            // Each element is converted to Enum by the foreach loop's explicit cast, so an element
            // of any other type would throw InvalidCastException.
            var enums2 = TzAttributProvider.GetEnums(type);

            foreach (Enum x in enums2)
            {
                // Only values that carry a TzLocalizationAttribute are passed to
                // TzLocalization.GetEnumText, with the second argument set to true, and its return
                // value is not kept. Values without the attribute skip this step.
                var ta = TzAttributProvider.GetAttribute<TzLocalizationAttribute>(x);
                if (ta != null)
                    TzLocalization.GetEnumText(x, true);

                // The callback runs for every value, whether or not it has the attribute, and
                // always after the GetEnumText call for that value. A null action is skipped.
                action?.Invoke(x);
            }
        }
    }
}
