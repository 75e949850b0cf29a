using System;

namespace IxtaVik
{
	/// <summary>
	/// Specialised Query Manager interface for a Obbenix Client
	/// </summary>
	public interface IClientQueryManager : IQueryManager
	{
		/// <summary>
		/// Identifier for Client (IDENT in ObbenixConfig)
		/// </summary>
		int		ClientID { get; }

		/// <summary>
		/// GUID for Client
		/// </summary>
		Guid	ClientGUID { get; }

		/// <summary>
		/// Name of Client (NAME1 in ObbenixConfig)
		/// </summary>
		string	ClientName { get; }

		/// <summary>
		/// TzDataRow provided to the constructor
		/// </summary>
		TzDataRow	ClientRow { get; }
	}
}
