// Stand-in for MicroStation (a CAD system, not rebuilt here): the design file of its COM object
// model with its models, levels, line styles, fonts, text styles, tag sets, views and fence.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Bentley.Interop.MicroStationDGN
{
	public class DesignFile
	{
		internal readonly Application App;
		internal readonly List<string> CellNames = new List<string>();

		internal DesignFile(Application app, string fullName, bool withDefaultModel = true)
		{
			App = app;
			FullName = fullName;
			Levels = new Levels();
			Levels.Add("Default");
			LineStyles = new LineStyles();
			Fonts = new Fonts();
			TextStyles = new TextStyles(Fonts.Cast<Font>().First());
			TagSets = new TagSets();
			Views = new Views(app);
			Fence = new Fence(this);
			Models = new ModelReferences(this);
			if (withDefaultModel) ActiveModel = Models.Create("Default", true);
		}

		public string FullName { get; }
		public string Name => Path.GetFileName(FullName);
		public ModelReferences Models { get; }
		public Levels Levels { get; }
		public LineStyles LineStyles { get; }
		public Fonts Fonts { get; }
		public TextStyles TextStyles { get; }
		public TagSets TagSets { get; }
		public Views Views { get; }
		public Fence Fence { get; }
		internal ModelReference ActiveModel;

		public Level AddNewLevel(string name)
		{
			if (Levels.Find(name) != null) throw new ArgumentException("Level exists: " + name);
			return Levels.Add(name);
		}

		/// <summary>
		/// Always the same generated table here, whatever the file, whereas MicroStation extracts
		/// the design file's own colour table.
		/// </summary>
		public ColorTable ExtractColorTable() { return new ColorTable(ColorTable.Rgb); }

		public Element GetElementByID(ref long id) { return GetElementByID(id); }
		public Element GetElementByID(long id)
		{
			foreach (ModelReference model in Models)
			{
				var e = model.Elements.FirstOrDefault(x => x.ID == id);
				if (e != null) return e;
			}
			return null;
		}
	}

	/// <summary>256 colours, each packed as red + green*256 + blue*65536. Index 0 is white; the others
	/// run through the hues at several levels of brightness.</summary>
	public class ColorTable
	{
		internal static readonly int[] Rgb = Enumerable.Range(0, 256).Select(i =>
		{
			if (i == 0) return 0xFFFFFF;
			double hue = (i % 32) / 32.0 * 6, value = 1 - (i / 32) / 9.0;
			double f = hue - Math.Floor(hue);
			double[] rgb;
			switch ((int)hue)
			{
				case 0: rgb = new[] { 1, f, 0 }; break;
				case 1: rgb = new[] { 1 - f, 1, 0 }; break;
				case 2: rgb = new[] { 0, 1, f }; break;
				case 3: rgb = new[] { 0, 1 - f, 1 }; break;
				case 4: rgb = new[] { f, 0, 1 }; break;
				default: rgb = new[] { 1, 0, 1 - f }; break;
			}
			return (int)(rgb[0] * value * 255) + (int)(rgb[1] * value * 255) * 256 + (int)(rgb[2] * value * 255) * 65536;
		}).ToArray();

		readonly int[] colors;
		internal ColorTable(int[] colors) { this.colors = colors; }
		public int GetColorAtIndex(int index) { return colors[index]; }
	}

	public class Level
	{
		internal Level(string name, int code) { Name = name; Code = code; ID = code; }
		public string Name { get; }
		public int Code { get; }
		public int ID { get; }
		public string Description { get; set; } = "";
		public int ElementColor { get; set; }
		public LineStyle ElementLineStyle { get; set; }
		public int ElementLineWeight { get; set; }
		public bool UsingOverrideColor { get; set; }
		public bool UsingOverrideLineStyle { get; set; }
		public bool UsingOverrideLineWeight { get; set; }
	}

	public class Levels : IEnumerable
	{
		readonly List<Level> levels = new List<Level>();
		internal Level Add(string name) { var l = new Level(name, levels.Count + 1); levels.Add(l); return l; }
		public Level Find(string name, object parent = null) { return levels.FirstOrDefault(l => l.Name == name); }
		/// <summary>
		/// Does nothing here, whereas MicroStation writes level changes back to the design file.
		/// </summary>
		public void Rewrite() { }
		public IEnumerator GetEnumerator() { return levels.GetEnumerator(); }
	}

	public class LineStyle
	{
		internal LineStyle(string name, int number) { Name = name; Number = number; }
		public string Name { get; }
		public int Number { get; }
	}

	/// <summary>The standard line styles 0 to 7. The indexer counts from 1, as COM collections do.</summary>
	public class LineStyles : IEnumerable
	{
		readonly List<LineStyle> styles = Enumerable.Range(0, 8).Select(i => new LineStyle(i.ToString(), i)).ToList();
		internal readonly LineStyle ByLevel = new LineStyle("ByLevel", -1);
		public LineStyle Find(string name, object unused = null) { return styles.FirstOrDefault(s => s.Name == name); }
		public LineStyle this[int index] => styles[index - 1];
		public int Count => styles.Count;
		public IEnumerator GetEnumerator() { return styles.GetEnumerator(); }
	}

	public class Font
	{
		internal Font(int id, string name, MsdFontType type) { ID = id; Name = name; Type = type; }
		public int ID { get; }
		public string Name { get; }
		public MsdFontType Type { get; }
	}

	/// <summary>A new design file's fonts: one MicroStation font and one TrueType font.</summary>
	public class Fonts : IEnumerable
	{
		readonly List<Font> fonts = new List<Font>
		{
			new Font(1, "STANDARD", MsdFontType.msdFontTypeMicroStation),
			new Font(2, "Arial", MsdFontType.msdFontTypeWindowsTrueType),
		};

		public Font Find(MsdFontType type, string name) { return fonts.FirstOrDefault(f => f.Type == type && f.Name == name); }
		public IEnumerator GetEnumerator() { return fonts.GetEnumerator(); }
	}

	public class TextStyle
	{
		internal TextStyle(int id, string name, Font font) { ID = id; Name = name; Font = font; Height = 1; Width = 1; }
		public int ID { get; }
		public string Name { get; }
		public double Height { get; set; }
		public double Width { get; set; }
		public Font Font { get; set; }
		public int Color { get; set; }
		public MsdTextJustification Justification { get; set; }

		internal TextStyle Copy()
		{
			return new TextStyle(ID, Name, Font) { Height = Height, Width = Width, Color = Color, Justification = Justification };
		}
	}

	public class TextStyles : IEnumerable
	{
		readonly List<TextStyle> styles = new List<TextStyle>();
		internal TextStyles(Font font) { styles.Add(new TextStyle(0, "Default", font)); }
		internal TextStyle Default => styles[0];
		public TextStyle Find(string name) { return styles.FirstOrDefault(s => s.Name == name); }
		public IEnumerator GetEnumerator() { return styles.GetEnumerator(); }
	}

	public class TagDefinition
	{
		internal TagDefinition(TagSet set, string name, MsdTagType type) { TagSet = set; Name = name; Type = type; }
		public TagSet TagSet { get; }
		public string Name { get; }
		public MsdTagType Type { get; }
		public bool IsConstant { get; set; }
		public bool IsHidden { get; set; }
		public string Prompt { get; set; }
	}

	public class TagDefinitions : IEnumerable
	{
		readonly TagSet set;
		readonly List<TagDefinition> definitions = new List<TagDefinition>();
		internal TagDefinitions(TagSet set) { this.set = set; }

		public TagDefinition Add(string name, MsdTagType type)
		{
			if (Find(name) != null) throw new ArgumentException("Tag definition exists: " + name);
			var d = new TagDefinition(set, name, type);
			definitions.Add(d);
			return d;
		}

		public TagDefinition Find(string name, object unused = null) { return definitions.FirstOrDefault(d => d.Name == name); }
		public TagDefinition this[string name] => Find(name);
		public IEnumerator GetEnumerator() { return definitions.GetEnumerator(); }
	}

	public class TagSet
	{
		internal TagSet(string name) { Name = name; TagDefinitions = new TagDefinitions(this); }
		public string Name { get; }
		public TagDefinitions TagDefinitions { get; }
	}

	public class TagSets : IEnumerable
	{
		readonly List<TagSet> sets = new List<TagSet>();

		public TagSet Add(string name)
		{
			if (sets.Any(s => s.Name == name)) throw new ArgumentException("Tag set exists: " + name);
			var set = new TagSet(name);
			sets.Add(set);
			return set;
		}

		public TagSet this[string name] => sets.FirstOrDefault(s => s.Name == name);
		public IEnumerator GetEnumerator() { return sets.GetEnumerator(); }
	}

	/// <summary>A view keeps its origin (lower left), extents and rotation; Redraw tells the
	/// view-motion handlers that it moved.</summary>
	public class View
	{
		readonly Application app;
		internal View(Application app, int index) { this.app = app; Index = index; Extents = new Point3d { X = 1000, Y = 1000 }; Rotation = app.Matrix3dIdentity(); }
		public int Index { get; }
		public bool IsOpen { get; set; }
		public bool IsSelected { get; set; }
		public Point3d Origin { get; set; }
		public Point3d Extents { get; set; }
		public Matrix3d Rotation { get; set; }
		/// <summary>The view window's size in pixels.</summary>
		public Point2d Size { get; set; } = new Point2d { X = 1000, Y = 1000 };

		public Point2d GetPixelPosition(ref Point3d point, bool viewCoordinates)
		{
			var local = new Point3d { X = point.X - Origin.X, Y = point.Y - Origin.Y, Z = point.Z - Origin.Z };
			var m = Rotation;
			var p = app.Point3dFromMatrix3dTimesPoint3d(ref m, ref local);
			return new Point2d { X = p.X / Extents.X * Size.X, Y = Size.Y - p.Y / Extents.Y * Size.Y };
		}

		public void Redraw() { app.ViewMoved(this); }
	}

	/// <summary>Eight views; the first is open and selected.</summary>
	public class Views : IEnumerable<View>
	{
		readonly List<View> views;
		internal Views(Application app)
		{
			views = Enumerable.Range(1, 8).Select(i => new View(app, i)).ToList();
			views[0].IsOpen = true;
			views[0].IsSelected = true;
		}
		public View this[int index] => views[index - 1];
		public IEnumerator<View> GetEnumerator() { return views.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>The fence is a closed outline; its contents are the active model's elements whose
	/// range lies inside it, or that overlap it when the overlap setting is on.</summary>
	public class Fence
	{
		readonly DesignFile file;
		Point3d[] outline;
		internal Fence(DesignFile file) { this.file = file; }

		public bool IsDefined => outline != null;

		/// <summary>
		/// view is ignored here, whereas MicroStation defines the fence in that view.
		/// </summary>
		public void DefineFromElement(View view, Element element)
		{
			if (!(element is ClosedElement closed)) throw new ArgumentException("A fence needs a closed element");
			outline = closed.Outline().ToArray();
		}

		public Element CreateElement()
		{
			if (outline == null) throw new InvalidOperationException("No fence is defined");
			var points = outline;
			return file.App.CreateShapeElement1(null, ref points, MsdFillMode.msdFillModeNotFilled);
		}

		/// <summary>
		/// includeLocked and includeInvisible are ignored here, whereas MicroStation leaves locked
		/// and invisible elements out unless they are true.
		/// </summary>
		public ElementEnumerator GetContents(bool includeLocked = false, bool includeInvisible = false)
		{
			var fence = new ShapeElement(outline);
			bool overlap = file.App.ActiveSettings.FenceOverlap;
			var inside = file.ActiveModel.Elements.Where(e => e.IsGraphical && !(e is TagElement)).Where(e =>
			{
				var r = e.Range;
				var corners = new[] { r.Low, r.High, new Point3d { X = r.Low.X, Y = r.High.Y }, new Point3d { X = r.High.X, Y = r.Low.Y } };
				return overlap ? Element.Overlaps(fence.Range, r) : corners.All(fence.Contains);
			});
			return new ElementEnumerator(inside);
		}
	}
}
