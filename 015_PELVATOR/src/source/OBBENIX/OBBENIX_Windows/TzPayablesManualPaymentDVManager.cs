using System;
using System.Windows.Forms;
using PelriDor;
using IxtaVik;

namespace PelvaTor
{
    /// <summary>
    /// Liste der manuellen Zahlungen an Kreditoren (wie TzReceivablesManualPaymentDVManager, mit der Datenansicht
    /// der Kreditoren und ihrer Zahlungsmaske).
    /// </summary>
    public class TzPayablesManualPaymentDVManager : TzManualPaymentDVManager
    {
        private TzGridComboBox gcb_UserAccount;


        public TzPayablesManualPaymentDVManager(UI ui, TzDataViewMode mode)
            : base(ui, TzDataViewEnum.PayablesManualPayment, mode)
        {
        }


        public TzPayablesManualPaymentDVManager(UI ui, TzDataViewMode mode, TzDVStateEnum initState)
            : base(ui, TzDataViewEnum.PayablesManualPayment, mode, initState)
        {
        }


        public override TzTransactionEditorType TransactionEditorType => TzTransactionEditorType.CreditorPayment;


        protected override void InitSchema()
        {
            base.InitSchema();

            gcb_UserAccount = new TzGridComboBox();
            TzColumn column;

            TzGridNumberEdit gne = new TzGridNumberEdit();
            gne.InputType = TzInputType.Int;
            column = new TzColumn("paymentNum", "Payment#");
            column.EditControl = gne;
            column.Width = 80;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 47100;
            Schema.Add(TzPayablesManualPaymentDataView.paymentNum, column);

            column = new TzColumn("partyNum", "Party#");
            column.Width = 40;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 47101;
            Schema.Add(TzPayablesManualPaymentDataView.partyNum, column);

            column = new TzColumn("partyShortName", "partyShortName");
            column.Width = 60;
            column.AllowEdit = false;
            column.CaptionID = 47102;
            Schema.Add(TzPayablesManualPaymentDataView.partyShortName, column);

            TzGridDatePicker gdp_PayDate = new TzGridDatePicker();
            gdp_PayDate.Name = "gdp_PayDate";
            column = new TzColumn("docDate", "Value Date");
            column.Width = 70;
            column.AllowEdit = false;
            column.EditControl = gdp_PayDate;
            column.CaptionID = 47103;
            Schema.Add(TzPayablesManualPaymentDataView.docDate, column);

            column = new TzColumn("text", "Text");
            column.Width = 222;
            column.AllowEdit = false;
            column.CaptionID = 47104;
            Schema.Add(TzPayablesManualPaymentDataView.text, column);

            column = new TzColumn("accountCode", "Acc.");
            column.Width = 60;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Center;
            column.CaptionID = 47105;
            column.EditControl = gbe_Account;
            Schema.Add(TzPayablesManualPaymentDataView.accountCode, column);

            column = new TzColumn("currencyCode", "Curr.");
            column.Width = 60;
            column.AllowEdit = false;
            column.CaptionID = 47106;
            Schema.Add(TzPayablesManualPaymentDataView.currencyCode, column);

            TzGridNumberEdit gne_PayAmount = new TzGridNumberEdit();
            gne_PayAmount.Name = "gne_PayAmount";
            gne_PayAmount.InputType = TzInputType.Money;
            column = new TzColumn("amount", "Amount");
            column.Width = 80;
            column.TextAlign = HorizontalAlignment.Right;
            column.EditControl = gne_PayAmount;
            column.AllowEdit = false;
            column.CaptionID = 47107;
            Schema.Add(TzPayablesManualPaymentDataView.amount, column);

            TzGridNumberEdit gne_PayAmountFC = new TzGridNumberEdit();
            gne_PayAmountFC.Name = "gne_PayAmountFC";
            gne_PayAmountFC.InputType = TzInputType.Money;
            column = new TzColumn("fcAmount", "FC Amount");
            column.Width = 80;
            column.TextAlign = HorizontalAlignment.Right;
            column.EditControl = gne_PayAmountFC;
            column.AllowEdit = false;
            column.CaptionID = 47108;
            Schema.Add(TzPayablesManualPaymentDataView.fcAmount, column);

            TzGridNumberEdit gne_Rate = new TzGridNumberEdit();
            gne_Rate.InputType = TzInputType.PaymentRate;
            column = new TzColumn("paymentRate", "Exch. Rate");
            column.Width = 80;
            column.EditControl = gne_Rate;
            column.AllowEdit = false;
            column.CaptionID = 47109;
            Schema.Add(TzPayablesManualPaymentDataView.paymentRate, column);


            column = new TzColumn("userName", "User");
            column.Width = 60;
            column.AllowEdit = false;
            column.EditControl = gcb_UserAccount;
            column.CaptionID = 34620;
            Schema.Add(TzPayablesManualPaymentDataView.userName, column);

            column = new TzColumn("modifyDate", "Timestamp");
            column.Width = 70;
            column.AllowEdit = false;
            column.EditControl = new TzGridDatePicker();
            column.CaptionID = 34621;
            Schema.Add(TzPayablesManualPaymentDataView.modifyDate, column);

            column = new TzColumn("freePartyNum", "FreeParty#");
            column.Width = 40;
            column.AllowEdit = false;
            column.TextAlign = HorizontalAlignment.Right;
            column.CaptionID = 34674;
            column.Visible = false;
            Schema.Add(TzPayablesManualPaymentDataView.freePartyNum, column);

            TzGridCheckBox chb_isDeleted = new TzGridCheckBox();
            column = new TzColumn("isDeleted", "Is Deleted");
            column.Width = 25;
            column.AllowEdit = false;
            column.CaptionID = 46583;
            column.Visible = false;
            column.EditControl = chb_isDeleted;
            Schema.Add(TzPayablesManualPaymentDataView.isDeleted, column);
        }

        protected override void DoneSchema()
        {
            base.DoneSchema();

            if (gcb_UserAccount != null)
            {
                gcb_UserAccount.Dispose();
                gcb_UserAccount = null;
            }
        }
    }
}
