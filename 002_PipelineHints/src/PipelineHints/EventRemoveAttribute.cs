/*
 * Method attribute with the same shape as EventAddAttribute: a name string given at construction
 * and replaceable through Name; DEBUG builds only.
 */
using System;

namespace PipelineHints
{
    [System.Diagnostics.Conditional("DEBUG")]
    [AttributeUsage(AttributeTargets.Method)]
    public class EventRemoveAttribute : Attribute
    {
        private string _name;
        public EventRemoveAttribute(string name)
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
