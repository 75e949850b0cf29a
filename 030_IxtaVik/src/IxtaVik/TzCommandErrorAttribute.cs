/*
 * Attribute tying a command error value to an AutoHide flag; the one-argument constructor leaves
 * AutoHide false.
 */
using System;

namespace IxtaVik
{
	/// <summary>
	/// Summary description for TzCommandErrorAttribute.
	/// </summary>
	public class TzCommandErrorAttribute : Attribute
	{
		public readonly TzCommandError Error;
		public readonly bool AutoHide;


		public TzCommandErrorAttribute(TzCommandError error)
		{
			Error = error;
			AutoHide = false;
		}

		public TzCommandErrorAttribute(TzCommandError error, bool autoHide)
		{
			Error = error;
			AutoHide = autoHide;
		}
	}
}
