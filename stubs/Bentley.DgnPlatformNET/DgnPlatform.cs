// Stand-in for MicroStation CONNECT (a CAD system, not rebuilt here): the DgnPlatform API the
// CONNECT host uses. It works on the same design file and models as the COM object model
// stand-in: coordinates here are in units of resolution (UORs), which the models keep in master
// units (UORsPerMasterUnit to the unit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.GeometryNET;
using Com = Bentley.Interop.MicroStationDGN;

namespace Bentley.DgnPlatformNET
{
	public class DgnModelRef
	{
		internal readonly Com.ModelReference Model;
		internal DgnModelRef(Com.ModelReference model) { Model = model; }
		public ModelInfo GetModelInfo() { return new ModelInfo(Model); }
	}

	public class DgnModel : DgnModelRef
	{
		internal DgnModel(Com.ModelReference model) : base(model) { }

		/// <summary>The model a handle from ModelReference.MdlModelRefP stands for.</summary>
		public static DgnModel GetDgnModel(IntPtr modelRef)
		{
			var model = Com.ModelReference.FromHandle((int)modelRef) ?? throw new ArgumentException("Unknown model handle " + modelRef);
			return new DgnModel(model);
		}

		public FileLevelCache GetFileLevelCache() { return new FileLevelCache(Model.DesignFile); }
		internal Com.Point3d ToMaster(DPoint3d p) { double u = Model.UORsPerMasterUnit; return new Com.Point3d { X = p.X / u, Y = p.Y / u, Z = p.Z / u }; }
	}

	public class ModelInfo
	{
		readonly Com.ModelReference model;
		internal ModelInfo(Com.ModelReference model) { this.model = model; }
		/// <summary>The master unit is the metre.</summary>
		public double UorPerMeter => model.UORsPerMasterUnit;
		public UnitDefinition GetMasterUnit() { return new UnitDefinition(UnitSystem.Metric); }
	}

	public enum UnitSystem { Metric }

	public class UnitDefinition
	{
		internal UnitDefinition(UnitSystem system) { UnitSystem = system; }
		public UnitSystem UnitSystem { get; }
	}

	public class ScaleIteratorOptions
	{
		internal UnitSystem? System;
		public void SetAllowSingleSystem(UnitSystem system) { System = system; }
	}

	public class ScaleDefinition
	{
		public string Name { get; internal set; }
		public double Prescale { get; internal set; }
		public double Postscale { get; internal set; }
	}

	/// <summary>The custom scales: lines "Name;prescale:postscale" of the file the configuration
	/// variable MS_CUSTOMSCALEDEF names ('#' starts a comment).</summary>
	public class ScaleCollection : IEnumerable<ScaleDefinition>
	{
		readonly List<ScaleDefinition> scales = new List<ScaleDefinition>();

		/// <summary>
		/// This stub never reads the options, so a unit system given through SetAllowSingleSystem
		/// filters nothing, whereas DgnPlatform limits the scales to the allowed system.
		/// </summary>
		public ScaleCollection(ScaleIteratorOptions options)
		{
			var file = Environment.GetEnvironmentVariable("MS_CUSTOMSCALEDEF");
			if (file == null || !File.Exists(file)) return;
			var number = System.Globalization.CultureInfo.InvariantCulture;
			foreach (var line in File.ReadAllLines(file).Where(l => l.Length > 0 && l[0] != '#'))
			{
				var parts = line.Split(';');
				var ratio = parts.Length == 2 ? parts[1].Split(':') : new string[0];
				if (ratio.Length == 2 && double.TryParse(ratio[0], System.Globalization.NumberStyles.Number, number, out double pre)
					&& double.TryParse(ratio[1], System.Globalization.NumberStyles.Number, number, out double post))
					scales.Add(new ScaleDefinition { Name = parts[0].Trim(), Prescale = pre, Postscale = post });
			}
		}

