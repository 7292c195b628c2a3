using Bentley.Interop.MicroStationDGN;
using System;
using System.Runtime.InteropServices;

namespace Map.Host.Connect.Common
{
	public static class MDL
	{
		#region DLL
		#region MDL API DLL imports
		/// <summary>
		/// Sets the properties of the Solid Hole flag
		/// </summary>
		/// <param name="edP"></param>
		/// <param name="level"></param>
		/// <param name="ggNum"></param>
		/// <param name="elementClass"></param>
		/// <param name="locked"></param>
		/// <param name="newElm"></param>
		/// <param name="modified"></param>
		/// <param name="viewIndepend"></param>
		/// <param name="solidHole"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern void mdlElmdscr_setProperties(Int64 edP, ref Int32 level,
		ref Int32 ggNum, ref Int32 elementClass, ref Int32 locked, ref Int32 newElm,
		ref Int32 modified, ref Int32 viewIndepend, ref Int32 solidHole);

		[DllImport("stdmdlbltin.dll", EntryPoint = "mdlElmdscr_setProperties")]
		private static extern void mdlElmdscr_setProperties(Int64 edP, IntPtr level,
		IntPtr ggNum, IntPtr elementClass, IntPtr locked, IntPtr newElm,
		IntPtr modified, IntPtr viewIndepend, ref Int32 solidHole);

		/// <summary>
		/// allocates a MicroStation Element Descriptor and removes it from the free list
		/// Returns SUCCESS or error code
		/// </summary>
		/// <param name="elDescrPP"></param>
		/// <param name="elemHeader"></param>
		/// <param name="element"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlElmdscr_new(ref Int64 elDescrPP, Int64 elemHeader, Int64 element);

		/// <summary>
		/// Frees all the MicroStation Element Descriptors in the free and used lists
		/// The handle is set to NULL
		/// No Return Value
		/// </summary>
		/// <param name="elemDescrPP"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern void mdlElmdscr_freeAll(ref Int32 elemDescrPP);

		/// <summary>
		/// Calls the current display callback for a MicroStation element descriptor
		/// No Return Value
		/// </summary>
		/// <param name="elemDescr"></param>
		/// <param name="modelRef"></param>
		/// <param name="drawMode"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern void mdlElmdscr_display(Int32 elemDescr, Int32 modelRef, Int32 drawMode);

		/// <summary>
		/// Adds an UnconnectedElemDscr to a ModelRef
		///  Returns SUCCESS or error code
		/// </summary>
		/// <param name="edP"></param>
		/// <param name="modelRef"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlElmdscr_addByModelRef(Int64 edP, Int64 modelRef);

		/// <summary>
		/// Adds an UnconnectedElemDscr to the MicroStation message stream
		/// Returns SUCCESS or error code
		/// </summary>
		/// <param name="elemDescr"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlElmdscr_add(Int32 elemDescr);

		/// <summary>
		/// Sets the shared cell range from all the graphic elements within its definition
		/// No Return Value
		/// </summary>
		/// <param name="sharedCellElm"></param>
		/// <param name="modelRef"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern void mdlSharedCell_setRange(Int32 sharedCellElm, Int32 modelRef);

