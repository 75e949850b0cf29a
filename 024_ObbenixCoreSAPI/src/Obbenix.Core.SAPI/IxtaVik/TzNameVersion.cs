/*
 * Adds an ID and Name to TzVersion; without arguments, the version is 0.0.0.0.
 */
namespace IxtaVik
{
	public class TzNameVersion : TzVersion
	{
		public int ID = 0;
		public string Name = string.Empty;

		public TzNameVersion()
			: base("0.0.0.0")
		{

		}

		public TzNameVersion(string name, string strVersion)
			: base(strVersion)
		{
			Name = name;

		}

	}
}
