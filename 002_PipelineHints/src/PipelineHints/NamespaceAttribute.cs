/*
 * Pairs a PipelineSegment with a namespace name string on an enum, struct, class or interface.
 * AllowMultiple lets one type carry several, e.g. one for HostView and another for AddInView, each
 * with its own name; DEBUG builds only.
 */
using System;

namespace PipelineHints
{
	[System.Diagnostics.Conditional("DEBUG")]
	[AttributeUsage( AttributeTargets.Enum | AttributeTargets.Struct | AttributeTargets.Class | AttributeTargets.Interface,AllowMultiple=true)]
	public class NamespaceAttribute: Attribute
	{
		private PipelineSegment _segment;
		private string _name;
		public NamespaceAttribute(PipelineSegment segment, string name)
		{
			_segment = segment;
			_name = name;
		}
		public PipelineSegment Segment
		{
			get { return _segment; }
			set { _segment = value; }
		}
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
	}
}
