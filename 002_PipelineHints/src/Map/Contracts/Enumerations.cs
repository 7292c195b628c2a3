/*
 * Enumerations passed by value through the Map contracts. Apart from EndCapStyle, members take
 * implicit values counting up from 0, so the first listed member is each enum's default.
 */
using System;

namespace Map.Contracts
{
	[Flags]
	public enum AnnotationContractType
	{
		Text,
		Tag
	}
	[Flags]
	public enum DataItemType
	{
		TagSet,
		Tag,
		Data,
		Resource,
		XData,
		FeatureLink,
		DatabaseLink
	}
	/// <summary>
	/// Explicit values start at 1, so default(EndCapStyle), which is 0, matches no named member.
	/// </summary>
	[Flags]
	public enum EndCapStyle
	{
		Round = 1,
		Flat = 2,
		Square = 3
	}
	[Flags]
	public enum FillModeEnum
	{
		Filled,
		NotFilled,
		OutLined
	}
	[Flags]
	public enum GMLversion
	{
		v212,
		v311,
		v321
	}
	[Flags]
	public enum GeometryOperation
	{
		Contains,
		CoveredBy,
		Covers,
		Crosses,
		Disjoint,
		Intersects,
		Overlaps,
		Touches,
		Within

	}
	[Flags]
	public enum GeometryType
	{
		Point,
		Line,
		MultiLine,
		Shape,
		Polygon,
		MultiPolygon,
		Curve,
		Annotation,
		Data,
		Tag,
		Geometry
	}
	[Flags]
	public enum MessagePriorityContract
	{
		None,
		Low,
		Medium,
		High
	}
	[Flags]
	public enum PatternModeEnum
	{
		None,
		Cell,
		Hatch,
		Crosshatch
	}
}
