/*
 * The levels use the values 0, 1, 5 and 9, not a contiguous range. Nothing is an alias of None and
 * repeats its localization attribute.
 */
namespace IxtaVik {
	public enum TzZipLevel {
		[TzLocalization(534350, "None", null)]
		None = 0,
		[TzLocalization(150282, "Fast", null)]
		Fast = 1,
		[TzLocalization(150283, "Normal", null)]
		Normal = 5,
		[TzLocalization(150284, "Maximum", null)]
		Maximum = 9,
		// TzImportSettings/TzExportSettings (030 Const.cs)
		[TzLocalization(534350, "None", null)]
		Nothing = None,
	}
}
