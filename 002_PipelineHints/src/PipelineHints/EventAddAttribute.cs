/*
 * Tags a method with a name string given at construction and replaceable through Name; emitted
 * only when DEBUG is defined.
 */
using System;

namespace PipelineHints
{
	[System.Diagnostics.Conditional("DEBUG")]
	[AttributeUsage(AttributeTargets.Method)]
	public class EventAddAttribute : Attribute
	{
		private string _name;
		public EventAddAttribute(string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
	}
}