		/// <summary>
		/// Initializes a cell element header and sets its range
		/// Returns SUCCESS or error code
		/// </summary>
		/// <param name="cellElm"></param>
		/// <param name="cellName"></param>
		/// <param name="origin"></param>
		/// <param name="pointCell"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlCell_create(Int32 cellElm,[MarshalAs(UnmanagedType.LPTStr)] string cellName,
			ref Point3d origin, Int32 pointCell);

		/// <summary>
		/// Initializes a cell element
		/// Returns SUCCESS or error code
		/// </summary>
		/// <param name="rOrigin"></param>
		/// <param name="scale"></param>
		/// <param name="trueScale"></param>
		/// <param name="rotMatrix"></param>
		/// <param name="attributes"></param>
		/// <param name="ggroup"></param>
		/// <param name="relativeMode"></param>
		/// <param name="baseLevel"></param>
		/// <param name="sharedFlag"></param>
		/// <param name="cellName"></param>
		/// <param name="library"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlCell_placeCell(ref Point3d rOrigin, ref Point3d scale,
			Int32 trueScale, ref Matrix3d rotMatrix, Int32 attributes,
			Int32 ggroup, Int32 relativeMode, Int32 baseLevel, Int32 sharedFlag,
			[MarshalAs(UnmanagedType.LPTStr)] string cellName, Int32 library);

		/// <summary>
		/// Marks new shared cell definition or refreshes the existing one
		/// Returns SUCCESS or error code
		/// </summary>
		/// <param name="newSCElm"></param>
		/// <param name="existingSCElm"></param>
		/// <param name="origin"></param>
		/// <param name="rMatrix"></param>
		/// <param name="scale"></param>
		/// <param name="cellName"></param>
		/// <param name="scOverride"></param>
		/// <param name="relativeMode"></param>
		/// <param name="baseLevel"></param>
		/// <param name="assocOrigin"></param>
		/// <returns></returns>
		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlSharedCell_create(Int32 newSCElm, Int32 existingSCElm, ref Point3d origin,
			ref Matrix3d rMatrix, ref Point3d scale,
			[MarshalAs(UnmanagedType.LPTStr)] string cellName,
			Int32 scOverride, Int32 relativeMode, Int32 baseLevel, Int32 assocOrigin);

		/// <summary>
		/// Sets the solid fill color
		/// Returns SUCCESS or error code
		/// </summary>
		/// <param name="elementP"></param>
		/// <param name="fillColor"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlElement_setFillColor(Int32 elementP, Int32 fillColor);

		/// <summary>
		/// Reads an element from the 3D Model in the Design File
		/// It reads the element from the element cache if it is in memory.
		/// If not, it will be read into memory using the file from the Element.
		/// Element memory location will be passed back to the caller.
		/// Return SUCCESS, EOF and ERROR
		/// </summary>
		/// <param name="pElement"></param>
		/// <param name="modelRef"></param>
		/// <param name="filepos"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlElement_read(ref Int32 pElement, Int32 modelRef, Int32 filepos);

		/// <summary>
		/// Sets the level, color, weight, and style
		/// Returns SUCCESS or error code
		/// </summary>
		/// <param name="el"></param>
		/// <param name="color"></param>
		/// <param name="weight"></param>
		/// <param name="style"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlElement_setSymbology(Int32 el, ref Int32 color,
			ref Int32 weight, ref Int32 style);
		#endregion

		#region Wrappers
		/// <summary>
		/// Gets the value of the specified model's flag
		/// </summary>
		/// <param name="modelRef"></param>
		/// <param name="flagNum"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlModelRef_getModelFlag(Int64 modelRef, Int32 flagNum);

		/// <summary>
		/// Sets the value of the specified model's flag
		/// -1 means error
		/// Return the SetValue or -1
		/// </summary>
		/// <param name="modelRef"></param>
		/// <param name="flagNum"></param>
		/// <param name="onOff"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlModelRef_setModelFlag(Int64 modelRef, Int32 flagNum, Int32 onOff); 
		#endregion

		#region Level DLL
		/// <summary>
		/// Gets a levels ID from its level code
		/// Returns SUCCESS (TRUE) or ERROR (FALSE)
		/// </summary>
		/// <param name="pLevelIdOut"></param>
		/// <param name="modelRefIn"></param>
		/// <param name="levelCodeIn"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlLevel_getIdFromCode(ref Int32 pLevelIdOut, Int32 modelRefIn, Int32 levelCodeIn);

		/// <summary>
		/// Gets a levels ID from its level name Deprecated
		/// Returns SUCCESS (TRUE) or ERROR (FALSE)
		/// </summary>
		/// <param name="pLevelIdOut"></param>
		/// <param name="modelRefIn"></param>
		/// <param name="parentLevelIdIn"></param>
		/// <param name="pLevelNameIn"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlLevel_getIdFromName(ref Int32 pLevelIdOut, Int32 modelRefIn,
			Int32 parentLevelIdIn, [MarshalAs(UnmanagedType.LPTStr)] string pLevelNameIn);
		#endregion

		#region Linear DLL
		/// <summary>
		/// Initializes a multiline element
		/// Returns SUCCESS (TRUE) or ERROR (FALSE)
		/// </summary>
		/// <param name="mline"></param>
		/// <param name="seed"></param>
		/// <param name="normal"></param>
		/// <param name="points"></param>
		/// <param name="nPoints"></param>
		[DllImport("stdmdlbltin.dll")]
		public static extern Int32 mdlMline_create(Int64 mline, Int32 seed, ref Point3d normal,
			ref Point3d points, Int32 nPoints); 
		#endregion
		#endregion

		#region Wrappers

		private const int XATTRIBUTEID_AnnotationScale = 22274;
		private const int MODELFLAG_USE_ANNOTATION_SCALE = 38;
		private const int LEVEL_NULL_ID = -1;

		/// <summary>
		/// Values meant for the solid-hole argument of SetSolidHole: 0 for solid, 1 for hole.
		/// </summary>
		internal const int Solid = 0;
		internal const int Hole = 1;

		/// <summary>
		/// Creates a Multiline element using an array of points
		/// </summary>
		/// <param name="points"></param>
		/// <param name="app"></param>
		public static Element CreateMultiLine(Point3d[] points, Application app)
		{
			#region MDL Code
			//Create Multiline
			int seed = 0;
			Point3d normal = new Point3d() { X = 0, Y = 0, Z = 1 };
			Int64 edP = 0;
			int elementHeader = 0;
			// Buffer the native call fills as the multiline element; it stays pinned only for the
			// duration of this call.
			var data = new byte[65000];
			var dataHandle = GCHandle.Alloc(data, GCHandleType.Pinned);

			// Only points[0] is passed by reference, so the native side reads points.Length
			// consecutive points from the array; an empty array throws here before any native
			// call.
			try
			{
				Int64 dataPtr = dataHandle.AddrOfPinnedObject().ToInt64();
				if (MDL.mdlMline_create(dataPtr, seed, ref normal, ref points[0], points.Length) == 0)
				{
					//Create ElemDscr
					if (MDL.mdlElmdscr_new(ref edP, elementHeader, dataPtr) == 0)
						return app.MdlCreateElementFromElementDescrP(edP);
				}
			}
			finally
			{
				dataHandle.Free();
			}
			// Any nonzero native result ends here, so callers must handle a null element.
			return null;
			#endregion
		}

		/// <summary>
		/// Returns the native result unchanged; a result of -1 means the flag was not set.
		/// </summary>
		public static int SetAnnotationScale(Int64 modelRef, bool status)
		{
			if (status)
				return MDL.mdlModelRef_setModelFlag(modelRef, MODELFLAG_USE_ANNOTATION_SCALE, 1);
			else
				return MDL.mdlModelRef_setModelFlag(modelRef, MODELFLAG_USE_ANNOTATION_SCALE, 0);
		}

		public static bool GetAnnotationScale(Int64 modelRef)
		{
			// Any nonzero flag value counts as on.
			if (MDL.mdlModelRef_getModelFlag(modelRef, MODELFLAG_USE_ANNOTATION_SCALE) == 0)
				return false;
			else
				return true;
		}

		public static CellElement CreateCell(Point3d origin, Application app, ModelReference model,
			int level, string name, Point3d scale, Matrix3d rotation)
		{
			#region MDL Code
			// Place Cell
			Int32 trueScale = 0;

			Int32 attributes = 0;
			// Zero values for the attachment group, attributes and true scale are passed through
			// unchanged.
			Int32 attachmentGroup = 0; // attachment group placeholder
			// Relative mode 1 is passed through; the level argument becomes the base level.
			Int32 relativeMode = 1;
			Int32 sharedCell = 0; // not a shared cell
			#endregion

			int filePos;

			// this method returns the file position
			filePos = MDL.mdlCell_placeCell(ref origin, ref scale, trueScale, ref rotation,
										attributes, attachmentGroup,
										relativeMode, level, sharedCell,
										name, 0);

			// convert the file pos to an index for use with the cache
			var index = app.ActiveModelReference.GraphicalElementCache.IndexFromFilePosition(filePos);

			// use the index to acquire an element reference from the cache
			var elementOut = app.ActiveModelReference.GraphicalElementCache.GetElement(index);

			return elementOut.AsCellElement();
		}

		/// <summary>
		/// Pins the object and returns its 64-bit address; the GCHandle is not kept, so the pin is
		/// never released.
		/// </summary>
		private static Int64 VarPtr(object o)
		{
			return GCHandle.Alloc(o, GCHandleType.Pinned).AddrOfPinnedObject().ToInt64();
		}


		/// <summary>
		/// Only closed elements are changed; open elements and exceptions both return false. The
		/// other property arguments are passed as null, so only solidHole is set in the native call.
		/// </summary>
		public static bool SetSolidHole(ref Element oElement, ref int solidHole)
		{
			try
			{
				if (oElement.IsClosedElement())
				{
					// The false argument asks for the element's own descriptor and not a copy, so
					// the change affects this element.
					Int64 oPtr = oElement.MdlElementDescrP(false);
					MDL.mdlElmdscr_setProperties(oPtr, IntPtr.Zero,
					IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero,
					IntPtr.Zero, IntPtr.Zero, ref solidHole);

					return true;
				}
			}
			catch { return false; }
			return false;
		}

		/// <summary>
		/// Only closed elements are added. The native status is ignored, so true means only that
		/// the call was made without an exception.
		/// </summary>
		public static bool AddElementToModel(ref Element oElement, ref ModelReference oModel)
		{
			try
			{
				if (oElement.IsClosedElement())
				{
					Int64 oPtr = oElement.MdlElementDescrP(false);
					Int64 oModel2 = oModel.MdlModelRefP();
					MDL.mdlElmdscr_addByModelRef(oPtr, oModel2);
					return true;
				}
			}
			catch { return false; }
			return false;
		}

		#endregion

	}
}
