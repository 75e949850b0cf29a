using TordaVo.Parsers.PayslipData;
using TordaVo.Parsers.QrBillData;

namespace TordaVo.DTO
{
	/// <summary>
	/// Art der erkannten Rechnung; geht als Text im Callback OnScan an den Client
	/// </summary>
	public enum InvoiceType
	{
		None,
		Payslip,
		QrBill,
		QRBill = QrBill
	}

	public interface IInvoice
	{
		InvoiceType InvoiceType { get; }
	}

	public class PayslipInvoice : IInvoice
	{
		public PayslipInvoice(PayslipMetadata metadata)
		{
			Metadata = metadata;
		}

		public InvoiceType InvoiceType => InvoiceType.Payslip;
		public PayslipMetadata Metadata { get; set; }
	}

	public class PayslipMetadata
	{
		public PayslipMetadata(Payslip payslip, string metaDataSource)
		{
			Payslip = payslip;
			MetaDataSource = metaDataSource;
		}

		public Payslip Payslip { get; set; }

		/// <summary>
		/// Die gelesene Codierzeile
		/// </summary>
		public string MetaDataSource { get; set; }
	}

	public class QrBillInvoice : IInvoice
	{
		public QrBillInvoice(QrBillMetadata metadata)
		{
			Metadata = metadata;
		}

		public InvoiceType InvoiceType => InvoiceType.QrBill;
		public QrBillMetadata Metadata { get; set; }
	}

	public class QrBillMetadata
	{
		public QrBillMetadata(QrBill qrBill, string metaDataSource)
		{
			QrBill = qrBill;
			MetaDataSource = metaDataSource;
		}

		public QrBill QrBill { get; set; }

		/// <summary>
		/// Der Inhalt des QR-Codes
		/// </summary>
		public string MetaDataSource { get; set; }
	}
}
