/*
 * Assembly-level attribute pairing a PipelineSegment with an assembly name string. AllowMultiple
 * permits several in one assembly, e.g. one per segment. The constructor takes segment then name,
 * and both stay writable.
 */
using System;

namespace PipelineHints
{
	[System.Diagnostics.Conditional("DEBUG")]
	[AttributeUsage(AttributeTargets.Assembly,AllowMultiple=true)]
	public class SegmentAssemblyNameAttribute : Attribute
	{
		private string _name;
		private PipelineSegment _segment;

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		public PipelineSegment Segment
		{
			get { return _segment; }
			set { _segment = value; }
		}
		public SegmentAssemblyNameAttribute(PipelineSegment segment, string Name)
		{
			_name = Name;
			_segment = segment;
		}
	}
}
