/*
 * Language row whose code and name have internal setters, so code outside the assembly can read
 * them but never change them.
 */
using System.Runtime.InteropServices;

namespace TelneZa
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("CF79FE64-8931-4AFD-B989-EC2ABA78B8C6")]
	[ComVisible(true)]
	[Map("RepLanguage")]
	public class RepLanguage : TzDataRow<int>,IRepLanguage
	{
		#region Properties

		[Map("repLanguageID")]	public override int ID { get { return base.ID; } set { base.ID = value; } }
        [Map("code")]			public string Code { get; internal set; }
        [Map("name")]			public string Name { get; internal set; }

		#endregion
	}
}
