/*
 * Holds a single string constant naming the report and print engine and its version.
 */
using System;

namespace IxtaVik {
	public static class UnicodeString {
		public const string LLVersion = "Report-/Print engine List & Label ® Version 20.0";
	}
}
