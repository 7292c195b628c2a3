// Stand-in for MicroStation CONNECT (a CAD system, not rebuilt here): DgnPlatform's elements.
// Each wraps an element of the COM object model stand-in, which AddToModel adds to its model.
using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.GeometryNET;
using Com = Bentley.Interop.MicroStationDGN;

namespace Bentley.DgnPlatformNET.Elements
{
	public class Element
	{
		internal readonly DgnModel Model;
		internal readonly Com.Element Inner;

		internal Element(DgnModel model, Com.Element inner)
		{
			Model = model;
			Inner = inner;
			Inner.App = model.Model.DesignFile.App;
			Inner.Level = Inner.App.ActiveSettings.Level;
			Inner.LineStyle = Inner.App.ActiveSettings.LineStyle;
		}

		public ElementId ElementId => new ElementId { Value = Inner.ID };

		/// <summary>
		/// Always reports success here, while DgnPlatformNET returns an error status when the
		/// element can't be added.
		/// </summary>
		public StatusInt AddToModel()
		{
			Model.Model.AddElement(Inner);
			return StatusInt.Success;
		}

		/// <summary>Fills the area with the colour.</summary>
		public bool AddSolidFill(uint color, bool alwaysFilled)
		{
			var closed = Inner as Com.ClosedElement;
			if (closed == null) return false;
			closed.FillMode = Com.MsdFillMode.msdFillModeFilled;
			closed.FillColor = (int)color;
			return true;
		}

		public bool AddPattern(PatternParams parameters, DwgHatchDefLine[] hatchLines, int index)
		{
			var closed = Inner as Com.ClosedElement;
			if (closed == null) return false;
			var m = new Com.Matrix3d();
			closed.SetPattern(new Com.Pattern
			{
				Spacing = parameters.PrimarySpacing, Angle = parameters.PrimaryAngle, Spacing2 = parameters.SecondarySpacing,
				Angle2 = parameters.SecondaryAngle, CellName = parameters.CellName, Scale = parameters.Scale, Color = (int)parameters.Color,
				LineWeight = (int)parameters.Weight,
			}, ref m);
			return true;
		}

		/// <summary>Makes the area a hole (true) or solid.</summary>
		public bool SetAreaType(bool hole)
		{
			if (Inner is Com.ClosedElement closed) closed.IsHole = hole;
			return true;
		}

		internal static Com.Point3d[] Master(DgnModel model, IEnumerable<DPoint3d> points) { return points.Select(model.ToMaster).ToArray(); }
	}

	public enum StatusInt { Success = 0 }

	public class ShapeElement : Element
	{
		/// <summary>
		/// The template argument is ignored here, and level and line style come from the active
		/// settings in Element's constructor, whereas DgnPlatformNET copies the new element's
		/// symbology from the template.
		/// </summary>
		public ShapeElement(DgnModel model, Element template, DPoint3d[] points) : base(model, new Com.ShapeElement(Master(model, points))) { }
	}

	public class LineStringElement : Element
	{
		/// <summary>
		/// As with ShapeElement, the template is ignored here, unlike DgnPlatformNET, which takes
		/// symbology from it.
		/// </summary>
		public LineStringElement(DgnModel model, Element template, DPoint3d[] points) : base(model, new Com.LineElement(Master(model, points))) { }
	}

	/// <summary>An area bounded by a chain of elements.</summary>
	public class ComplexShapeElement : Element
	{
		public ComplexShapeElement(DgnModel model, Element template) : base(model, new Com.ComplexShapeElement(new Com.ChainableElement[0])) { }

		public void AddComponentElement(Element element) { Inner.Children.Add(element.Inner); }
		public void AddComponentComplete() { }
	}

	/// <summary>An area with holes: a group of the solid and its holes.</summary>
	public class GroupedHoleElement : Element
	{
		public GroupedHoleElement(DgnModel model, Element solid, ElementAgenda holes)
			: base(model, new Com.CellElement("", new[] { solid.Inner }.Concat(holes.Elements.Select(h => h.Inner)), new Com.Point3d()))
		{
			foreach (var hole in holes.Elements) hole.SetAreaType(true);
		}

		public new bool AddSolidFill(uint color, bool alwaysFilled)
		{
			foreach (var closed in Inner.Children.OfType<Com.ClosedElement>().Where(c => !c.IsHole))
			{
				closed.FillMode = Com.MsdFillMode.msdFillModeFilled;
				closed.FillColor = (int)color;
			}
			return true;
		}
	}

	public static class TextHandlerBase
	{
		/// <summary>A text element of the text block.</summary>
		public static Element CreateElement(Element template, TextBlock text)
		{
			var app = text.Model.Model.DesignFile.App;
			var rotation = app.Matrix3dFromAxisAndRotationAngle(2, text.Orientation.Rotation.Radians);
			var origin = text.Model.ToMaster(text.Origin);
			var element = app.CreateTextElement1(null, text.Text, ref origin, ref rotation);
			element.TextStyle = text.Run.Style.Copy();
			if (text.Run.FontSize is DPoint2d size)
			{
				element.TextStyle.Height = size.X / text.Model.Model.UORsPerMasterUnit;
				element.TextStyle.Width = size.Y / text.Model.Model.UORsPerMasterUnit;
			}
			if (text.Run.font != null) element.TextStyle.Font = text.Run.font;
			element.TextStyle.Justification = (Com.MsdTextJustification)text.Paragraph.Justification;
			return new Element(text.Model, element);
		}
	}

	public class CurvePathQuery
	{
		readonly Element element;
		CurvePathQuery(Element element) { this.element = element; }

		public static CurvePathQuery GetAsCurvePathQuery(Element element) { return new CurvePathQuery(element); }

		/// <summary>The element's area in UORs: its outer boundary, then its holes.</summary>
		public CurveVector GetCurveVector()
		{
			double u = element.Model.Model.UORsPerMasterUnit;
			var areas = element.Inner is Com.ClosedElement c ? new[] { c } : element.Inner.Children.OfType<Com.ClosedElement>().OrderBy(a => a.IsHole).ToArray();
			return new CurveVector(areas.Select(a => a.Outline().Select(p => new DPoint3d(p.X * u, p.Y * u, p.Z * u)).ToArray()));
		}
	}
}
