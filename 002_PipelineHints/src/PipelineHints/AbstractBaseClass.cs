/*
 * Interface marker attribute; Conditional("DEBUG") keeps it out of metadata unless DEBUG is
 * defined.
 */
using System;

namespace PipelineHints
{
	[System.Diagnostics.Conditional("DEBUG")]
	[AttributeUsage( AttributeTargets.Interface)]
	public class AbstractBaseClass: Attribute
	{
		public AbstractBaseClass()
		{
		}
	}
}
