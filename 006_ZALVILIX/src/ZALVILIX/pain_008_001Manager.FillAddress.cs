/*
 * Copies a postal address into a dynamic address object, passing each field through ConvertText,
 * appends any building number to the street name, then hands the result to TrancateAddress.
 */
using System.Xml.Schema;

namespace ZALVILIX
{
public abstract partial class pain_008_001Manager : XmlDocumentManager
{
	protected virtual void FillAddress(dynamic address, IPostalAddress sourceAddress)
	{
		address.StrtNm = ConvertText(sourceAddress.StrtNm);
		address.PstCd = ConvertText(sourceAddress.PstCd);
		address.TwnNm = ConvertText(sourceAddress.TwnNm);
		address.Ctry = ConvertText(sourceAddress.Ctry);

		// A blank or whitespace-only building number is skipped; otherwise "Main St" with number
		// "5" becomes "Main St 5".
		if (!string.IsNullOrWhiteSpace(sourceAddress.BldgNb))
			address.StrtNm = address.StrtNm + " " + ConvertText(sourceAddress.BldgNb);
		
		// Runs last so it sees the combined street name.
		TrancateAddress(address);
	}
}
}
