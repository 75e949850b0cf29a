/*
 * Pairs a source file extension with a target file extension, both plain strings.
 */
namespace Com.Priterel.InfoShareService.Json
{
	using System;

	public class DocumentTransformationContract
	{
	
		public String SourceExtension;
	
		public String TargetExtension;
	}
}
