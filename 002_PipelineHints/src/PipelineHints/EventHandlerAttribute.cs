/*
 * Parameterless interface marker, emitted only in compilations that define DEBUG.
 */
using System;

namespace PipelineHints
{
	[System.Diagnostics.Conditional("DEBUG")]
	[AttributeUsage(AttributeTargets.Interface)]
	public class EventHandlerAttribute : Attribute
	{
		public EventHandlerAttribute()
		{
		}
	}
}
