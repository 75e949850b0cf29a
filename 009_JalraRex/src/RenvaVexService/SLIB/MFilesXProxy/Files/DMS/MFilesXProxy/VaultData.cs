/*
 * Holds one online vault, its object types and classes as loaded by the client, and the object
 * type and class currently selected in it.
 */
using System.Collections.Generic;
using MFaaP.MFWSClient;

namespace RenvaVex
{
	public class VaultData
	{
		#region Public Properties
		public ObjType CurrentObjType { get; set; }

		public ExtendedObjectClass CurrentClass { get; set; }

		public Vault Vault { get; }

		public List<ObjType> ObjTypes { get; set; }

		public List<ExtendedObjectClass> Classes { get; set; }

		#endregion

		#region Initialization / Termination

		public VaultData(Vault vault)
		{
			Vault = vault;
		}
		#endregion
	}
}
