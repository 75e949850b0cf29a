using System;

namespace IxtaVik {
	[TzSetupTable(TzTable.VATGroup)]
	public enum TzVATGroupFilter {
		[TzDescription("VATGroup unique identifier", TzRequieredState.requiered)]
		[TzField("vatGroupID", TzFieldType.Guid)]
		vatGroupID = 0,
		[TzDescription("Code of VAT Group", TzRequieredState.requiered)]
		[TzField("code", TzFieldType.String, 1, 16)]
		[TzCoincedenceField]
		code = 1,
		[TzDescription("VAT Group description", TzRequieredState.requiered)]
		[TzField("description", TzFieldType.String, 0, 128)]
		description = 2,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		groupCode = code,
		Abbreviation = code,
		groupID = vatGroupID,
		GUID = vatGroupID,
		VATGroupGUID = vatGroupID,
		#endregion

		#region Aliasnamen (015_PELVATOR ATM-Import)
		// Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
		BarCode = code,
		#endregion
		// Namen des MWST-Assistenten (015 tzFormVATWizard)
		guid = vatGroupID,
		name = description,
	}
}
