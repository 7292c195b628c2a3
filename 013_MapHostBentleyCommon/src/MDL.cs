using Bentley.Interop.MicroStationDGN;
using System;
using System.Runtime.InteropServices;

namespace Map.Host.Bentley.Common.Utilities.MicroStationNative
{
	/// <summary>
	/// Calls into MicroStation's native built-in functions for what the COM API does not offer:
	/// the model's annotation-scale flag and an element's solid/hole property.
	/// </summary>
	public static class MDL
	{
		[DllImport("stdmdlbltin.dll")]
		public static extern void mdlElmdscr_setProperties(Int32 edP, IntPtr level,
		IntPtr ggNum, IntPtr elementClass, IntPtr locked, IntPtr newElm,
		IntPtr modified, IntPtr viewIndepend, ref Int32 solidHole);

		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlModelRef_getModelFlag(Int32 modelRef, Int32 flagNum);

		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlModelRef_setModelFlag(Int32 modelRef, Int32 flagNum, Int32 onOff);

		private const int MODELFLAG_USE_ANNOTATION_SCALE = 38;

		public static int SetAnnotationScale(Int32 modelRef, bool status)
		{
			return MDL.mdlModelRef_setModelFlag(modelRef, MODELFLAG_USE_ANNOTATION_SCALE, status ? 1 : 0);
		}

		public static bool GetAnnotationScale(Int32 modelRef)
		{
			// Any nonzero flag value counts as on.
			return MDL.mdlModelRef_getModelFlag(modelRef, MODELFLAG_USE_ANNOTATION_SCALE) != 0;
		}

		/// <summary>
		/// Marks a closed element as solid (0) or hole (1); other elements are left alone.
		/// </summary>
		public static bool SetSolidHole(ref Element oElement, ref int solidHole)
		{
			try
			{
				if (oElement.IsClosedElement())
				{
					Int32 oPtr = (Int32)oElement.MdlElementDescrP(false);
					// The other properties are passed as null, so only solidHole is set.
					MDL.mdlElmdscr_setProperties(oPtr, IntPtr.Zero,
					IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero,
					IntPtr.Zero, IntPtr.Zero, ref solidHole);

					return true;
				}
			}
			catch { return false; }
			return false;
		}
	}
}
