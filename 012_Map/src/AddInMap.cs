using System;
using System.Collections.Generic;
using System.Linq;
using System.AddIn.Pipeline;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Map
{
	#region Enumerations

	/// <summary>
	/// Indicates what priority an error message has.
	/// </summary>
	[Flags]
	public enum MessagePriority
	{
		/// <summary>
		/// None
		/// </summary>
		None,
		/// <summary>
		/// Low
		/// </summary>
		Low,
		/// <summary>
		/// Medium
		/// </summary>
		Medium,
		/// <summary>
		/// High
		/// </summary>
		High
	}

	/// <summary>
	/// Indicates what type an <see cref="IAnnotation"/> is.
	/// </summary>
	[Flags]
	public enum AnnotationContractType
	{
		/// <summary>
		/// Text
		/// </summary>
		Text,
		/// <summary>
		/// Rasterstyle tag based. Only used with Oracle maps
		/// </summary>
		Tag
	}

	/// <summary>
	/// Indicates what type a <see cref="IDataItem"/> is.
	/// </summary>
	[Flags]
	public enum DataItemType
	{
		/// <summary>
		/// Set of tags
		/// </summary>
		TagSet,
		/// <summary>
		/// Tag
		/// </summary>
		Tag,
		/// <summary>
		/// Data
		/// </summary>
		Data,
		/// <summary>
		/// Resource
		/// </summary>
		Resource,
		/// <summary>
		/// Extended data
		/// </summary>
		XData,
		/// <summary>
		/// Link to a feature, ie a named connector
		/// </summary>
		FeatureLink,
		/// <summary>
		/// Link to a database in a bentley GeoStreams Server
		/// </summary>
		DatabaseLink
	}

	/// <summary>
	/// Indicates what type of geometry a <see cref="IGeometry"/> is.
	/// </summary>
	[Flags]
	public enum GeometryType
	{
		/// <summary>
		/// Point
		/// </summary>
		Point,
		/// <summary>
		/// Line
		/// </summary>
		Line,
		/// <summary>
		/// MultiLine
		/// </summary>
		MultiLine,
		/// <summary>
		/// Shape
		/// </summary>
		Shape,
		/// <summary>
		/// Polygon
		/// </summary>
		Polygon,
		/// <summary>
		/// MultiPolygon
		/// </summary>
		MultiPolygon,
		/// <summary>
		/// Curve
		/// </summary>
		Curve,
		/// <summary>
		/// Annotation
		/// </summary>
		Annotation,
		/// <summary>
		/// Data
		/// </summary>
		Data,
		/// <summary>
		/// Tag
		/// </summary>
		Tag,
		/// <summary>
		/// Geometry
		/// </summary>
		Geometry
	}

	/// <summary>
	/// Indicates what mode a <see cref="IFeature"/> is filled/lined with.
	/// </summary>
	[Flags]
	public enum FillModeEnum
	{
		/// <summary>
		/// Filled
		/// </summary>
		Filled,
		/// <summary>
		/// Notfilled
		/// </summary>
		NotFilled,
		/// <summary>
		/// Outline
		/// </summary>
		OutLined
	}

	/// <summary>
	/// Indicates what shape the endpoint of lines should have
	/// </summary>
	[Flags]
	public enum EndCapStyle
	{
		/// <summary>
		/// Rounded
		/// </summary>
		Round = 1,
		/// <summary>
		/// Flat
		/// </summary>
		Flat = 2,
		/// <summary>
		/// Squared
		/// </summary>
		Square = 3
	}

	/// <summary>
	/// Indicates what version of the Geography Markup Language is to be used.
	/// </summary>
	[Flags]
	public enum GMLversion
	{
		/// <summary>
		/// v2.1.2 Dec 2003
		/// </summary>
		v212,
		/// <summary>
		/// v3.1.1 Feb 2005
		/// </summary>
		v311,
		/// <summary>
		/// v3.2.1 Feb 2005
		/// </summary>
		v321
	}

	/// <summary>
	/// Indicates how shapes are created.
	/// </summary>
	[Flags]
	public enum PatternModeEnum
	{
		/// <summary>
		/// None
		/// </summary>
		None,
		/// <summary>
		/// Uses Cell
		/// </summary>
		Cell,
		/// <summary>
		/// Uses Hatch
		/// </summary>
		Hatch,
		/// <summary>
		/// Uses crosshatch
		/// </summary>
		Crosshatch
	}

	/// <summary>
	/// Indicates how geometries should be evaluated during a scan.
	/// </summary>
	[Flags]
	public enum GeometryOperation
	{
		/// <summary>
		/// Geometry A contains geometry B
		/// </summary>
		Contains,
		/// <summary>
		/// Geometry A is covered by geometry B
		/// </summary>
		CoveredBy,
		/// <summary>
		/// Geometry A covers geometry B
		/// </summary>
		Covers,
		/// <summary>
		/// Geometry A crosses geometry B
		/// </summary>
		Crosses,
		/// <summary>
		/// Geometry A and geometry B are disjoint
		/// </summary>
		Disjoint,
		/// <summary>
		/// Geometry A intersects geometry B
		/// </summary>
		Intersects,
		/// <summary>
		/// Geometry A overlaps geometry B
		/// </summary>
		Overlaps,
		/// <summary>
		/// Geometry A touches geometry B
		/// </summary>
		Touches,
		/// <summary>
		/// Geometry A is within geometry B
		/// </summary>
		Within
	}
	#endregion

	/// <summary>
	/// A range that has LowRange and HighRange values for X, Y, Z values
	/// if the map is zoomed in, the lowRange and highRange will be the same as the
	/// view the user sees.
	/// </summary>
	public interface IBox
	{
		/// <summary>
		/// Low point in Map
		/// </summary>
		IPoint Low
		{
			get;
		}

		/// <summary>
		/// High point in Map
		/// </summary>
		IPoint High
		{
			get;
		}

		/// <summary>
		/// High point in pixels
		/// </summary>
		IPoint PixelHigh
		{
			get;
		}

		/// <summary>
		/// Low Point in pixels
		/// </summary>
		IPoint PixelLow
		{
			get;
		}
	}

	/// <summary>
	/// Defines how coordinates in a model gets translated to real world coordinates
	/// </summary>
	public interface ICoordinateSystem
	{
		/// <summary>
		/// The name of the coordinatesystem
		/// </summary>
		string Name
		{
			// Used as the display and lookup name of the coordinate system. It is a plain string,
			// so nothing here enforces uniqueness.
			get;
			set;
		}
		/// <summary>
		/// The numeric European Petroleum Survey Group Geodetic Parameter Dataset code identifying the coordinate system
		/// </summary>
		string EPSG
		{
			// Kept as a string rather than a number, so callers must parse it themselves before
			// comparing codes numerically.
			get;
			set;
		}
		/// <summary>
		/// A descriptive text about the coordinatesystem
		/// </summary>
		string Description
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Defines how two coordinate systems should be transformed from one into the other
	/// The application has a standard set of transformations depending on the coordinatesystems involved
	/// But some of these transformations may not apply to your specific project area, so you may need to 
	/// create your own transformations
	/// </summary>
	public interface ITransformation
	{
		/// <summary>
		/// The provider of the transformation
		/// </summary>
		ITransformationProvider Provider
		{
			// The provider that produced this transformation, so a caller can tell which
			// ITransformationProvider answered GetTransformation.
			get;
		}
		/// <summary>
		/// The coordinate system for the map
		/// </summary>
		ICoordinateSystem MapCoordinateSystem
		{
			// The side that MapToFeature converts from and FeatureToMap converts to.
			get;
		}
		/// <summary>
		/// The coordinate system for the feature
		/// </summary>
		ICoordinateSystem FeatureCoordinateSystem
		{
			// The side that FeatureToMap converts from and MapToFeature converts to.
			get;
		}
		/// <summary>
		/// Converts from map to feature coordinates
		/// </summary>
		/// <param name="point">The point to transfrom</param>
		void MapToFeature(ref IPoint point);
		/// <summary>
		/// Converts from feature to map coordinates
		/// </summary>
		/// <param name="point">The point to transform</param>
		void FeatureToMap(ref IPoint point);
		/// <summary>
		/// Converts from map to featureCoordinates
		/// </summary>
		/// <param name="point">The point to transform</param>
		/// <param name="mapHeight">If no z value or invalid format then specify the height on the map</param>
		/// <param name="featureHeight">If no z value or invalid format then specify the height on the feature</param>
		void MapToFeature(ref IPoint point, string mapHeight, string featureHeight);
		/// <summary>
		/// Converts from feature to map coordinates
		/// </summary>
		/// <param name="point">The point to transform</param>
		/// <param name="mapHeight">If no z value or invalid format, then specify the height on the map</param>
		/// <param name="featureHeight">If no z value or invalid format, then specify the height on the feature</param>
		void FeatureToMap(ref IPoint point, string mapHeight, string featureHeight);
	}

	/// <summary>
	/// Scale is the ratio between a distance on a map and the actual distance in the real world
	/// A Scale has a name, which often is shown in the map, and a value, which is the ratio
	/// Example: Scale 1:25000 means that 1 cm on the map is &lt;25 000 cm&gt; 250 m in the 
	/// real world. If the map is measured in meters the Scale value would be 25 000 and if
	/// measured in feet the Scale value would be 0.000250
	/// That means that because Maps comes in different units, the Scale also must take this into
	/// consideration.
	/// </summary>
	public interface IScale
	{
		/// <summary>
		/// The display name of the Scale
		/// </summary>
		string Name
		{
			// The label shown to the user. Value, not Name, is what carries the ratio.
			get;
			set;
		}
		/// <summary>
		/// The value of the Scale (see formula above)
		/// </summary>
		double Value
		{
			// The ratio depends on the map units. The same 1:25000 scale stores a different Value
			// in a map measured in meters than in one measured in feet.
			get;
			set;
		}
	}

	/// <summary>
	/// Annotation holds information for a text or a tag
	/// </summary>
	public interface IAnnotation : IGeometry
	{
		/// <summary>
		/// Holds the name of the annotation
		/// For example, used in oracle to indicate locale of the text or tag
		/// </summary>
		string Name
		{
			// Free text. Nothing in the contract ties it to Content or to AnnotationType.
			get;
			set;
		}
		/// <summary>
		/// Content holds the actual text or tag value
		/// </summary>
		string Content
		{
			get;
			set;
		}
		/// <summary>
		/// The rotation of text or tag (in radians)
		/// </summary>
		double Rotation
		{
			// Held in radians as a double, unlike IFeature.Rotation, which is a string. Convert
			// when copying one into the other.
			get;
			set;
		}
		/// <summary>
		/// The position where to place the annotation
		/// </summary>
		IPoint Origin
		{
			get;
			set;
		}
		/// <summary>
		/// Type of annotation, Text/Tag
		/// </summary>
		AnnotationContractType AnnotationType
		{
			// Picks how Content is read: as literal text, or as a tag value.
			get;
			set;
		}
		/// <summary>
		/// Event that is raised when a feature is applied to the Annotation
		/// </summary>
		event EventHandler<GeometryEventArgs> ThemeChanged;
		/// <summary>
		/// Event that is raised when the content is changed
		/// </summary>
		event EventHandler<GeometryEventArgs> DataChanged;
	}

	/// <summary>
	/// A curve geometry. Like every concrete geometry contract here, it declares its own
	/// ThemeChanged and DataChanged events. IGeometry does not declare them, so a caller holding
	/// only an IGeometry must cast to the concrete interface before it can subscribe.
	/// </summary>
	public interface ICurve : IGeometry
	{
		/// <summary>
		/// Get-only. The list reference cannot be replaced, so edits to the curve go through this
		/// list's own Add and Remove.
		/// </summary>
		IList<IPoint> Points
		{
			get;
		}
		/// <summary>
		/// Raised when a feature is applied to the geometry as a theme. Clearing it through
		/// IGeometry.ClearTheme is also a theme change.
		/// </summary>
		event EventHandler<GeometryEventArgs> ThemeChanged;
		/// <summary>
		/// Raised when the geometry's content or data changes.
		/// </summary>
		event EventHandler<GeometryEventArgs> DataChanged;
	}

	/// <summary>
	/// A single open polyline. A multi-part line is an IMultiLine built from several of these.
	/// </summary>
	public interface ILine : IGeometry
	{
		/// <summary>
		/// Ordered vertices of the line. The order of the list is the drawing order.
		/// </summary>
		IList<IPoint> Points
		{
			get;
		}
		/// <summary>
		/// Same theme notification as on ICurve. It is declared separately on each geometry
		/// contract.
		/// </summary>
		event EventHandler<GeometryEventArgs> ThemeChanged;
		/// <summary>
		/// Same data notification as on ICurve.
		/// </summary>
		event EventHandler<GeometryEventArgs> DataChanged;
	}
	/// <summary>
	/// A collection of ILine parts treated as one geometry.
	/// </summary>
	public interface IMultiLine : IGeometry
	{
		/// <summary>
		/// Get-only list of the parts. Each part is a full ILine with its own events.
		/// </summary>
		IList<ILine> Lines
		{
			get;
		}
		/// <summary>
		/// Raised for the whole multi-line. The events of the parts are separate.
		/// </summary>
		event EventHandler<GeometryEventArgs> ThemeChanged;
		/// <summary>
		/// Raised for the whole multi-line. The events of the parts are separate.
		/// </summary>
		event EventHandler<GeometryEventArgs> DataChanged;
	}
	/// <summary>
	/// A single closed ring. IsOuterBoundary tells whether the ring bounds an area or cuts a hole
	/// in one inside an IPolygon.
	/// </summary>
	public interface IShape : IGeometry
	{
		/// <summary>
		/// Read-only. Whether a ring is outer or inner is decided by the implementation, not by the
		/// caller.
		/// </summary>
		bool IsOuterBoundary
		{
			get;
		}
		/// <summary>
		/// Read-only and derived from Points. It is in squared edit units, for example square
		/// meters when edit units are meters.
		/// </summary>
		double Area
		{
			get;
		}
		/// <summary>
		/// The ring's vertices in drawing order.
		/// </summary>
		IList<IPoint> Points
		{
			get;
		}
		/// <summary>
		/// Theme notification for this ring alone.
		/// </summary>
		event EventHandler<GeometryEventArgs> ThemeChanged;
		/// <summary>
		/// Data notification for this ring alone.
		/// </summary>
		event EventHandler<GeometryEventArgs> DataChanged;
	}
	/// <summary>
	/// An area made of IShape rings, typically one outer ring and any number of inner ones.
	/// </summary>
	public interface IPolygon : IGeometry
	{
		/// <summary>
		/// Get-only list of the rings. Check IsOuterBoundary to tell outer rings from holes.
		/// </summary>
		IList<IShape> Shapes
		{
			get;
		}
		/// <summary>
		/// Read-only and derived from Shapes, in squared edit units.
		/// </summary>
		double Area
		{
			get;
		}
		/// <summary>
		/// Theme notification for the polygon as a whole.
		/// </summary>
		event EventHandler<GeometryEventArgs> ThemeChanged;
		/// <summary>
		/// Data notification for the polygon as a whole.
		/// </summary>
		event EventHandler<GeometryEventArgs> DataChanged;
	}
	/// <summary>
	/// A collection of independent IPolygon areas treated as one geometry.
	/// </summary>
	public interface IMultiPolygon : IGeometry
	{
		/// <summary>
		/// Get-only list of the polygons. Each keeps its own rings and events.
		/// </summary>
		IList<IPolygon> Polygons
		{
			get;
		}
		/// <summary>
		/// Theme notification for the whole multi-polygon.
		/// </summary>
		event EventHandler<GeometryEventArgs> ThemeChanged;
		/// <summary>
		/// Data notification for the whole multi-polygon.
		/// </summary>
		event EventHandler<GeometryEventArgs> DataChanged;
	}
	/// <summary>
	/// A point is itself an IGeometry, so every vertex list above holds full geometries, each with
	/// its own events, and not plain coordinate pairs.
	/// </summary>
	public interface IPoint : IGeometry
	{
		/// <summary>
		/// In the units of the coordinate system the point is expressed in. ITransformation
		/// rewrites X, Y and Z in place or replaces the point.
		/// </summary>
		double X
		{
			get;
			set;
		}
		double Y
		{
			get;
			set;
		}
		/// <summary>
		/// Read by the height-aware transformation overloads. When it holds no usable value, those
		/// overloads fall back on their height arguments.
		/// </summary>
		double Z
		{
			get;
			set;
		}
		/// <summary>
		/// Theme notification for this point.
		/// </summary>
		event EventHandler<GeometryEventArgs> ThemeChanged;
		/// <summary>
		/// Data notification for this point.
		/// </summary>
		event EventHandler<GeometryEventArgs> DataChanged;
	}
	/// <summary>
	/// A tree node of attached data. Data holds child items, so an item of type TagSet can contain
	/// Tag items.
	/// </summary>
	public interface IDataItem
	{
		/// <summary>
		/// The name GetData uses, together with an Id, to find the data item closest to a geometry.
		/// </summary>
		string Name { get; set; }
		/// <summary>
		/// The value, held as text whatever DataType says.
		/// </summary>
		string Content { get; set; }
		/// <summary>
		/// A settable flag. The contract itself does not stop writes to Content when this is true.
		/// </summary>
		bool ReadOnly { get; set; }
		bool Visible { get; set; }
		/// <summary>
		/// Tells how Name and Content should be read, for example as a link or as a resource.
		/// </summary>
		DataItemType DataType { get; set; }
		/// <summary>
		/// Child items. The list can be replaced, so do not hold on to an earlier reference and
		/// expect it to track later changes.
		/// </summary>
		IList<IDataItem> Data { get; set; }
	}

	/// <summary>
	/// Feature is the definition of what the map element should look like.
	/// It has a name.
	/// It requires that Level names are unique within a model. 
	/// </summary>
	public interface IFeature
	{
		/// <summary>
		/// The name of the definition
		/// This is the most important part of the Feature
		/// For Military features like rivers, roads and houses all the elements
		/// will have the same feature name (like road)
		/// </summary>
		string Name
		{
			// The feature name is what links geometries to this styling, so renaming it can detach
			// existing geometries from it.
			get;
			set;
		}
		/// <summary>
		/// A description of the feature definition
		/// A Feature is probably more than just a fill color, strokecolor and thickness.
		/// The Description can include Color, Style and Weight, and in those cases it should be in
		/// html color, css and numeric. The point is that when the feature definition is changed the
		/// changes will be shown on the map elements where it applies (Theme).
		/// </summary>
		string Description
		{
			get;
			set;
		}
		/// <summary>
		/// Formatted according to RGB color. For example, Fuchsia = "FF00FF". Go to "http://www.w3schools.com/css",
		/// click on "Css Colors", "Css color value" and then "Html 4.01 Colors" for a list of predefined colors.
		/// </summary>
		string FillColor
		{
			// RGB in hexadecimal with no prefix, two digits per channel. For example, "FF00FF" is
			// red FF, green 00 and blue FF.
			get;
			set;
		}
		/// <summary>
		/// Same as FillColor
		/// </summary>
		string StrokeColor
		{
			// Same hex format as FillColor, except when ByLevelStrokeColor is true, as noted
			// there.
			get;
			set;
		}
		/// <summary>
		/// The fill transparency of this element. Value should be between 0.0 (Solid) to 1.0 (Invisible)
		/// </summary>
		double Transparency
		{
			// From 0.0, solid, to 1.0, invisible. For example, 0.25 leaves three quarters of the
			// fill showing.
			get;
			set;
		}
		/// <summary>
		/// Paint order. Values should be integers from 0 to 4000, where 4000 is the uppermost 
		/// and 0 is the lowermost. Cells with the same Priority are placed ‘painted’ in the order 
		/// of choice.
		/// </summary>
		double Priority
		{
			// Stored as a double but meant as a whole number from 0 to 4000, with 4000 painted on
			// top. Ties paint in an unspecified order.
			get;
			set;
		}
		/// <summary>
		/// This is a CSS string. That is how it is done in html. See http://www.w3schools/org
		/// For each feature category (click on "Css Tutorial"), then click on feature and
		/// search for a list of all css values
		/// </summary>
		string StrokeStyle
		{
			// A CSS style string, not an enum. The contract does not validate it.
			get;
			set;
		}
		/// <summary>
		/// This is a numeric value that indicates the weight of the properties displayed,
		/// such as text, patterns, lines, etc. If weight is omitted then the default setting 
		/// should be 1.
		/// </summary>
		int StrokeWeight
		{
			// When weight is not given, use 1.
			get;
			set;
		}
		/// <summary>
		/// Indicates whether or not the element should be filled
		/// </summary>
		FillModeEnum FillMode
		{
			// Chooses between filled, not filled and outline only. PatternMode then decides what a
			// fill consists of.
			get;
			set;
		}
		/// <summary>
		/// Indicates what pattern the element is filled with
		/// </summary>
		PatternModeEnum PatternMode
		{
			// Cell patterns use CellName, CellScale and Spacing. Hatch and crosshatch patterns use
			// Spacing2, Angle and Angle2.
			get;
			set;
		}
		/// <summary>
		/// Is a text string that represents the name of a symbol to be placed
		/// inside of a polygon.
		/// </summary>
		string CellName
		{
			// Names the symbol repeated inside the polygon. It is only meaningful when PatternMode
			// is Cell.
			get;
			set;
		}
		/// <summary>
		/// Is an integer value between 0 and 20. Most often your cells will be set at a 0.0. 
		/// A 1.0 size will allow you to set the size of your polygon pattern small or large. 
		/// CellScale will alter your pattern in relation to the size of the cells.
		/// </summary>
		double CellScale
		{
			// A multiplier for the cell symbol, described as ranging from 0 to 20.
			get;
			set;
		}
		/// <summary>
		/// Used to place a text or a tag on a map
		/// </summary>
		string Content
		{
			// The text or tag placed on the map. When GetContentFromData is true, it is taken from
			// the feature data instead.
			get;
			set;
		}
		/// <summary>
		/// Is a text string that represents the font style and size to use with text
		/// </summary>
		string Font
		{
			get;
			set;
		}
		/// <summary>
		/// Sets the type of text or tag
		/// </summary>
		string Style
		{
			// Chooses the kind of text or tag, alongside AnnotationContractType on the annotation.
			get;
			set;
		}
		/// <summary>
		/// Width and height in edit units (meters in many cases).
		/// </summary>
		double Height
		{
			// In edit units, which are meters in many maps.
			get;
			set;
		}

		/// <summary>
		/// In edit units, the same as Height.
		/// </summary>
		double Width
		{
			get;
			set;
		}
		/// <summary>
		/// Is a text string that represents the rotation of a text or tag
		/// </summary>
		string Rotation
		{
			// Held as a string, unlike IAnnotation.Rotation, which is a double in radians.
			get;
			set;
		}
		/// <summary>
		/// Is a text string that represents the justification option used with text 
		/// or tags.
		/// </summary>
		string Justification
		{
			get;
			set;
		}
		/// <summary>
		/// Is a number used in conjunction with the OffsetY to represent the distance 
		/// from the origin of the text to the actual placement point. OffsetX uses 
		/// the following measurements: -.025 = 2.5% of the percent of the width 
		/// of the text box where the text string will appear. -1.0 = 100% of the width 
		/// of the text box where the text string will appear. - Percentage expressed 
		/// as a decimal fraction. Set to 0.0 default value if there is no change 
		/// to the spacing need.
		/// </summary>
		double OffsetX
		{
			// A fraction of the text box width. For example, -0.025 shifts the placement by 2.5
			// percent of the box and -1.0 by the whole box. Use 0.0 for no shift.
			get;
			set;
		}
		/// <summary>
		/// Is a number used in conjunction with the OffsetX to represent the distance
		/// from the origin of the text to the actual placement point. OffsetY uses the following
		/// measurements: -.025 = 2.5 percent of the percent of the width of the text box 
		/// where the text string will appear. -1.0 = 100 percent of the width of the text 
		/// box where the text string will appear. - Percentage expressed as a decimal fraction
		/// Set to 0.0 default value if there is no change to the spacing need.
		/// </summary>
		double OffsetY
		{
			// The same fractional scheme as OffsetX. For example, -0.5 shifts the placement by
			// half the box.
			get;
			set;
		}
		/// <summary>
		/// Sets the distance between cells.
		/// Width and height in edit units (meters in many cases).
		/// </summary>
		double Spacing
		{
			// In edit units. It only affects cell patterns.
			get;
			set;
		}
		/// <summary>
		/// Sets the distance between hatches/crosshatches.
		/// Width and height in edit units (meters in many cases).
		/// </summary>
		double Spacing2
		{
			// In edit units. It only affects hatch and crosshatch patterns.
			get;
			set;
		}
		/// <summary>
		/// Sets the angle for hatches/crosshatches.
		/// </summary>
		double Angle
		{
			// The first hatch angle.
			get;
			set;
		}
		/// <summary>
		/// Sets the angle for hatches/crosshatches.
		/// </summary>
		double Angle2
		{
			// The second angle. It is used by crosshatch, where two line sets cross.
			get;
			set;
		}

		/// <summary>
		/// Set if the strokecolor should be affected by the level color of the active model. 
		/// When stroke color is byLevel, then ByLevelStrokeColor is true.
		/// If byLevelStrokeColor is true, then StrokeColor has to be in integer
		/// format, as the interface does not support index format
		/// </summary>
		bool ByLevelStrokeColor
		{
			// When true, StrokeColor must be given as an integer string and not a hex RGB value.
			get;
			set;
		}

		/// <summary>
		/// Set if the stroke style should be applied to the border of the element. 
		/// When stroke color is byLevel, then ByLevelStrokeColor is true.
		/// </summary>
		bool ByLevelStrokeStyle
		{
			// When true, the model level's stroke style replaces StrokeStyle.
			get;
			set;
		}

		/// <summary>
		/// Set if the stroke weight should be applied to the border of the element. The
		/// Applied weight is taken from the weight setting of the model.
		/// When stroke color is byLevel, then ByLevelStrokeColor is true.
		/// </summary>
		bool ByLevelStrokeWeight
		{
			// When true, the model's weight setting replaces StrokeWeight.
			get;
			set;
		}
		/// <summary>
		/// Get-only. Add items through AddData and not by replacing the list.
		/// </summary>
		IList<IDataItem> Data
		{
			get;
		}
		/// <summary>
		/// The content of annotations will be retrieved from the featuredata
		/// </summary>
		bool GetContentFromData
		{
			// When true, Content is read from Data and not from the Content property.
			get;
			set;
		}
		/// <summary>
		/// Appends an item to Data.
		/// </summary>
		void AddData(IDataItem dataItem);
	}

	/// <summary>
	/// A Geometry is a 2D or 3D picture group element placed in the Model. 
	/// A Geometry is associated with features by Level Name. 
	/// </summary>
	public interface IGeometry
	{
		/// <summary>
		/// Geometries that are referenced to a Geometry (Subbelements) is shown for a composite type of Geometry
		/// For example: In Military Symbols the Geometry of a contains one Geometry that holds the icon code
		/// Some Military symbols are special, including arrowheads, stacked symbols and frames. 
		/// Note: In Access Military Symbols and common.grid (formally Transglib)
		/// Some features have Subelement as line_composite. 
		/// </summary>
		IList<IGeometry> Geometries
		{
			// Sub-elements of a composite geometry. Simple geometries may have an empty list here.
			get;
			set;
		}
		/// <summary>
		/// Additional Data associated with a Geometry
		/// </summary>
		IDataItem Data
		{
			// A single root item. GetData searches from here and falls back on the feature link.
			get;
			set;
		}
		/// <summary>
		/// Serves as a container for the coordinates and symbology for the Geometry 
		/// </summary>
		IFeature GeometryFeature
		{
			// The permanent styling of the geometry. Use HasFeature to tell whether one is
			// assigned.
			get;
			set;
		}
		/// <summary>
		/// Thematic Level Name are features which may be temporarily applied to a Geometry.
		/// They do not modify the geometry, instead geometry type and geometry subelement
		/// elements are extracted and used for drawing. The geometry is not altered in any way. 
		/// </summary>
		IFeature ThemeFeature
		{
			// A temporary overlay used only while UseTheme is true. It never alters the geometry
			// itself. Remove it with ClearTheme.
			get;
			set;
		}
		/// <summary>
		/// The type of geometry
		/// </summary>
		GeometryType Type
		{
			// Read-only. Cast to the matching interface, for example ILine for Line, to reach that
			// type's members and events.
			get;
		}
		/// <summary>
		/// A bool that sets if the Geometry is selected or not
		/// </summary>
		bool IsSelected
		{
			get;
			set;
		}
		/// <summary>
		/// Property, if theme is to be used or not
		/// </summary>
		bool UseTheme
		{
			// Switches drawing between ThemeFeature and GeometryFeature without discarding the
			// theme.
			get;
			set;
		}
		/// <summary>
		/// Circumference of the Geometry
		/// </summary>
		IBox BoundingBox
		{
			// Read-only. It holds both map coordinates and pixel coordinates.
			get;
		}
		/// <summary>
		/// The internal ID that is used for the Geometry
		/// </summary>
		Guid ID
		{
			// Settable. Keep it unique within a model, since it is the geometry's internal
			// identity.
			get;
			set;
		}
		/// <summary>
		/// If a geometry is visual or not
		/// </summary>
		bool Visible
		{
			get;
			set;
		}
		/// <summary>
		/// A bool that tells if the geometry has a feature assigned to it
		/// </summary>
		bool HasFeature
		{
			get;
		}
		/// <summary>
		/// Displayfilter caused by Building, Section or Group Module modifications
		/// Used for displaying Geometries on Elevations, Sections, or Groups.
		/// </summary>
		ILayer Layer
		{
			// A display filter. The IModel.AddReference notes recommend it for controlling how
			// referenced geometries are displayed.
			get;
			set;
		}
		/// <summary>
		/// If this is set to true then the geometry will be placed as a temporary geometry
		/// on the map. This means that it will be preview, so it disappears after refresh,
		/// begin edit or after GeoGraphics has stored the Geometry (or when the geometry 
		/// are no longer in call context, see below). This is done by when creating the 
		/// geometry in a separate thread, but the thread needs to run until the call 
		/// to GeoGraphics client is done.
		/// </summary>
		bool IsTransient
		{
			// A transient geometry is only a preview. It is dropped on refresh, when editing
			// begins or once the geometry is stored, so the creating thread must stay alive until
			// the host call returns.
			get;
			set;
		}
		/// <summary>
		/// The NativeId of the Geometry
		/// </summary>
		string NativeID
		{
			// The identifier in the host's own storage. It is separate from ID.
			get;
			set;
		}
		/// <summary>
		/// Removes the themeFeature from a geometry, if one exist
		/// </summary>
		void ClearTheme();
		/// <summary>
		/// Updates data 
		/// Notes: Must be done after a location is complete
		/// Additional help: The information added is in a Data Geometry
		/// </summary>
		void UpdateData();
		/// <summary>
		/// Gets a string of the gml data from the Geometry
		/// </summary>
		/// <param name="version">The gml version to use</param>
		/// <param name="tolerance">Tolerance for adaptive snapping</param>
		/// <returns>A string representing the geometry in gml format</returns>
		string GetGML(GMLversion version, double tolerance);
		/// <summary>
		/// This will search for the first geometry.data that has Id or Name property set
		/// if Data can't be found for Tag, the feature link will be used.
		/// </summary>
		/// <returns>The DatatItem closest to the Geometry</returns>
		IDataItem GetData();
	}

	/// <summary>
	/// A Manifest is a parcel of content that is delivered to a client application by 
	/// GeoGraphics. It is a collection of one or more map elements that can be used by the client 
	/// application for:
	/// Storing exercise (server) information
	/// Storing custom symbols
	/// Storing drop sets (drop/top object lists fore use with GeoGraphics)
	/// Configuration file(s) for use with hosting a client application within GeoGraphics.
	/// (This makes it possible for a GeoGraphics end user to control proper initialization 
	/// of client application without having to engage in difficult installation
	/// procedures).
	/// Geometry in a manifest is assumed to be a common addressable abjects
	/// placed on all models. New models received a copy of any geometry in a manifest.
	/// </summary>
	public interface ILayer
	{
		/// <summary>
		/// The name of the Layer
		/// </summary>
		string Name
		{
			// The layer's display name.
			get;
			set;
		}
		/// <summary>
		/// The color of the resulting manifest
		/// </summary>
		string Color
		{
			get;
			set;
		}
		/// <summary>
		/// Sets the priority of the layer
		/// </summary>
		double Priority
		{
			// Paint order for the layer, presumably on the same 0 to 4000 scale as
			// IFeature.Priority.
			get;
			set;
		}
		/// <summary>
		/// Sets the transparency of the layer. Value should be between 0.0 (Solid) to 1.0 (Invisible)
		/// </summary>
		double Transparency
		{
			// From 0.0, solid, to 1.0, invisible, as for IFeature.Transparency.
			get;
			set;
		}
	}

	/// <summary>
	/// One loaded map. Changes made through it raise the events below, so a handler that edits the
	/// model can raise further events.
	/// </summary>
	public interface IModel
	{
		/// <summary>
		/// Is the name of the model
		/// </summary>
		string Name
		{
			// Read-only. The host locates models by this name in CreateModel and DeleteModel.
			get;
		}
		/// <summary>
		/// Is the name of the file held by the model
		/// </summary>
		string FileName
		{
			get;
		}
		/// <summary>
		/// The current coordinate system for the map
		/// </summary>
		ICoordinateSystem CurrentCoordinateSystem
		{
			get;
			// Setting it raises CoordinateSystemChanged.
			set;
		}
		/// <summary>
		/// A collection of images that may be placed in the map
		/// </summary>
		IList<IRaster> Rasters
		{
			// Get-only. Use AddRaster and RemoveRaster to change the contents.
			get;
		}
		/// <summary>
		/// The current scale of the Map
		/// Scaling the image accordingly act as zoom.
		/// </summary>
		double Scale
		{
			get;
			// Setting it acts as a zoom and raises ScaleChanged.
			set;
		}
		/// <summary>
		/// Is used to show annotations scaled or not
		/// </summary>
		bool UseAnnotationScale
		{
			get;
			// Setting it raises UseAnnotationScaleChanged.
			set;
		}
		/// <summary>
		/// Is raised whenever the annotation scale is changed
		/// </summary>
		event EventHandler<ModelEventArgs> UseAnnotationScaleChanged;
		/// <summary>
		/// Is raised whenever the coordinate system is changed
		/// </summary>
		event EventHandler<CoordinateSystemChangedEventArgs> CoordinateSystemChanged;
		/// <summary>
		/// Is raised whenever a geometry is added to the map
		/// </summary>
		event EventHandler<GeometryEventArgs> GeometryAdded;
		/// <summary>
		/// Is raised whenever a geometry is changed
		/// </summary>
		event EventHandler<GeometryEventArgs> GeometryModified;
		/// <summary>
		/// Is raised whenever a geometry is removed
		/// </summary>
		event EventHandler<GeometryEventArgs> GeometryRemoved;
		/// <summary>
		/// Is raised whenever an error occur for instance when
		/// A symbol can't be found for a tag, or coordinatesystem
		/// cant be transformed to another
		/// </summary>
		event EventHandler<ModelErrorEventArgs> Error;
		/// <summary>
		/// Is raised whenever an iteration is made through a collection of geometries
		/// </summary>
		event EventHandler<ScanStepEventArgs> ScanStep;
		/// <summary>
		/// Is raised when the scale of the model is changed
		/// </summary>
		event EventHandler<ModelEventArgs> ScaleChanged;

		/// <summary>
		/// Adds the raster with default clip and inherit settings.
		/// </summary>
		void AddRaster(IRaster raster);
		/// <summary>
		/// The clip and inherit flags are passed to the host as given.
		/// </summary>
		void AddRaster(IRaster raster, bool clip, bool inherit);
		/// <summary>
		/// Should be used with discretion. Suggest that <see cref="IGeometry.Layer"/> be used to set
		/// the display of geometies in this reference.
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="modelName"></param>
		/// <param name="description"></param>
		void AddReference(string fileName, string modelName, string description);
		/// <summary>
		/// Takes the name and not the file name that AddReference was given.
		/// </summary>
		void RemoveReference(string name);
		/// <summary>
		/// Takes the same instance that was passed to AddRaster.
		/// </summary>
		void RemoveRaster(IRaster raster);
		/// <summary>
		/// Adds a geometry to the map
		/// </summary>
		/// <param name="geometry">A geometry to add</param>
		void AddGeometry(IGeometry geometry);
		/// <summary>
		/// Removes a geometry to the map
		/// </summary>
		/// <param name="geometry">A geometry to remove</param>
		void RemoveGeometry(IGeometry geometry);
		/// <summary>
		/// Highlight the geometry by making it more bright
		/// Used when using the mouse so that the user sees that it hits a
		/// geometry
		/// </summary>
		/// <param name="geometry"></param>
		void Highlight(IGeometry geometry);
		/// <summary>
		/// Clears the highlight for nhighlighted geometry
		/// </summary>
		void ClearHighLight();
		/// <summary>
		/// Adds a group of IGeometries to the Map and groups this group in a Geometry 
		/// </summary>
		/// <param name="name">A name for the new group</param>
		/// <param name="geometries">A set of geometries to group</param>
		void PlaceGeometryCollection(string name, IList<IGeometry> geometries);
		/// <summary>
		/// Selects A Geometry
		/// </summary>
		/// <param name="geometry">A geometry to be marked selected</param>
		void SelectGeometry(IGeometry geometry);
		/// <summary>
		/// Unselects all selected geometries
		/// </summary>
		void UnselectAllGeometries();
		/// <summary>
		/// Returns a list of all the selected geometries
		/// </summary>
		/// <returns>A list of geometries that are selected</returns>
		IList<IGeometry> GetSelectedElements();
		/// <summary>
		/// Returns a list of all geometries within a fence
		/// </summary>
		/// <returns>A list of geometries that are within a fence</returns>
		IList<IGeometry> GetElementsByFence();
		/// <summary>
		/// Flood algorithm converter a line geometry surrounding an point
		/// to a polygon geometry.
		/// The flooding creates a polygon from a surrounded area
		/// which again removes the line used to make the area.
		/// </summary>
		/// <param name="point">The point to be flooded</param>
		/// <param name="feature">The feature to apply to the result shape</param>
		/// <returns>The shape created from the flood</returns>
		IShape Flood(IPoint point, IFeature feature);
		/// <summary>
		/// Scans the model for geometries that matches the GeometryType
		/// </summary>
		/// <param name="scanCriteria">The types of geometries to match</param>
		/// <returns>The list of geometries that matches the criteria</returns>
		IList<IGeometry> Scan(IList<GeometryType> scanCriteria);
		/// <summary>
		/// Scans the map for geometries of the specified type and within the specified level names
		/// </summary>
		/// <param name="scanCriteria">Geometries must have any of these types to be added to the result</param>
		/// <param name="levels">Geometries must have any of these levels to be added to the result</param>
		/// <returns>A list of geometries that match the criteria</returns>
		IList<IGeometry> Scan(IList<GeometryType> scanCriteria, IList<IFeature> levels);
		/// <summary>
		/// Runs the Geometry Operation on selected geometries
		/// </summary>
		/// <param name="SelectLevel">The level name to be used with the selection</param>
		/// <param name="resultLevel">The result level name to be used</param>
		/// <param name="geometryOperation">The Geometry Operation to perform</param>
		void SelectedElementsByGeometryOperation(string SelectLevel, string resultLevel, GeometryOperation geometryOperation);
		/// <summary>
		/// Creates a  buffer around some or all geometries with a certain EndCapStyle
		/// </summary>
		/// <param name="distance">This sets the distance in edit units (meters in many cases)</param>
		/// <param name="endCapStyle">This sets the end cap of the buffer</param>
		/// <param name="single">if single is true then every geometry gets a parallel buffer, otherwise
		/// all geometies within the active fence will create the buffer</param>
		void CreateBuffer(double distance, EndCapStyle endCapStyle, bool single);
		/// <summary>
		/// Creates a  buffer around some or all geometries with a certain EndCapStyle and select them
		/// </summary>
		/// <param name="distance">This sets the distance in edit units (meters in many cases)</param>
		/// <param name="endCapStyle">This sets the end cap of the buffer</param>
		/// <param name="single">if single is true then every geometry gets a parallel buffer, otherwise
		/// all geometies within the active fence will create the buffer</param>
		/// <param name="selectLevel">The level name of the geometries to apply the buffer on</param>
		/// <param name="resultLevel">The level name to apply to the buffers</param>
		/// <param name="geometryOperation">The geometry operation to see how buffers intersect with original geometries</param>
		void CreateBufferAndSelect(double distance, EndCapStyle endCapStyle, bool single, string selectLevel, string resultLevel, GeometryOperation geometryOperation);
	}

	/// <summary>
	/// A Host is what you get when you "host" the AddIn Its their pipeline that creates your object gets a ADInView and
	/// you can then call host.GetView() to get the complete view so that you can get the map model.
	/// </summary>
	public interface IHost
	{
		/// <summary>
		/// The name of the Model that is in focus (wich user is editing)
		/// </summary>
		string FileName
		{
			// The file of the model that has focus. It changes when focus moves to another model.
			get;
		}
		/// <summary>
		/// A list of ICoordinateSystem the ice is aware of
		/// </summary>
		IList<ICoordinateSystem> CoordinateSystems
		{
			// Get-only. After editing coordinate systems in ConfigureCoordinateSystems, call
			// ReadCoordinateSystems before trusting this list.
			get;
		}
		/// <summary>
		/// A list of ITransformation
		/// </summary>
		IList<ITransformation> Transformations
		{
			// The transformations the host currently knows, including those from plug-in
			// providers.
			get;
		}
		/// <summary>
		/// A list of IScale the ice has to offer
		/// </summary>
		IList<IScale> Scales
		{
			// The scales offered to the user. Each scale's Value depends on the map units.
			get;
		}
		/// <summary>
		/// Gets or sets the auto refresh property, if true then each change in model will
		/// be automatically redrawn, otherwise refresh need to be done manually when you 
		/// want the model to be updated
		/// </summary>
		bool AutoRefresh
		{
			get;
			// When false, changes stay invisible until Refresh is called. Batch edits can turn it
			// off first and refresh once at the end.
			set;
		}
		/// <summary>
		/// Gets or sets the current model
		/// </summary>
		IModel ActiveModel
		{
			get;
			// Setting it switches the model that the user is editing.
			set;
		}
		/// <summary>
		/// Gets a list of all Models currently loaded in the ICE
		/// </summary>
		IList<IModel> Models
		{
			// Get-only list of every model loaded in the host.
			get;
		}
		/// <summary>
		/// Is raised when a geometry is placed in the map
		/// </summary>
		event EventHandler<GeometryEventArgs> GeometryPlaced;
		/// <summary>
		/// Is raised when a model is added to the ice
		/// </summary>
		event EventHandler<ModelEventArgs> ModelAdded;
		/// <summary>
		/// Is raised when a model browser is changed.
		/// i.e. when it is in focus to change to another 
		/// </summary>
		event EventHandler<ModelEventArgs> ModelChanged;
		/// <summary>
		/// Is raised when a file changes
		/// </summary>
		event EventHandler<ModelEventArgs> FileChanged;
		/// <summary>
		/// Is raised when the host is auto refreshed
		/// </summary>
		event EventHandler<RefreshedEventArgs> AutoRefreshed;
		/// <summary>
		/// Is raised when the host is refreshed
		/// </summary>
		event EventHandler<RefreshedEventArgs> Refreshed;
		/// <summary>
		/// Is raised when a location is complete
		/// </summary>
		event EventHandler<GeometryEventArgs> GeometryLocated;
		/// <summary>
		/// Refreshes the current map any change not refreshed will now be visible afterwards
		/// </summary>
		void Refresh();
		/// <summary>
		/// Reads a variable from the current map and returns the value
		/// This method reads what we call Private environment variables
		/// </summary>
		/// <param name="name">The name of the variable to read</param>
		/// <returns>The value of the private environment variable</returns>
		string ReadVariable(string name);
		/// <summary>
		/// Writes a value to a variable in the current map
		/// This method writes private environment variables
		/// </summary>
		/// <param name="name">The name of the variable to write</param>
		/// <param name="value">The value of the environvarable to write</param>
		void WriteVariable(string name, string value);
		/// <summary>
		/// Writes a message to the user (shows as a alarm window) 
		/// </summary>
		/// <param name="title">Descriptive title to the message</param>
		/// <param name="message">The actual message to show to the user</param>
		/// <param name="priority">The priority of the message</param>
		void WriteMessage(string title, string message, MessagePriority priority);
		/// <summary>
		/// Starts a locate event
		/// </summary>
		void StartLocate(DataItemType filter);
		/// <summary>
		/// Returns the full extent of the current map
		/// If anything has been done that has altered the image
		/// the extent will be updated
		/// </summary>
		/// <returns>The extent of the map</returns>
		IBox GetExtent();
		/// <summary>
		/// Returns the full extent of the active fence
		/// </summary>
		/// <returns></returns>
		IBox GetExtentFromFence();
		/// <summary>
		/// Returns a list of available resource with the speficied type
		/// </summary>
		/// <param name="resourceType">The type of resource</param>
		/// <returns>A list of available tags</returns>
		IList<IDataItem> GetResourceList(IDataItem resourceType);
		/// <summary>
		/// Zooms in on a specific point
		/// </summary>
		/// <param name="point">The point to zoom in on</param>
		/// <param name="extent">
		/// The view area you want to see after the zoom
		/// You can have a non proportioned area
		/// </param>
		/// <param name="showMarker">Shows a graphical marker symbol that are removed on first scolling of zoom</param>
		void Zoom(IPoint point, double extent, bool showMarker);
		/// <summary>
		/// Zoom in on an area with low-high coordinates
		/// </summary>
		/// <param name="low">The low Point of the extent</param>
		/// <param name="high">The high point of the extent</param>
		void Zoom(IPoint low, IPoint high);
		/// <summary>
		/// Zoom in on a geometry by calculating the bounding box of the geometry
		/// </summary>
		/// <param name="geometry"></param>
		void Zoom(IGeometry geometry);
		/// <summary>
		/// Gets a color that matches the color description
		/// </summary>
		/// <param name="color">An RGB string in hex format</param>
		/// <returns>A string that holds the hex value of a Color</returns>
		string GetColor(string color);
		/// <summary>
		/// Brings up the configuration dialog for the ICE to define and edit coordinate systems
		/// </summary>
		void ConfigureCoordinateSystems();
		/// <summary>
		/// Reads the coordinate systems again. Needs to be done when changes are made in the configuration dialog
		/// </summary>
		void ReadCoordinateSystems();
		/// <summary>
		/// Tells the ICE to start the placement operations of a linegeometry
		/// The control is passed on to the user
		/// Releases the thread until the geometry has been successfully added
		/// or the user cancels the operation by pressing esc.
		/// </summary>
		/// <param name="feature">The feature to apply to the geometry</param>
		void PlaceLine(IFeature feature);
		/// <summary>
		/// Tells the ICE to start the placement operations of a polygongeometry
		/// The control is passed on to the user
		/// Releases the thread until the geometry has been successfully added
		/// or the user cancels the operation by pressing esc.
		/// </summary>
		/// <param name="feature">The feature to apply to the geometry</param>
		void PlacePolygon(IFeature feature);
		/// <summary>
		/// Tells the ICE to start the placement operations of a pointgeometry
		/// The control is passed on to the user
		/// Releases the thread until the geometry has been successfully added
		/// or the user cancels the operation by pressing esc.
		/// </summary>
		/// <param name="feature">The feature to apply to the geometry</param>
		void PlacePoint(IFeature feature);
		/// <summary>
		/// Creates a new model
		/// </summary>
		/// <param name="name">The name of the model to create</param>
		/// <returns>The newly created model or an existing model if the name was the same as an existing model</returns>
		IModel CreateModel(string name);
		/// <summary>
		/// Deletes a model with the suplied name
		/// </summary>
		/// <param name="name">The name of a model to delete</param>
		void DeleteModel(string name);
		/// <summary>
		/// Creates a raster that can be added to a model
		/// </summary>
		/// <returns>A new blank raster with default values for width, height and rotation</returns>
		IRaster CreateRaster();
		/// <summary>
		/// Creates a new feature with all default values
		/// </summary>
		/// <returns>A new feature with default values</returns>
		IFeature CreateFeature();
		/// <summary>
		/// Creates a new feature and assignes the specified values to it
		/// </summary>
		/// <param name="name">The name of the feature</param>
		/// <param name="description">The description of the feature</param>
		/// <param name="fillColor">The fill color of the feature</param>
		/// <param name="strokeColor">The stroke color of the feature</param>
		/// <param name="transparency">The transparency of the feature</param>
		/// <param name="priority">The priority the feature</param>
		/// <param name="strokeStyle">The stroke style of the feature</param>
		/// <param name="strokeWeight">the stroke weight of the feature</param>
		/// <param name="fillMode">The fill mode of the feature</param>
		/// <param name="cellName">The cell name of the feature</param>
		/// <param name="cellScale">The cell scale of the feature</param>
		/// <param name="content">The content of the feature</param>
		/// <param name="font">The font of the feature</param>
		/// <param name="style">The style of the feature</param>
		/// <param name="height">The height of the feature</param>
		/// <param name="width">The width of the feature</param>
		/// <param name="rotation">The rotation of the feature</param>
		/// <param name="justification">The justification of the feature</param>
		/// <param name="offsetX">The X offset of the feature</param>
		/// <param name="offsetY">The Y offset of the feature</param>
		/// <param name="spacing">The spacing of the feature</param>
		/// <param name="byLevelStrokeColor">If the feature should fit modellevelstrokecolor</param>
		/// <param name="byLevelStrokeStyle">If the feature hsould fit modellevelstrokestyle</param>
		/// <param name="byLevelStrokeWeight">If the feature should fit modellevelstrokeweight</param>
		/// <param name="patternMode">If the feature uses a pattern</param>
		/// <param name="spacing2">The spacingsecond parameter of the feature</param>
		/// <param name="angle">The angle of the feature</param>
		/// <param name="angle2">The angle second parameter of the feature</param>
		/// <returns>A feature with the values specified</returns>
		IFeature CreateFeature(string name, string description, string fillColor, string strokeColor, double transparency, double priority, string strokeStyle, int strokeWeight, FillModeEnum fillMode, string cellName, double cellScale, string content, string font, string style, double height, double width, string rotation, string justification, double offsetX, double offsetY, double spacing, bool byLevelStrokeColor, bool byLevelStrokeStyle, bool byLevelStrokeWeight, PatternModeEnum patternMode, double spacing2, double angle, double angle2);
	}

	#region Events
	/// <summary>
	/// Arguments for when a model is added to the ice or modified
	/// </summary>
	public abstract class ModelEventArgs : EventArgs
	{
		/// <summary>
		/// Returns the model
		/// </summary>
		public abstract IModel Model
		{
			// Supplied by the host. Plug-ins only read it.
			get;
		}
	}
	/// <summary>
	/// Arguments for when a coordinatesystem is changed in a model
	/// </summary>
	public abstract class CoordinateSystemChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Returns the new coordinate system of the model
		/// </summary>
		public abstract ICoordinateSystem CoordinateSystem
		{
			// The system after the change. The previous one is not carried.
			get;
		}
	}
	/// <summary>
	/// Arguments for when a geometry is modified
	/// </summary>
	public abstract class GeometryEventArgs : EventArgs
	{
		/// <summary>
		/// Returns the geometry
		/// </summary>
		public abstract IGeometry Geometry
		{
			// The geometry that the event concerns.
			get;
		}
	}
	/// <summary>
	/// Arguments for when a data is located successfully
	/// </summary>
	public abstract class DataLocatedEventArgs : EventArgs
	{
		/// <summary>
		/// Returns the DataItem that was located
		/// </summary>
		public abstract IDataItem Data
		{
			// The item that a StartLocate call found.
			get;
		}
	}
	/// <summary>
	/// Arguments for when an iteration us made through a collection of geoemetries
	/// </summary>
	public abstract class ScanStepEventArgs : EventArgs
	{
		/// <summary>
		/// Returns the percent full the scanning has gone
		/// </summary>
		public abstract double Percent
		{
			// Progress of a scan as a percentage, for example 50 when half the geometries have
			// been visited.
			get;
		}
	}
	/// <summary>
	/// Arguments for when the GeoGraphics client application refreshes the view
	/// </summary>
	public abstract class RefreshedEventArgs : EventArgs
	{
		/// <summary>
		///  Returns the host
		/// </summary>
		public abstract IHost Host
		{
			// The host that performed the refresh.
			get;
		}
	}
	/// <summary>
	/// Arguments for when an error occurs
	/// </summary>
	public abstract class ModelErrorEventArgs : EventArgs
	{
		/// <summary>
		/// Returns the geometry on which the error occured
		/// </summary>
		public abstract IGeometry Geometry
		{
			// May refer to a geometry. The error can also be about a coordinate system and not a
			// geometry.
			get;
		}
		/// <summary>
		/// returns the error message
		/// </summary>
		public abstract string Message
		{
			// Text meant for the user.
			get;
		}
		/// <summary>
		/// Returns the priority of the error
		/// </summary>
		public abstract MessagePriority Priority
		{
			// Uses the same scale as the priority passed to IHost.WriteMessage.
			get;
		}
	}
	#endregion

	/// <summary>
	/// An image placed in a model through IModel.AddRaster. Its size and origin are in edit units.
	/// </summary>
	public interface IRaster
	{
		/// <summary>
		/// The file name will point to the source file for the
		/// raster image. The file name can be a relative path to the current
		/// directory of the modeling package.
		/// </summary>
		string File
		{
			// May be relative to the current directory of the modeling package, so it can resolve
			// differently if that directory changes.
			get;
			set;
		}
		/// <summary>
		/// This description holds a descriptible text of the raster image
		/// </summary>
		string Description
		{
			get;
			set;
		}
		/// <summary>
		/// True if the value can only be read
		/// </summary>
		bool IsReadOnly
		{
			get;
			// Settable like any other property. The contract itself does not stop writes to the
			// others.
			set;
		}
		/// <summary>
		/// The height of the raster in edit units (meters in many cases)
		/// </summary>
		double Height
		{
			get;
			// In edit units, which are meters in many maps.
			set;
		}
		/// <summary>
		/// The height of the raster in edit units (meters in many cases)
		/// </summary>
		double Width
		{
			get;
			// In edit units, despite its own comment, which speaks of height.
			set;
		}
		/// <summary>
		/// The origin property is the reference position of 
		/// the lower left corner of the raster image
		/// </summary>
		IPoint Origin
		{
			get;
			// The lower left corner of the image, in map coordinates.
			set;
		}
		/// <summary>
		/// The rotation of the raster image
		/// </summary>
		double Rotation
		{
			get;
			// The contract does not state the unit.
			set;
		}
		/// <summary>
		/// This property is used to transform the image from the center outward
		/// </summary>
		double Affinity
		{
			get;
			// Scales the image outward from its center.
			set;
		}
		/// <summary>
		/// Saves the raster to specified location. At server side all
		/// raster is automatically transfered to the client.
		/// </summary>
		/// <param name="name">The new name of the file</param>
		void SaveAs(string name);
	}

	/// <summary>
	/// A TransformationProvider allows you to implement your own transformations
	/// between one coordinatesystem and another. When a transformation is required
	/// the TransformationProvider asked first, the application checks if one of the
	/// available transformationproviders can give it a transformation. If no one can
	/// the application has a default transformationprovider that can transform between
	/// ICD and any of the Coordinatesystems has added.
	/// </summary>
	[AddInBase()]
	public interface ITransformationProvider
	{
		/// <summary>
		/// Returns a list of available Coordinatesystems
		/// </summary>
		IList<ICoordinateSystem> CoordinateSystems
		{
			// The coordinate systems this provider can transform between. The host may ask it
			// about any pair.
			get;
		}
		/// <summary>
		/// initializes the transformationprovider with the host
		/// </summary>
		/// <param name="host"></param>
		void Initialize(IHost host);
		/// <summary>
		/// Gets a valid transformation for the input and output coordinatesystem
		/// if none is found null is returned.
		/// </summary>
		/// <param name="input">The coordinatesystem to transform from</param>
		/// <param name="output">The coordinatesystem to transform to</param>
		/// <returns>If no transformation could be done, then null is returned</returns>
		ITransformation GetTransformation(ICoordinateSystem input, ICoordinateSystem output);
		/// <summary>
		/// Dispose is never called, so if you need to release memorv you need
		/// to do it somewhere else
		/// </summary>
		void Dispose();
	}

	/// <summary>
	/// An AddInView is the base class, the application looks for so that AddIns
	/// can plug into the application. There is no other requirement for the application
	/// to find an AddIn than to implement the AddInView interface
	/// </summary>
	[AddInBase()]
	public interface IAddIn
	{
		/// <summary>
		/// The host is initialized by the application, it contains the way to communicate
		/// with the application, both to get access to drawing model, and get information
		/// about things. Through host; you can listen for events, such as when a geometry
		/// is added to the map, or if a model has changed. You can also control the application
		/// to show messages, do refreshes and much more.
		/// </summary>
		/// <param name="host">Controls the application</param>
		void Initialize(IHost host);
		/// <summary>
		/// GetUI returns the control to attach to the object model
		/// </summary>
		/// <returns>The user interface</returns>
		System.Windows.FrameworkElement GetUI();
		/// <summary>
		/// Dispose is called when a host is closed, so you must release all
		/// resources before return
		/// </summary>
		void Dispose();
	}
}
