// Stand-in for addindkutilities, a native MicroStation helper outside this code: it sets the
// annotation scale of an element. Here the scale is kept for each element handle.
using System;
using System.Collections.Generic;

namespace addindkutilities
{
	public static class Engine
	{
		/// <summary>The annotation scale set for each element handle.</summary>
		public static readonly Dictionary<IntPtr, double> AnnotationScales = new Dictionary<IntPtr, double>();

		public static void SetAnnotationScale(IntPtr element, double scale)
		{
			AnnotationScales[element] = scale;
		}
	}
}
