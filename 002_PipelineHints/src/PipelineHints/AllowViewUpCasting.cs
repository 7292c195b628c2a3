/*
 * Parameterless interface marker, emitted into metadata only in compilations that define DEBUG.
 */
using System;

namespace PipelineHints
{
	[System.Diagnostics.Conditional("DEBUG")]
	[AttributeUsage(AttributeTargets.Interface)]
	public class AllowViewUpCasting : Attribute
	{
		public AllowViewUpCasting()
		{
		}
	}
}
