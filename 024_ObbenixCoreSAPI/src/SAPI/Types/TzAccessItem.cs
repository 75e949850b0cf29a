using System;

namespace IxtaVik
{
	/// <summary>
	/// Interface ITzAccessItem description.
	/// </summary>
	public interface ITzAccessItem
	{
		/// <summary>
		/// The values are typed as Enum, so one item may hold members of different enum types.
		/// </summary>
		Enum[] ItemEnums
		{
			get;
		}

		bool Accessed
		{
			get;
		}
	}
}
