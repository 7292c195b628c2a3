/*
 * Attaches free text to a class, struct, method, property or interface. The constructor sets the
 * text and Comment can replace it; the attribute is emitted only when DEBUG is defined.
 */
using System;

namespace PipelineHints
{
	[System.Diagnostics.Conditional("DEBUG")]
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Interface)]
	public class CommentAttribute : Attribute
	{
		private string _comment;
		public CommentAttribute(string comment)
		{
			_comment = comment;
		}

		public string Comment
		{
			get { return _comment; }
			set { _comment = value; }
		}
	}
}
