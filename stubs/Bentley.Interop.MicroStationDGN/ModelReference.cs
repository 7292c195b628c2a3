// Stand-in for MicroStation (a CAD system, not rebuilt here): models of its COM object model. A
// model keeps the elements added to it, its selection set and its reference attachments; scans
// filter those elements by type, level, range and user attribute.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Bentley.Interop.MicroStationDGN
{
	public class ModelReference
	{
		internal readonly DesignFile File;
		internal readonly List<Element> Elements = new List<Element>();
		readonly List<Element> selection = new List<Element>();
		SheetDefinition sheet = new SheetDefinition { AnnotationScaleFactor = 1 };
		static readonly Dictionary<int, ModelReference> handles = new Dictionary<int, ModelReference>();
		readonly int handle;

		internal ModelReference(DesignFile file, string name, bool is3D)
		{
			File = file;
			Name = name;
			Is3D = is3D;
			Attachments = new Attachments(this);
			GraphicalElementCache = new ElementCache(this);
			lock (handles) { handle = handles.Count + 1; handles[handle] = this; }
		}

		/// <summary>The model a handle from MdlModelRefP stands for.</summary>
		internal static ModelReference FromHandle(int handle)
		{
			lock (handles) return handles.TryGetValue(handle, out var model) ? model : null;
		}

		public string Name { get; }
		public bool Is3D { get; }
		public DesignFile DesignFile => File;
		public bool IsActive => File.ActiveModel == this;
		/// <summary>
		/// This stub fixes the value at 1000; in MicroStation it comes from the model's working
		/// units.
		/// </summary>
		public double UORsPerMasterUnit => 1000;
		public Attachments Attachments { get; }
		public ElementCache GraphicalElementCache { get; }
		public virtual Levels Levels => File.Levels;
		/// <summary>The geographic coordinate system, null when none is assigned.</summary>
		public GeographicCoordinateSystem GCS { get; set; }

		public void Activate()
		{
			File.ActiveModel = this;
			File.App.ModelChanged(this, MsdModelChangeType.msdModelChangeTypeActive);
		}

		public void AddElement(Element element)
		{
			if (element.ModelReference != null) throw new InvalidOperationException("The element is already in a model");
			element.App = File.App;
			element.ModelReference = this;
			if (element.ID == 0) element.ID = File.App.NextId();
			Elements.Add(element);
			foreach (var tag in element.Tags.Where(t => t.ModelReference == null)) AddElement(tag);
			File.App.ElementChanged(element, null, MsdChangeTrackAction.msdChangeTrackActionAdd);
		}

		public void RemoveElement(Element element)
		{
			if (!Elements.Remove(element)) throw new ArgumentException("The element is not in this model");
			selection.Remove(element);
			foreach (var tag in element.Tags.Where(t => t.ModelReference == this).ToList()) RemoveElement(tag);
			File.App.ElementChanged(null, element, MsdChangeTrackAction.msdChangeTrackActionDelete);
		}

		public Element GetElementByID(ref long id) { return GetElementByID(id); }
		public Element GetElementByID(long id)
		{
			return Elements.FirstOrDefault(e => e.ID == id) ?? throw new ArgumentException("No element with ID " + id);
		}

		public ElementEnumerator Scan(ElementScanCriteria criteria = null)
		{
			return new ElementEnumerator(Elements.Where(e => criteria == null || criteria.Matches(e)));
		}

		public void SelectElement(Element element, bool displayAsSelected = true)
		{
			if (!selection.Contains(element)) selection.Add(element);
		}

		public void UnselectAllElements() { selection.Clear(); }
		public ElementEnumerator GetSelectedElements() { return new ElementEnumerator(selection); }

		public SheetDefinition GetSheetDefinition() { return new SheetDefinition { AnnotationScaleFactor = sheet.AnnotationScaleFactor }; }
		public void SetSheetDefinition(SheetDefinition definition) { sheet = definition; }
		public void PropagateAnnotationScale()
		{
			// This stub only raises the model change event; MicroStation also updates the model's
			// annotation elements to the annotation scale.
			File.App.ModelChanged(this, MsdModelChangeType.msdModelChangeTypeProperties);
		}

		public GeographicCoordinateSystem GetGCS(bool fromCache = true) { return GCS; }
		public void DeleteGCS(bool deleteFromFile = true) { GCS = null; }

		public int InternalColorFromRGBColor(int rgb)
		{
			int best = 0;
			double bestDistance = double.MaxValue;
			for (int i = 0; i < ColorTable.Rgb.Length; i++)
			{
				int c = ColorTable.Rgb[i];
				double d = Math.Pow((c & 255) - (rgb & 255), 2) + Math.Pow((c >> 8 & 255) - (rgb >> 8 & 255), 2) + Math.Pow((c >> 16 & 255) - (rgb >> 16 & 255), 2);
				if (d < bestDistance) { best = i; bestDistance = d; }
			}
			return best;
		}

		public int InternalColorToRGBColor(int color) { return ColorTable.Rgb[color]; }

		/// <summary>A handle for the native MicroStation functions (see the stdmdlbltin stand-in).</summary>
		public int MdlModelRefP() { return handle; }
	}

	public class SheetDefinition
	{
		public double AnnotationScaleFactor { get; set; }
	}

	public class GeographicCoordinateSystem
	{
		public GeographicCoordinateSystem(string name) { Name = name; }
		public string Name { get; }
	}

	public class ModelReferences : IEnumerable
	{
		readonly DesignFile file;
		readonly List<ModelReference> models = new List<ModelReference>();
		internal ModelReferences(DesignFile file) { this.file = file; }

		internal ModelReference Create(string name, bool is3D)
		{
			if (models.Any(m => m.Name == name)) throw new ArgumentException("A model named " + name + " exists");
			var model = new ModelReference(file, name, is3D);
			models.Add(model);
			return model;
		}

		public ModelReference Add(ModelReference seed, string name, string description, MsdModelType type, bool is3D)
		{
			var model = Create(name, is3D);
			file.App.ModelChanged(model, MsdModelChangeType.Create);
			return model;
		}

		public void Delete(ModelReference model)
		{
			if (model.IsActive) throw new InvalidOperationException("The active model cannot be deleted");
			models.Remove(model);
			file.App.ModelChanged(model, MsdModelChangeType.Delete);
		}

		public ModelReference this[string name] => models.FirstOrDefault(m => m.Name == name) ?? throw new ArgumentException("No model named " + name);
		public int Count => models.Count;
		public IEnumerator GetEnumerator() { return models.ToList().GetEnumerator(); }
	}

	/// <summary>A reference to a model of another file. The referenced file is not read here, so an
	/// attachment shows no elements of its own.</summary>
	public class Attachment : ModelReference
	{
		internal Attachment(ModelReference parent, string file, string model, string logicalName, string description)
			: base(new DesignFile(parent.File.App, file, false), string.IsNullOrEmpty(model) ? "Default" : model, parent.Is3D)
		{
			AttachName = Path.GetFileName(file);
			LogicalName = logicalName;
			Description = description;
		}

		public string AttachName { get; }
		public string LogicalName { get; }
		public string Description { get; }
		public int UpdateOrder { get; set; }
	}

	public class Attachments : IEnumerable
	{
		readonly ModelReference parent;
		readonly List<Attachment> attachments = new List<Attachment>();
		internal Attachments(ModelReference parent) { this.parent = parent; }

		public Attachment AddCoincident(string file, string model, string logicalName, string description, bool displayRasterRefs)
		{
			var a = new Attachment(parent, file, model, logicalName, description);
			attachments.Add(a);
			return a;
		}

		public Attachment FindByLogicalName(string logicalName) { return attachments.FirstOrDefault(a => a.LogicalName == logicalName); }
		public void Remove(Attachment attachment) { attachments.Remove(attachment); }
		public IEnumerator GetEnumerator() { return attachments.ToList().GetEnumerator(); }
	}

	public class ElementCache
	{
		readonly ModelReference model;
		internal ElementCache(ModelReference model) { this.model = model; }
		public ElementEnumerator Scan(ElementScanCriteria criteria = null)
		{
			return new ElementEnumerator(model.Elements.Where(e => e.IsGraphical && (criteria == null || criteria.Matches(e))));
		}
		/// <summary>Here an element's file position is its place in the model.</summary>
		public int IndexFromFilePosition(int filePosition) { return filePosition; }
		public Element GetElement(int index) { return model.Elements[index]; }
	}

	/// <summary>The creatable class of the scan criteria (the COM coclass name).</summary>
	public class ElementScanCriteriaClass : ElementScanCriteria { }

	public class ElementScanCriteria
	{
		HashSet<MsdElementType> types;
		HashSet<Level> levels;
		Range3d? range;
		int? userAttribute;

		public void ExcludeAllTypes() { types = new HashSet<MsdElementType>(); }
		public void IncludeType(MsdElementType type) { (types = types ?? new HashSet<MsdElementType>()).Add(type); }
		public void ExcludeAllLevels() { levels = new HashSet<Level>(); }
		public void IncludeLevel(Level level) { (levels = levels ?? new HashSet<Level>()).Add(level); }
		public void IncludeOnlyWithinRange(ref Range3d range) { this.range = range; }
		public void IncludeOnlyUserAttribute(int id) { userAttribute = id; }

		internal bool Matches(Element e)
		{
			if (types != null && !types.Contains(e.Type) && !(userAttribute != null && types.Count == 0)) return false;
			if (levels != null && !levels.Contains(e.Level)) return false;
			if (range != null && !Element.Overlaps(range.Value, e.Range)) return false;
			if (userAttribute != null && e.GetUserAttributeData(userAttribute.Value).Length == 0) return false;
			return true;
		}
	}

	public class ElementEnumerator : IEnumerable
	{
		readonly List<Element> elements;
		int index = -1;
		internal ElementEnumerator(IEnumerable<Element> elements) { this.elements = elements.ToList(); }
		public bool MoveNext() { return ++index < elements.Count; }
		public Element Current => elements[index];
		public void Reset() { index = -1; }
		public Element[] BuildArrayFromContents() { return elements.ToArray(); }
		public IEnumerator GetEnumerator() { return elements.GetEnumerator(); }
	}

	public class RasterManager
	{
		internal RasterManager(Application app) { Rasters = new Rasters(app); }
		public Rasters Rasters { get; }
	}

	public class RasterInformation { public string FullName { get; internal set; } }
	public class RasterExtendedInformation { public string Description { get; internal set; } public bool IsSelected { get; set; } }
	public class RasterRenderingInformation { public MsdRasterDisplayPriorityPlane DisplayPriorityPlane { get; set; } }
	public class RasterGeoReferenceInformation { public int GeotiffProjectionCS { get; set; } }

	public class Raster
	{
		internal Element Frame;
		public RasterInformation RasterInformation { get; } = new RasterInformation();
		public RasterExtendedInformation ExtendedInformation { get; } = new RasterExtendedInformation();
		public RasterRenderingInformation RenderingInformation { get; } = new RasterRenderingInformation();
		public RasterGeoReferenceInformation GeoReferenceInformation { get; } = new RasterGeoReferenceInformation();
		/// <summary>
		/// This stub does nothing here; MicroStation clips the raster's display to the element's
		/// boundary.
		/// </summary>
		public void SetClipBoundary(Element element, MsdReferenceSystem system) { }
	}

	/// <summary>Attached raster files; each has a frame element in the active model.</summary>
	public class Rasters : IEnumerable
	{
		readonly Application app;
		readonly List<Raster> rasters = new List<Raster>();
		internal Rasters(Application app) { this.app = app; }

		public Raster Attach(string file, int transparency, MsdAttachMode mode, MsdFileAccessMode access, object view, string description)
		{
			if (!System.IO.File.Exists(file)) throw new FileNotFoundException("Raster not found", file);
			var r = new Raster();
			r.RasterInformation.FullName = file;
			r.ExtendedInformation.Description = description;
			r.Frame = new ApplicationElement(0) { App = app, Level = app.ActiveSettings.Level, Type = MsdElementType.RasterFrame };
			app.ActiveModelReference.AddElement(r.Frame);
			rasters.Add(r);
			return r;
		}

		public Element GetElementFromRaster(Raster raster) { return raster.Frame; }

		/// <summary>Detaches the selected rasters.</summary>
		public void Detach()
		{
			foreach (var r in rasters.Where(r => r.ExtendedInformation.IsSelected).ToList())
			{
				rasters.Remove(r);
				r.Frame.ModelReference?.RemoveElement(r.Frame);
			}
		}

		public IEnumerator GetEnumerator() { return rasters.ToList().GetEnumerator(); }
	}
}