		public IEnumerator<ScaleDefinition> GetEnumerator() { return scales.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class DgnFile
	{
		internal readonly Com.DesignFile File;
		internal DgnFile(Com.DesignFile file) { File = file; }
		public TextStyleCollection GetTextStyles() { return new TextStyleCollection(File.TextStyles.Cast<Com.TextStyle>().Select(s => new DgnTextStyle(s))); }
	}

	public class DgnTextStyle
	{
		internal readonly Com.TextStyle Style;
		internal DgnTextStyle(Com.TextStyle style) { Style = style; }
		public int Id => Style.ID;
		public string Name => Style.Name;
		/// <summary>The active text settings of the file.</summary>
		public static DgnTextStyle GetSettings(DgnFile file) { return new DgnTextStyle(file.File.App.ActiveSettings.TextStyle); }
	}

	public class TextStyleCollection : IEnumerable<DgnTextStyle>
	{
		readonly List<DgnTextStyle> styles;
		internal TextStyleCollection(IEnumerable<DgnTextStyle> styles) { this.styles = styles.ToList(); }
		public IEnumerator<DgnTextStyle> GetEnumerator() { return styles.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public enum DgnLibSelector { fs_dgnlib }

	/// <summary>The DGN libraries of the configuration; this stand-in reads none.</summary>
	public class DgnLibIterator : IEnumerable<DgnFile>
	{
		public DgnLibIterator(DgnLibSelector selector) { }
		public IEnumerator<DgnFile> GetEnumerator() { return Enumerable.Empty<DgnFile>().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public enum DgnFontFilterFlags { All }

	public class DgnFont
	{
		internal readonly Com.Font Font;
		internal DgnFont(Com.Font font) { Font = font; }
		public string Name => Font.Name;
	}

	public static class DgnFontManager
	{
		/// <summary>The active design file's font of that name, or null.</summary>
		public static DgnFont FindSystemFont(string name, DgnFontFilterFlags filter)
		{
			var font = Com.Application.Latest?.ActiveDesignFile.Fonts.Cast<Com.Font>().FirstOrDefault(f => f.Name == name);
			return font == null ? null : new DgnFont(font);
		}
	}

	public struct LevelCode
	{
		internal int Value;
		public static explicit operator LevelCode(int code) { return new LevelCode { Value = code }; }
	}

	public struct LevelId
	{
		internal int Code;
	}

	public enum LevelCacheErrorCode { None, CannotFindLevel }

	public class LevelDefinitionColor { public uint Color { get; internal set; } }
	public class LevelDefinitionLineStyle { public int Style { get; internal set; } }

	public class LevelHandle
	{
		readonly Com.Level level;
		internal LevelHandle(Com.Level level) { this.level = level; }
		public LevelCacheErrorCode Status => level == null ? LevelCacheErrorCode.CannotFindLevel : LevelCacheErrorCode.None;
		public LevelId LevelId => new LevelId { Code = level.Code };
		public uint ByLevelWeight => (uint)level.ElementLineWeight;
		public LevelDefinitionColor GetByLevelColor() { return new LevelDefinitionColor { Color = (uint)level.ElementColor }; }
		public LevelDefinitionLineStyle GetByLevelLineStyle() { return new LevelDefinitionLineStyle { Style = level.ElementLineStyle?.Number ?? 0 }; }
	}

	public class FileLevelCache
	{
		readonly Com.DesignFile file;
		internal FileLevelCache(Com.DesignFile file) { this.file = file; }
		public LevelHandle GetLevelByCode(LevelCode code, bool onlyUsed)
		{
			return new LevelHandle(file.Levels.Cast<Com.Level>().FirstOrDefault(l => l.Code == code.Value));
		}
	}

	public class LineStyleParams { }
	public class DwgHatchDefLine { }

	/// <summary>Symbology set on an element by Apply.</summary>
	public class ElementPropertiesSetter
	{
		readonly List<Action<Elements.Element>> changes = new List<Action<Elements.Element>>();

		public void SetLevel(LevelId level) { changes.Add(e => e.Inner.Level = e.Model.Model.DesignFile.Levels.Cast<Com.Level>().First(l => l.Code == level.Code)); }
		public void SetDisplayPriority(int priority) { changes.Add(e => e.Inner.DisplayPriority = priority); }
		public void SetTransparency(double transparency) { changes.Add(e => e.Inner.Transparency = transparency); }
		public void SetColor(uint color) { changes.Add(e => e.Inner.Color = (int)color); }
		public void SetWeight(uint weight) { changes.Add(e => e.Inner.LineWeight = (int)weight); }
		public void SetFillColor(uint color) { changes.Add(e => { if (e.Inner is Com.ClosedElement c) c.FillColor = (int)color; }); }

		public void SetLinestyle(int style, LineStyleParams parameters)
		{
			changes.Add(e => e.Inner.LineStyle = e.Model.Model.DesignFile.LineStyles.Cast<Com.LineStyle>().FirstOrDefault(s => s.Number == style));
		}

		public bool Apply(Elements.Element element)
		{
			foreach (var change in changes) change(element);
			return true;
		}
	}

	public class ElementAgenda
	{
		internal readonly List<Elements.Element> Elements = new List<Elements.Element>();
		public void Insert(Elements.Element element, bool atEnd) { Elements.Add(element); }
	}

	public class PatternParams
	{
		public DPoint3d Offset { get; set; }
		public uint Color { get; set; }
		public uint Weight { get; set; }
		public uint Style { get; set; }
		public double PrimaryAngle { get; set; }
		public double PrimarySpacing { get; set; }
		public double SecondaryAngle { get; set; }
		public double SecondarySpacing { get; set; }
		public string CellName { get; set; }
		public double Scale { get; set; }
	}

	/// <summary>
	/// This stub's enum has no members, so only the default zero value exists, unlike DgnPlatform,
	/// whose enum names each justification, such as left-top or center-center.
	/// </summary>
	public enum TextElementJustification { }

	public class TextBlockProperties
	{
		public TextBlockProperties(DgnModel model) { }
		public double AnnotationScale { get; set; } = 1;
	}

	public class ParagraphProperties
	{
		public ParagraphProperties(DgnModel model) { }
		public TextElementJustification Justification { get; set; }
	}

	public class RunProperties
	{
		internal readonly Com.TextStyle Style;

		public RunProperties(DgnTextStyle style, DgnModel model) { Style = style.Style; }

		public RunProperties(DgnFont font, DPoint2d size, DgnModel model)
		{
			Style = model.Model.DesignFile.App.ActiveSettings.TextStyle;
			FontSize = size;
			this.font = font.Font;
		}

		internal readonly Com.Font font;
		public DPoint2d? FontSize { get; set; }
	}

	/// <summary>Text with its properties, origin (UORs) and orientation.</summary>
	public class TextBlock
	{
		internal readonly TextBlockProperties Block;
		internal readonly ParagraphProperties Paragraph;
		internal readonly RunProperties Run;
		internal readonly DgnModel Model;
		internal string Text = "";
		internal DPoint3d Origin;
		internal DMatrix3d Orientation;

		public TextBlock(TextBlockProperties block, ParagraphProperties paragraph, RunProperties run, DgnModel model)
		{
			Block = block;
			Paragraph = paragraph;
			Run = run;
			Model = model;
		}

		public void AppendText(string text) { Text += text; }
		public void SetUserOrigin(DPoint3d origin) { Origin = origin; }
		public void SetOrientation(DMatrix3d orientation) { Orientation = orientation; }
	}

	public struct ElementId
	{
		internal long Value;
		public static explicit operator long(ElementId id) { return id.Value; }
	}
}
