/*
 * Bit flags, one per pipeline segment; Adapters is 4|8 = 12, Views is 1|2 = 3, and All is 15.
 */
using System;

namespace PipelineHints
{
	[Flags]
	public enum PipelineSegment
	{
		None = 0,
		HostView = 1,
		AddInView = 2,
		AddInSideAdapter = 4,
		HostSideAdapter = 8,
		Adapters = 12,
		Views = 3,
		All = 15
	}
}
