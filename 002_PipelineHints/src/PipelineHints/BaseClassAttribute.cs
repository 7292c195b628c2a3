/*
 * Records a base Type on an interface, fixed at construction and exposed read-only through Base;
 * emitted only when DEBUG is defined.
 */
using System;

namespace PipelineHints
{
	[System.Diagnostics.Conditional("DEBUG")]
	[AttributeUsage(AttributeTargets.Interface)]
	public class BaseClassAttribute : Attribute
	{
		private Type _base;
		public Type Base
		{
			get { return _base; }
		}
		public BaseClassAttribute(Type baseClass)
		{
			_base = baseClass;
		}
	}
}
