// Stand-in for MicroStation (a CAD system, not rebuilt here): the value types and enumerations of
// its COM object model. Where the hosts spell a member two ways (msdElementTypeLine / Line), both
// names carry one value.
using System;

namespace Bentley.Interop.MicroStationDGN
{
	public struct Point3d
	{
		public double X;
		public double Y;
		public double Z;
	}

	public struct Point2d
	{
		public double X;
		public double Y;
	}

	public struct Range3d
	{
		public Point3d Low;
		public Point3d High;
	}

	/// <summary>A 3x3 rotation; callers treat it as opaque.</summary>
	public struct Matrix3d
	{
		internal Point3d RowX, RowY, RowZ;
	}

	public enum MsdElementType
	{
		CellHeader = 2, msdElementTypeCellHeader = 2,
		Line = 3, msdElementTypeLine = 3,
		LineString = 4, msdElementTypeLineString = 4,
		Shape = 6, msdElementTypeShape = 6,
		TextNode = 7,
		Curve = 11,
		ComplexString = 12,
		ComplexShape = 14,
		Ellipse = 15,
		Arc = 16,
		Text = 17, msdElementTypeText = 17,
		Surface = 18,
		PointString = 22,
		BsplineCurve = 27,
		Dimension = 33,
		SharedCell = 35, msdElementTypeSharedCell = 35,
		MultiLine = 36,
		Tag = 37, msdElementTypeTag = 37,
		MicroStation = 66, msdElementTypeMicroStation = 66,
		RasterFrame = 94,
	}

	public enum MsdElementSubtype { msdElementSubtypeApplicationElement = 1 }

	public enum MsdMessageCenterPriority
	{
		msdMessageCenterPriorityNone = 0,
		Error = 1, msdMessageCenterPriorityError = 1,
		Warning = 2, msdMessageCenterPriorityWarning = 2,
		Info = 3, msdMessageCenterPriorityInfo = 3,
		Debug = 4,
	}

	public enum MsdFillMode
	{
		msdFillModeUseActive = -1,
		NotFilled = 0, msdFillModeNotFilled = 0,
		Filled = 1, msdFillModeFilled = 1,
		Outlined = 2, msdFillModeOutlined = 2,
		msdFillModeFilledWithOutline = 3,
	}

	public enum MsdChangeTrackAction
	{
		msdChangeTrackActionAdd = 1,
		msdChangeTrackActionDelete = 2,
		msdChangeTrackActionModify = 3,
	}

	public enum MsdModelChangeType
	{
		msdModelChangeTypeActive = 1, Activate = 1,
		Properties = 2, msdModelChangeTypeProperties = 2,
		msdModelChangeTypeSettings = 3,
		UserAnnotationScaleProperties = 4,
		Create = 5,
		Delete = 6,
	}

	public enum MsdModelType { msdModelTypeDefault = 0 }
	public enum MsdConversionMode { msdConversionModeAlways = 0, Native = 1 }
	public enum MsdDrawingMode { Normal = 0, msdDrawingModeHilite = 1, XOR = 2 }
	public enum MsdTransientFlags { msdTransientFlagsSnappable = 1, NoDynamicUpdate = 2 }
	public enum MsdViewMask { msdViewAll = 255, AllViews = 255 }
	public enum MsdFontType { MicroStation = 0, msdFontTypeMicroStation = 0, msdFontTypeWindowsTrueType = 1 }
	public enum MsdXDatumType { msdXDatumTypeString = 1000, msdXDatumTypeControlString = 1002 }
	public enum MsdTagType { msdTagTypeCharString = 1 }
	public enum MsdDatabaseLinkage { msdDatabaseLinkageQuery = 1, msdDatabaseLinkageInformix = 2 }
	public enum MsdAttachMode { msdAttachModeLink = 1, msdAttachModeHierarchical = 2 }
	public enum MsdRasterDisplayPriorityPlane { msdRasterDisplayPriorityPlaneBack = 0, msdRasterDisplayPriorityPlaneUnderlay = 1 }
	public enum MsdReferenceSystem { msdReferenceSystemUor = 1, msdReferenceSystemView = 2 }

	[Flags]
	public enum MsdFileAccessMode { msdFileAccessModeRead = 1, msdFileAccessModeWrite = 2, msdFileAccessModeReadWrite = 3 }

	public enum MsdTextJustification
	{
		msdTextJustificationLeftTop = 0,
		msdTextJustificationLeftCenter = 1,
		msdTextJustificationLeftBottom = 2,
		msdTextJustificationCenterTop = 6,
		msdTextJustificationCenterCenter = 7,
		msdTextJustificationCenterBottom = 8,
		msdTextJustificationRightTop = 12,
		msdTextJustificationRightCenter = 13,
		msdTextJustificationRightBottom = 14,
	}

	/// <summary>Locate tools started with CommandState.StartLocate.</summary>
	public interface ILocateCommandEvents
	{
		void Accept(Element element, ref Point3d point, View view);
		void Cleanup();
		void LocateFailed();
		void LocateFilter(Element element, ref Point3d point, ref bool accepted);
		void LocateReset();
		void Start();
	}

	/// <summary>Placement tools started with CommandState.StartPrimitive.</summary>
	public interface IPrimitiveCommandEvents
	{
		void Cleanup();
		void DataPoint(ref Point3d point, View view);
		void Dynamics(ref Point3d point, View view, MsdDrawingMode drawMode);
		void Keyin(string keyin);
		void Reset();
		void Start();
	}

	/// <summary>Told of every element added, changed or deleted in a model.</summary>
	public interface IChangeTrackEvents
	{
		void ElementChanged(Element afterChange, Element beforeChange, MsdChangeTrackAction action, ref bool cantBeUndone);
	}

	/// <summary>Told when a model is activated or its properties or settings change.</summary>
	public interface IModelChangeEvents
	{
		void ModelChange(ModelReference model, MsdModelChangeType change);
	}

	/// <summary>Told when a view has been panned or zoomed.</summary>
	public interface IViewMotionEvents
	{
		void AfterMotion(View view);
	}
}
