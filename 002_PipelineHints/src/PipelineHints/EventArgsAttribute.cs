/*
 * Interface marker whose Cancelable flag stays false unless set as a named argument, e.g.
 * [EventArgs(Cancelable = true)].
 */
using System;

namespace PipelineHints
{
	[System.Diagnostics.Conditional("DEBUG")]
	[AttributeUsage(AttributeTargets.Interface)]
	public class EventArgsAttribute : Attribute
	{
		private bool _cancelable;
		public bool Cancelable
		{
			get { return _cancelable; }
			set { _cancelable = value; }
		}
		public EventArgsAttribute()
		{
		}
	}
}
