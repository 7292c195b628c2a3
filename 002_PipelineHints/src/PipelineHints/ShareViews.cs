/*
 * Parameterless assembly-level marker, kept in metadata only when DEBUG is defined.
 */
using System;

namespace PipelineHints
{
	[System.Diagnostics.Conditional("DEBUG")]
	[AttributeUsage( AttributeTargets.Assembly)]
	public class ShareViews : Attribute
	{
		public ShareViews()
		{
		}
	}
}
