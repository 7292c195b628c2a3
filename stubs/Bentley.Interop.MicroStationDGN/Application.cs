// Stand-in for MicroStation (a CAD system, not rebuilt here): the application object of its COM
// object model. It holds one active design file whose models keep the elements added to them;
// messages are recorded, and the active command is driven with data points and resets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Bentley.Interop.MicroStationDGN
{
	public class Application
	{
		internal readonly List<IChangeTrackEvents> ChangeTrackHandlers = new List<IChangeTrackEvents>();
		internal readonly List<IModelChangeEvents> ModelChangeHandlers = new List<IModelChangeEvents>();
		internal readonly List<IViewMotionEvents> ViewMotionHandlers = new List<IViewMotionEvents>();
		/// <summary>Transient displays made with CreateTransientElementContainer1 and not reset.</summary>
		public readonly List<TransientElementContainer> Transients = new List<TransientElementContainer>();
		long nextId = 1000;

		public Application() : this(Path.Combine(Path.GetTempPath(), "untitled.dgn")) { }

		/// <summary>The application created last: the one MicroStation session of this process.</summary>
		internal static Application Latest { get; private set; }

		public Application(string designFile)
		{
			Latest = this;
			MessageCenter = new MessageCenter();
			ActiveWorkspace = new Workspace();
			CommandState = new CommandState(this);
			CadInputQueue = new CadInputQueue(this);
			RasterManager = new RasterManager(this);
			ActiveDesignFile = new DesignFile(this, designFile);
			ActiveSettings = new Settings(ActiveDesignFile);
		}

		internal long NextId() { return ++nextId; }

		/// <summary>
		/// A fixed string here, whereas MicroStation reports the version that is actually running.
		/// </summary>
		public string Version => "08.11.09.00";
		public MessageCenter MessageCenter { get; }
		public Workspace ActiveWorkspace { get; }
		public CommandState CommandState { get; }
		public CadInputQueue CadInputQueue { get; }
		public RasterManager RasterManager { get; }
		public DesignFile ActiveDesignFile { get; }
		public Settings ActiveSettings { get; }
		public ModelReference ActiveModelReference => ActiveDesignFile.ActiveModel;

		public bool IsCellLibraryAttached => AttachedCellLibrary != null;
		public DesignFile AttachedCellLibrary { get; private set; }

		/// <summary>A cell library here is a text file with one cell name on each line.</summary>
		public void AttachCellLibrary(string fileName, MsdConversionMode mode = MsdConversionMode.msdConversionModeAlways)
		{
			if (!File.Exists(fileName)) throw new FileNotFoundException("Cell library not found", fileName);
			AttachedCellLibrary = new DesignFile(this, fileName, false);
			AttachedCellLibrary.CellNames.AddRange(File.ReadAllLines(fileName).Select(l => l.Trim()).Where(l => l.Length > 0));
		}

		public CellInformationEnumerator GetCellInformationEnumerator(bool includeSharedCells, bool includeGraphicCells)
		{
			var names = AttachedCellLibrary == null ? new List<string>() : AttachedCellLibrary.CellNames;
			return new CellInformationEnumerator(names.Select(n => new CellInformation(n)).ToList());
		}

		/// <summary>The command name and prompt that MicroStation shows the user; not shown here.</summary>
		public void ShowCommand(string command) { }
		public void ShowPrompt(string prompt) { }

		/// <summary>
		/// Does nothing here, while MicroStation saves the active settings to the design file.
		/// </summary>
		public void SaveSettings() { }

		public void AddChangeTrackEventsHandler(IChangeTrackEvents handler) { ChangeTrackHandlers.Add(handler); }
		public void AddModelChangeEventsHandler(IModelChangeEvents handler) { ModelChangeHandlers.Add(handler); }
		public void AddViewMotionEventsHandler(IViewMotionEvents handler) { ViewMotionHandlers.Add(handler); }

		internal void ElementChanged(Element after, Element before, MsdChangeTrackAction action)
		{
			bool cantBeUndone = false;
			foreach (var h in ChangeTrackHandlers.ToList()) h.ElementChanged(after, before, action, ref cantBeUndone);
		}

		internal void ModelChanged(ModelReference model, MsdModelChangeType change)
		{
			foreach (var h in ModelChangeHandlers.ToList()) h.ModelChange(model, change);
		}

		internal void ViewMoved(View view)
		{
			foreach (var h in ViewMotionHandlers.ToList()) h.AfterMotion(view);
		}

		#region Points and matrices
		public Point3d Point3dZero() { return new Point3d(); }
		public Point3d Point3dFromXY(double x, double y) { return new Point3d { X = x, Y = y }; }
		public Point3d Point3dFromXYZ(double x, double y, double z) { return new Point3d { X = x, Y = y, Z = z }; }
		public Point3d Point3dAdd(ref Point3d a, ref Point3d b) { return new Point3d { X = a.X + b.X, Y = a.Y + b.Y, Z = a.Z + b.Z }; }
		public Point3d Point3dSubtract(ref Point3d a, ref Point3d b) { return new Point3d { X = a.X - b.X, Y = a.Y - b.Y, Z = a.Z - b.Z }; }

		public Point3d Point3dRotateXY(ref Point3d point, double angle)
		{
			double c = Math.Cos(angle), s = Math.Sin(angle);
			return new Point3d { X = point.X * c - point.Y * s, Y = point.X * s + point.Y * c, Z = point.Z };
		}

		public Matrix3d Matrix3dIdentity()
		{
			return new Matrix3d { RowX = Point3dFromXYZ(1, 0, 0), RowY = Point3dFromXYZ(0, 1, 0), RowZ = Point3dFromXYZ(0, 0, 1) };
		}

		/// <summary>Rotation about axis 0 (X), 1 (Y) or 2 (Z).</summary>
		public Matrix3d Matrix3dFromAxisAndRotationAngle(int axis, double angle)
		{
			double c = Math.Cos(angle), s = Math.Sin(angle);
			switch (axis)
			{
				case 0: return new Matrix3d { RowX = Point3dFromXYZ(1, 0, 0), RowY = Point3dFromXYZ(0, c, -s), RowZ = Point3dFromXYZ(0, s, c) };
				case 1: return new Matrix3d { RowX = Point3dFromXYZ(c, 0, s), RowY = Point3dFromXYZ(0, 1, 0), RowZ = Point3dFromXYZ(-s, 0, c) };
				default: return new Matrix3d { RowX = Point3dFromXYZ(c, -s, 0), RowY = Point3dFromXYZ(s, c, 0), RowZ = Point3dFromXYZ(0, 0, 1) };
			}
		}

		static double Dot(Point3d a, Point3d b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

		public Point3d Point3dFromMatrix3dTimesPoint3d(ref Matrix3d m, ref Point3d p)
		{
			return new Point3d { X = Dot(m.RowX, p), Y = Dot(m.RowY, p), Z = Dot(m.RowZ, p) };
		}

		public Point3d Point3dFromMatrix3dTransposeTimesPoint3d(ref Matrix3d m, ref Point3d p)
		{
			return new Point3d
			{
				X = m.RowX.X * p.X + m.RowY.X * p.Y + m.RowZ.X * p.Z,
				Y = m.RowX.Y * p.X + m.RowY.Y * p.Y + m.RowZ.Y * p.Z,
				Z = m.RowX.Z * p.X + m.RowY.Z * p.Y + m.RowZ.Z * p.Z,
			};
		}
		#endregion

		#region Symbology
		/// <summary>The colour and weight that mean "as the level says".</summary>
		public const int ByLevel = -1;
		public int ByLevelColor() { return ByLevel; }
		public int ByLevelLineWeight() { return ByLevel; }
		public LineStyle ByLevelLineStyle() { return ActiveDesignFile.LineStyles.ByLevel; }
		#endregion

		#region Element creation
		T Template<T>(T element, Element template) where T : Element
		{
			element.App = this;
			element.Level = template?.Level ?? ActiveSettings.Level;
			element.Color = template?.Color ?? ActiveSettings.Color;
			element.LineStyle = template?.LineStyle ?? ActiveSettings.LineStyle;
			element.LineWeight = template?.LineWeight ?? ActiveSettings.LineWeight;
			return element;
		}

		public LineElement CreateLineElement1(Element template, ref Point3d[] vertices)
		{
			if (vertices == null || vertices.Length < 2) throw new ArgumentException("A line needs two or more vertices");
			return Template(new LineElement(vertices), template);
		}

		public ShapeElement CreateShapeElement1(Element template, ref Point3d[] vertices, MsdFillMode fillMode = MsdFillMode.msdFillModeUseActive)
		{
			if (vertices == null || vertices.Length < 3) throw new ArgumentException("A shape needs three or more vertices");
			var shape = Template(new ShapeElement(vertices), template);
			shape.FillMode = fillMode == MsdFillMode.msdFillModeUseActive ? ActiveSettings.FillMode : fillMode;
			return shape;
		}

		public CurveElement CreateCurveElement1(Element template, ref Point3d[] vertices)
		{
			return Template(new CurveElement(vertices), template);
		}

		public ComplexShapeElement CreateComplexShapeElement1(ref ChainableElement[] chain, MsdFillMode fillMode = MsdFillMode.msdFillModeUseActive)
		{
			var shape = Template(new ComplexShapeElement(chain), chain.FirstOrDefault());
			shape.FillMode = fillMode == MsdFillMode.msdFillModeUseActive ? ActiveSettings.FillMode : fillMode;
			return shape;
		}

		public ComplexStringElement CreateComplexStringElement1(ref ChainableElement[] chain)
		{
			return Template(new ComplexStringElement(chain), chain.FirstOrDefault());
		}

		/// <summary>A cell (a named group) of the given elements; an empty name makes an anonymous cell.</summary>
		public CellElement CreateCellElement1(string name, ref Element[] elements, ref Point3d origin, bool isPointCell)
		{
			// isPointCell is ignored here, whereas MicroStation makes a point cell when it is
			// true.
			return Template(new CellElement(name ?? "", elements, origin), null);
		}

		/// <summary>Places a cell of the attached cell library.</summary>
		public CellElement CreateCellElement2(string cellName, ref Point3d origin, ref Point3d scale, bool trueScale, ref Matrix3d rotation)
		{
			if (AttachedCellLibrary == null || !AttachedCellLibrary.CellNames.Contains(cellName))
				throw new ArgumentException("Cell not found in the attached cell library: " + cellName);
			// trueScale and rotation are ignored here and only the name, origin and scale are
			// kept, whereas MicroStation orients the placed cell by the rotation matrix.
			var cell = Template(new CellElement(cellName, new Element[0], origin), null);
			cell.Scale = scale;
			return cell;
		}

		public TextElement CreateTextElement1(Element template, string text, ref Point3d origin, ref Matrix3d rotation)
		{
			var element = Template(new TextElement(text, origin, rotation), template);
			element.TextStyle = ActiveSettings.TextStyle.Copy();
			return element;
		}

		/// <summary>
		/// flags, views and mode are ignored here and nothing is drawn, whereas MicroStation
		/// displays the element in the chosen views until the container is reset.
		/// </summary>
		public TransientElementContainer CreateTransientElementContainer1(Element element, MsdTransientFlags flags, MsdViewMask views, MsdDrawingMode mode)
		{
			var container = new TransientElementContainer(this, element);
			Transients.Add(container);
			return container;
		}

		public DatabaseLink CreateDatabaseLink(int entityNumber, int mslink, MsdDatabaseLinkage linkage, bool isInformation, int displayableAttributeType)
		{
			return new DatabaseLink { EntityNumber = entityNumber, Mslink = mslink, IsInformation = isInformation };
		}

		public PropertyHandler CreatePropertyHandler(Element element) { return new PropertyHandler(element); }

		public Pattern CreateHatchPattern1(double spacing, double angle) { return new Pattern { Spacing = spacing, Angle = angle }; }

		public Pattern CreateCrossHatchPattern(double spacing1, double spacing2, double angle1, double angle2)
		{
			return new Pattern { Spacing = spacing1, Spacing2 = spacing2, Angle = angle1, Angle2 = angle2 };
		}

		public Pattern CreateAreaPattern(double rowSpacing, double columnSpacing, double angle, string cellName, double scale)
		{
			return new Pattern { Spacing = rowSpacing, Spacing2 = columnSpacing, Angle = angle, CellName = cellName, Scale = scale };
		}

		/// <summary>The outline of the smallest closed element of the active model around the point.</summary>
		public Element GetFloodBoundary(ref Element[] elements, View view, ref Point3d point, int tolerance, bool holes, int gap, MsdFillMode fillMode)
		{
			// Only the point and fillMode are used here, and the result is the outline of the
			// smallest closed element, whereas MicroStation finds the region enclosed by elements
			// around the point using the view, tolerance, gap and holes arguments.
			var p = point;
			var around = ActiveModelReference.Elements.OfType<ClosedElement>()
				.Where(c => c.Contains(p)).OrderBy(c => c.Area()).FirstOrDefault();
			if (around == null) return null;
			var boundary = (ChainableElement)new LineElement(around.Outline().ToArray());
			var chain = new[] { boundary };
			var shape = CreateComplexShapeElement1(ref chain, fillMode);
			shape.Level = around.Level;
			return shape;
		}

		/// <summary>The element that a handle from Element.MdlElementDescrP stands for.</summary>
		public Element MdlCreateElementFromElementDescrP(long descriptor)
		{
			return Element.FromDescriptor(descriptor);
		}
		#endregion
	}

	public class MessageCenter
	{
		public class Message
		{
			public string Text;
			public string Detail;
			public MsdMessageCenterPriority Priority;
			public override string ToString() { return Priority + ": " + Text + (string.IsNullOrEmpty(Detail) ? "" : " (" + Detail + ")"); }
		}

		public readonly List<Message> Messages = new List<Message>();

		/// <summary>Recorded, and written to standard error the way the message center shows it.</summary>
		public void AddMessage(string message, string detail, MsdMessageCenterPriority priority, bool openAlertBox = false)
		{
			// openAlertBox is ignored here, whereas MicroStation also opens an alert dialog when
			// it is true.
			var m = new Message { Text = message, Detail = detail, Priority = priority };
			Messages.Add(m);
			Console.Error.WriteLine(m);
		}
	}

	/// <summary>Configuration variables, read from and written to the process environment.</summary>
	public class Workspace
	{
		public bool IsConfigurationVariableDefined(string name)
		{
			return Environment.GetEnvironmentVariable(name) != null;
		}

		/// <summary>
		/// expand is ignored here, so the raw value comes back, whereas MicroStation expands
		/// references to other configuration variables when it is true.
		/// </summary>
		public string ConfigurationVariableValue(string name, bool expand = true)
		{
			return Environment.GetEnvironmentVariable(name) ?? "";
		}

		/// <summary>
		/// locked is ignored here, whereas MicroStation keeps a locked variable from being
		/// redefined later.
		/// </summary>
		public void AddConfigurationVariable(string name, string value, bool locked = false)
		{
			Environment.SetEnvironmentVariable(name, value);
		}
	}

	/// <summary>The active command. Data points and resets are handed to it through DataPoint and
	/// Reset, as a user's input would be.</summary>
	public class CommandState
	{
		readonly Application app;
		internal CommandState(Application app) { this.app = app; }

		public object Current { get; private set; }

		public void StartLocate(ILocateCommandEvents command) { Begin(command); command.Start(); }
		public void StartPrimitive(IPrimitiveCommandEvents command, bool isModifyCommand = false) { Begin(command); command.Start(); }
		public void StartDefaultCommand() { Begin(null); }

		void Begin(object command)
		{
			var old = Current;
			Current = command;
			(old as ILocateCommandEvents)?.Cleanup();
			(old as IPrimitiveCommandEvents)?.Cleanup();
		}

		/// <summary>
		/// These do nothing here, so the command's Dynamics handler is never called, whereas
		/// MicroStation calls it as the cursor moves after StartDynamics.
		/// </summary>
		public void StartDynamics() { }
		public void StopDynamics() { }
		public void EnableAccuSnap() { }

		public LocateCriteria CreateLocateCriteria(bool replace) { return new LocateCriteria(); }
		/// <summary>
		/// The criteria are ignored here, so Pick hands every element to LocateFilter, whereas
		/// MicroStation screens elements by the criteria first.
		/// </summary>
		public void SetLocateCriteria(LocateCriteria criteria) { }

		public void DataPoint(Point3d point, View view = null)
		{
			view = view ?? app.ActiveDesignFile.Views.First();
			(Current as IPrimitiveCommandEvents)?.DataPoint(ref point, view);
		}

		/// <summary>The user picks an element at a point: the active locate command filters it, then
		/// accepts it in the first view, or is told the locate failed.</summary>
		public void Pick(Element element, Point3d point)
		{
			var command = Current as ILocateCommandEvents;
			if (command == null) return;
			bool accepted = true;
			command.LocateFilter(element, ref point, ref accepted);
			if (accepted) command.Accept(element, ref point, app.ActiveDesignFile.Views.First());
			else command.LocateFailed();
		}

		public void Reset()
		{
			(Current as IPrimitiveCommandEvents)?.Reset();
			(Current as ILocateCommandEvents)?.LocateReset();
		}
	}

	public class LocateCriteria { }

	/// <summary>Key-ins and commands: "geocoordinate assign NAME" gives the active model that
	/// geographic coordinate system, other commands do nothing here; data points go to the active
	/// command.</summary>
	public class CadInputQueue
	{
		const string AssignGcs = "geocoordinate assign ";
		readonly Application app;
		internal CadInputQueue(Application app) { this.app = app; }

		public void SendCommand(string command, bool journal = false)
		{
			if (command.StartsWith(AssignGcs, StringComparison.OrdinalIgnoreCase))
				app.ActiveModelReference.GCS = new GeographicCoordinateSystem(command.Substring(AssignGcs.Length).Trim());
		}
		/// <summary>
		/// Does nothing here, whereas MicroStation runs the key-in as if the user had typed it.
		/// </summary>
		public void SendKeyin(string keyin) { }
		public void SendDataPoint(ref Point3d point, object view = null, int screen = 0)
		{
			app.CommandState.DataPoint(point, (view as View) ?? app.ActiveDesignFile.Views.ElementAtOrDefault(Convert.ToInt32(view ?? 1) - 1));
		}
	}

	public class Settings
	{
		internal Settings(DesignFile file)
		{
			Level = file.Levels.Find("Default");
			LineStyle = file.LineStyles.Find("0");
			TextStyle = file.TextStyles.Default;
			Font = file.Fonts.Cast<Font>().First();
			FillMode = MsdFillMode.msdFillModeNotFilled;
			CellName = "";
		}

		public bool FenceClip { get; set; }
		public bool FenceOverlap { get; set; }
		public Level Level { get; set; }
		public int Color { get; set; }
		public int FillColor { get; set; }
		public int LineWeight { get; set; }
		public LineStyle LineStyle { get; set; }
		public MsdFillMode FillMode { get; set; }
		public string CellName { get; set; }
		public TextStyle TextStyle { get; set; }
		public Font Font { get; set; }
	}

	public class CellInformation
	{
		internal CellInformation(string name) { Name = name; }
		public string Name { get; }
	}

	public class CellInformationEnumerator
	{
		readonly List<CellInformation> cells;
		int index = -1;
		internal CellInformationEnumerator(List<CellInformation> cells) { this.cells = cells; }
		public bool MoveNext() { return ++index < cells.Count; }
		public CellInformation Current => cells[index];
	}

	public class TransientElementContainer
	{
		readonly Application app;
		internal TransientElementContainer(Application app, Element element) { this.app = app; Element = element; }
		public Element Element { get; }
		public void Reset() { app.Transients.Remove(this); }
	}

	public class PropertyHandler
	{
		readonly Element element;
		string property;
		internal PropertyHandler(Element element) { this.element = element; }

		public bool SelectByAccessString(string accessString)
		{
			property = accessString;
			return accessString == "Solid" || accessString == "Transparency" || accessString == "IsAnnotation";
		}

		public void SetValue(ref object value)
		{
			switch (property)
			{
				case "Solid": if (element is ClosedElement c) c.IsHole = !Convert.ToBoolean(value); break;
				case "Transparency": element.Transparency = Convert.ToDouble(value); break;
				case "IsAnnotation": element.IsAnnotation = Convert.ToBoolean(value); break;
				default: throw new InvalidOperationException("No property selected: " + property);
			}
		}
	}

	public class Pattern
	{
		public double Spacing, Spacing2, Angle, Angle2, Scale;
		public string CellName;
		public int Color { get; set; }
		public int LineWeight { get; set; }
		public LineStyle LineStyle { get; set; }
	}

	public class DatabaseLink
	{
		public int EntityNumber { get; internal set; }
		public int Mslink { get; internal set; }
		public bool IsInformation { get; internal set; }
	}
}
