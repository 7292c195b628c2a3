/*
 * Marks a struct or interface with a PipelineSegment value. Because that enum holds flags, one
 * attribute can name several segments, e.g. Adapters for both adapter sides.
 */
using System;

namespace PipelineHints
{
	[System.Diagnostics.Conditional("DEBUG")]
	[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Interface  )]
	public class CustomPipelineAttribute : Attribute
	{
		private PipelineSegment _segment;
		public PipelineSegment Segment
		{
			get { return _segment; }
			set { _segment = value; }
		}
		public CustomPipelineAttribute(PipelineSegment segment)
		{
			_segment = segment;
		}
	}
}
