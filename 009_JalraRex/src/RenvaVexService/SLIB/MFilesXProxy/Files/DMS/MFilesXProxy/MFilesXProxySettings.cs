/*
 * M-Files proxy settings that also carry a specific object version.
 */
using MFaaP.MFWSClient;
using RenvaVex;
using TelbeNix;

namespace RenvaVex
{
	public class MFilesProxyObjectSettings : MFilesProxySettings
	{
		public ObjectVersion ObjectVersion { get; set; }
	}
}
