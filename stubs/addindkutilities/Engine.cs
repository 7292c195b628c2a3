// Stand-in for addindkutilities, a native MicroStation helper outside this code: it sets the
// annotation scale of an element, which nothing here draws, so it does nothing.
using System;

namespace addindkutilities
{
	public static class Engine
	{
		public static void SetAnnotationScale(IntPtr element, double scale)
		{
		}
	}
}
