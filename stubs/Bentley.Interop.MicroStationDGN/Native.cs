// Stand-in for MicroStation (a CAD system, not rebuilt here): joins the element handles of this
// object model to the native stand-in (stubs/stdmdlbltin), which reports the properties that
// mdlElmdscr_setProperties sets on a handle.
using System;
using System.Runtime.InteropServices;

namespace Bentley.Interop.MicroStationDGN
{
	static class Native
	{
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		delegate void PropertiesSet(int descriptor, int solidHole);

		static readonly PropertiesSet callback = OnPropertiesSet;
		static bool listening;

		[DllImport("stdmdlbltin.dll", CallingConvention = CallingConvention.Cdecl)]
		static extern void standin_onSetProperties(PropertiesSet callback);

		internal static void Listen()
		{
			if (listening) return;
			listening = true;
			try { standin_onSetProperties(callback); }
			catch (DllNotFoundException) { }
			catch (EntryPointNotFoundException) { }
		}

		static void OnPropertiesSet(int descriptor, int solidHole)
		{
			if (Element.FromDescriptor(descriptor) is ClosedElement closed) closed.IsHole = solidHole == 1;
		}
	}
}
