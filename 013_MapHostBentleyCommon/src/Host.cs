/*
 * Adapts a MicroStation interop Application to the IHost interface. It keeps wrappers for the
 * active design file's models, the active model and a cached active view, plus the coordinate
 * systems, transformations and scales read from configuration files. Other members build GML,
 * convert colors, manage levels, transient graphics and resource lists, and run locate tools. The
 * constructor that takes the Application must be used, because it stores app before reading
 * variables and it registers the view and model listeners. Those listeners update models,
 * activeModel and activeView, and they raise FileChanged, ModelChanged or Refreshed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.Interop.MicroStationDGN;
using System.Windows;
using System.Windows.Forms.Integration;

namespace Map.Host.Bentley.Common
{
    public partial class Host : IHost
    {
        #region Constants

        private const int UserAttributeId = 22352;

        #endregion Constants
        #region Fields

        /// <summary>
        /// Set by SetVersion to whether the second dot-separated part of app.Version is below 9,
        /// and exposed through OldVersion; it stays false unless SetVersion runs.
        /// </summary>
        private bool oldVersion = false;
        /// <summary>
        /// Every interop call goes through this object. Only the constructor that takes an
        /// Application sets it; after the parameterless constructor it is null.
        /// </summary>
        protected global::Bentley.Interop.MicroStationDGN.Application app;

        /// <summary>
        /// Wrapper of the model that is active in MicroStation. The constructor, the model change
        /// handler and the ActiveModel setter replace it.
        /// </summary>
        private IModel activeModel;
        /// <summary>
        /// Filled lazily by the ActiveView getter through GetActiveView, and overwritten with the
        /// changed view on every extent change.
        /// </summary>
        private global::Bentley.Interop.MicroStationDGN.View activeView;

        /// <summary>
        /// Built by ReadCoordinateSystems, whose first entry is always the "None" system; null
        /// until that method runs.
        /// </summary>
        private List<ICoordinateSystem> coordinateSystems;
        /// <summary>
        /// Rebuilt by ReadCoordinateSystems together with coordinateSystems, one transformation per
        /// system, so both lists have the same length and order.
        /// </summary>
        private List<ITransformation> transformations = new List<ITransformation>();
        /// <summary>
        /// Wrappers appended by CreateModel. When the active design file changes, the model change
        /// handler clears and refills the list.
        /// </summary>
        protected IList<IModel> models = new List<IModel>();

        /// <summary>
        /// Path of the coordinate system XML file, read from a configuration variable; it is empty
        /// when the variable is undefined, because ReadVariable then returns "".
        /// </summary>
        private string coordinateSystemConfig = "";

        // Fields and Properties
        private Element lastHighLight = null;
        public event EventHandler<GeometryEventArgs> GeometryLocated;
        public event EventHandler<ModelEventArgs> ModelAdded;
        public event EventHandler<ModelEventArgs> ModelChanged;
        /// <summary>
        /// Read live from app each time, so it reflects MicroStation's active design file rather
        /// than activeModel.
        /// </summary>
        public String FileName
        {
            get
            {
                return app.ActiveDesignFile.FullName;
            }
        }

        #endregion Fields
        
        /// <summary>
        /// Transient containers keyed by caller-chosen ids; AddTransientGeometry uses
        /// Dictionary.Add, so reusing an id that is still present throws ArgumentException.
        /// </summary>
        private  Dictionary<Guid, TransientElementContainer> TransientElements = new Dictionary<Guid,TransientElementContainer>();
 
        #region Constructors
        /// <summary>
        /// Leaves app null and reads nothing, so CoordinateSystems, Transformations' systems and
        /// Scales keep their initial values.
        /// </summary>
        public Host()
        {

        }

        /// <summary>
        /// Order matters: app is assigned first because ReadVariable and ReadScales go through App,
        /// and coordinateSystemConfig must be set before ReadCoordinateSystems looks for the file.
        /// </summary>
        public Host(global::Bentley.Interop.MicroStationDGN.Application app)
        {
            this.app = app;

            coordinateSystemConfig = ReadVariable("SOLDENOR_COORDINATESYSTEMS");
            ReadCoordinateSystems();
            ReadScales();
            //read and insert the models of the active design file
            foreach (ModelReference modelRef in this.app.ActiveDesignFile.Models)
            {
                // Every model of the file gets a wrapper; the one equal to
                // app.ActiveModelReference becomes activeModel, which stays null if none compares
                // equal.
                IModel model = CreateModel(modelRef);
                if (app.ActiveModelReference == modelRef)
                    this.activeModel = model;
            }

            // The view listener feeds vm_ExtentChanged and the model listener feeds
            // modelchangedEvenHandler_ModelChanged; both are wired before being registered with
            // app.
            ViewMotion vm = new ViewMotion(app);
            ModelChangedEventHandler handler = new ModelChangedEventHandler();
            handler.ModelChanged += modelchangedEvenHandler_ModelChanged;
            vm.ExtentChanged += vm_ExtentChanged; ;
            app.AddViewMotionEventsHandler(vm);
            app.AddModelChangeEventsHandler(handler);
        }

        /// <summary>
        /// Finds the wrapper whose host model has the same name and design file full path as obj,
        /// creates one when none matches, makes it active and raises ModelChanged.
        /// </summary>
        void modelActivateEventHandler_ModelActivated(ModelReference obj)
        {
            IModel model = null;
            foreach (Model m in Models)
                if (m.HostModel.Name == obj.Name && m.HostModel.DesignFile.FullName == obj.DesignFile.FullName)
                {
                    model = m;
                    break;
                }
            if (model == null)
                model = CreateModel(obj);

            this.activeModel = model;
            if (ModelChanged != null)
                ModelChanged(this, new HModelEventArgs(model));
        }
        #endregion Constructors

        #region Methods

        #region Methods

        /// <summary>
        /// Chooses a converter for the requested GML version, and any other value falls back to GML
        /// 3.1.1 like v311. The EPSG code comes from the active model's current coordinate system
        /// and the 2D/3D flag from app's active model reference, so ActiveModel must not be null.
        /// </summary>
        public virtual string GetGML(GMLversion version, Element element, double tolerance)
        {
            string gml = "";
            GML.Connect.Converter converter = null;
            string epsg = this.ActiveModel.CurrentCoordinateSystem.EPSG;
            bool is3D = app.ActiveModelReference.Is3D;
            switch (version)
            {
                case GMLversion.v212:
                    converter = new GML.Connect.GML212(app, tolerance,epsg,is3D);
                    gml = converter.ElementToGML(element);
                    break;
                case GMLversion.v311:
                    converter = new GML.Connect.GML311(app, tolerance,epsg, is3D);
                    gml = converter.ElementToGML(element);
                    break;
                case GMLversion.v321:
                    converter = new GML.Connect.GML321(app, tolerance,epsg, is3D);
                    gml = converter.ElementToGML(element);
                    break;
                default:
                    converter = new GML.Connect.GML311(app, tolerance, epsg, is3D);
                    gml = converter.ElementToGML(element);
                    break;
            }
            // A non-empty validation message is posted to the message center as an error, but the
            // GML string is still returned.
            string validateMessage = converter.Validete(gml);
            if (validateMessage != "")
            {
                this.WriteMessage(validateMessage, "", MessagePriority.High);
            }
            return gml;
        }

        /// <summary>
        /// Does nothing in this class; derived hosts override it to store attribute data on an
        /// element.
        /// </summary>
        public virtual void UpdateData(Element element, IDataItem data)
        {

        }

        /// <summary>
        /// Returns null in this class; derived hosts override it to read attribute data from an
        /// element.
        /// </summary>
        public virtual IDataItem ReadData(global::Bentley.Interop.MicroStationDGN.Element element)
        {
            return null;
        }

        #endregion Methods


        /// <summary>
        /// Returns the live list, so callers see the rebuild that follows a design file change.
        /// </summary>
        public IList<IModel> Models
        {
            get { return models; }
        }

        /// <summary>
        /// Setting a different model looks through the current host model's attachments for one
        /// whose AttachName equals the target's design file name and whose Name equals the target's
        /// name. A match is activated by key-in, and otherwise the target model is activated
        /// directly. Both old and new values must be Model instances. Any exception is swallowed,
        /// and then activeModel keeps its old value because the assignment comes last.
        /// </summary>
        public IModel ActiveModel
        {
            get
            {
                return activeModel;
            }
            set
            {
                if (activeModel != value)
                {
                    try
                    {
                        // This local shadows the activeModel field inside the try block.
                        ModelReference activeModel = ((Map.Host.Bentley.Common.Model)this.activeModel).HostModel;
                        ModelReference modelReference = ((Map.Host.Bentley.Common.Model)value).HostModel;
                        bool found = false;
                        foreach (Attachment attachment in activeModel.Attachments)
                            if (attachment.AttachName == modelReference.DesignFile.Name &&
                               attachment.Name == value.Name)
                            {
                                // The reference activate key-in is followed at once by a data
                                // point at the zero point sent through the input queue.
                                app.CadInputQueue.SendCommand("REFERENCE ACTIVATE " + attachment.AttachName, true);
                                Point3d point = app.Point3dZero();
                                app.CadInputQueue.SendDataPoint(ref point, 1, 0);
                                found = true;
                                break;
                            }
                        if (!found)
                            ((Map.Host.Bentley.Common.Model)value).HostModel.Activate();
                        this.activeModel = value;
                    }
                    catch 
                    { }
                }
            }
        }

        /// <summary>
        /// Appends without checking names, so two calls with the same name give two wrappers in
        /// models.
        /// </summary>
        public virtual IModel CreateModel(string name)
        {
            Model model = new Model(name, this);
            models.Add(model);

            return model;
        }

        /// <summary>
        /// Appends a wrapper for an existing interop model reference; the constructor and both
        /// lookup paths use this to fill models.
        /// </summary>
        public virtual IModel CreateModel(ModelReference modelReference)
        {
            IModel model = new Model(modelReference, this);
            models.Add(model);
            
            return model;
        }

        /// <summary>
        /// Reacts to three change types and ignores the others. An activation in another design
        /// file rebuilds models and raises FileChanged. An activation in the same file reuses or
        /// creates a wrapper by name and raises ModelChanged. A properties change refreshes the
        /// matching wrapper's scale, and a settings change refreshes its annotation setting.
        /// </summary>
        private void modelchangedEvenHandler_ModelChanged(ModelChangedEventHandler.ModelChangedEventArgs obj)
        {
            
            switch (obj.ChangeType)
            {
                case MsdModelChangeType.msdModelChangeTypeActive:
                    // The file comparison casts activeModel to Model, so it must already be set.
                    if (obj.Model.DesignFile.FullName != ((Model)activeModel).FileName)
                    {
                        // The rebuild creates wrappers with new Model, not through the virtual
                        // CreateModel.
                        models.Clear();
                        foreach (ModelReference modelRef in this.app.ActiveDesignFile.Models)
                        {
                            Model model = new Model(modelRef, this);
                            this.models.Add(model);
                            // If no model name matches, activeModel keeps the wrapper from the
                            // previous file.
                            if (modelRef.Name == obj.Model.Name)
                                activeModel = model;
                        }
                        if (FileChanged != null)
                            FileChanged(this, new HModelEventArgs(activeModel));
                    }
                    else
                    {
                        IModel model = null;
                        // Matching by name alone is enough here because this branch only runs when
                        // the design file is unchanged.
                        foreach (Model m in models)
                            if (m.Name == obj.Model.Name)
                            {
                                model = m;
                                break;
                            }
                        if (model == null)
                            model = CreateModel(obj.Model);
                        this.activeModel = model;
                        if (ModelChanged != null)
                            ModelChanged(this, new HModelEventArgs(activeModel));
                    }
                    break;
                case MsdModelChangeType.msdModelChangeTypeProperties:
                    // Only wrappers whose HostModel equals the changed model are refreshed; the
                    // settings branch below works the same way.
                    foreach (Model m in Models)
                        if (obj.Model == m.HostModel)
                            m.RefreshScale();
                    break;
                case MsdModelChangeType.msdModelChangeTypeSettings:
                    foreach (Model m in Models)
                        if (obj.Model == m.HostModel)
                            m. RefreshUseAnnotation();
                    break;
            }
        }

        /// <summary>
        /// Stored in the application settings, so the value persists between sessions. The setter
        /// saves and raises AutoRefreshed only when the value actually changes.
        /// </summary>
        public bool AutoRefresh
        {
            get { return Map.Host.Bentley.Common.Properties.Settings.Default.AutoRefresh; }
            set { if (Map.Host.Bentley.Common.Properties.Settings.Default.AutoRefresh != value) {
                Map.Host.Bentley.Common.Properties.Settings.Default.AutoRefresh = value;
                Map.Host.Bentley.Common.Properties.Settings.Default.Save();
                if(AutoRefreshed != null)
                    AutoRefreshed(this, new HRefreshedEventArgs(this));
            } }
        }

        public global::Bentley.Interop.MicroStationDGN.Application App
        {
            get { return app; }
        }

        public global::Bentley.Interop.MicroStationDGN.View ActiveView
        {
            get
            {
                // A null result is not cached, so every later get retries GetActiveView until a
                // view is found.
                if (this.activeView == null)
                    activeView = GetActiveView();
                return activeView;
            }
            private set
            {
               this.activeView = value;
            }
        }

        /// <summary>
        /// Replaces the list: "None" comes first, followed by one entry per row of the XML file
        /// when that file exists. Transformations are then rebuilt to match. Example: a file with
        /// two rows gives three coordinate systems and three transformations.
        /// </summary>
        public void ReadCoordinateSystems()
        { 
            DataSetCoordinateSystems ds = new DataSetCoordinateSystems();
            coordinateSystems = new List<ICoordinateSystem>();
            coordinateSystems.Add(new CoordinateSystem("None", "None", "None"));
            if (File.Exists(coordinateSystemConfig))
            {
                ds.ReadXml(coordinateSystemConfig);
                foreach (DataSetCoordinateSystems.CoordinateSystemRow row in ds.CoordinateSystem)
                {
                    // CoordinateSystems returns the same list that was just created, so these rows
                    // follow the "None" entry.
                    this.CoordinateSystems.Add(new CoordinateSystem(row.HostName, row.EPSG, row.Description));
                }
            }
            // The standard transformations follow the list: one for each system, to itself.
            transformations = coordinateSystems.ConvertAll<ITransformation>(c => new Transformation(c));
        }

        /// <summary>
        /// Opens the configuration form on the same file path and reloads the lists only when the
        /// dialog returns Yes.
        /// </summary>
        public void ConfigureCoordinateSystems()
        {
            FormCoordinateSystemConfiguration frm = new FormCoordinateSystemConfiguration(coordinateSystemConfig);
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
                this.ReadCoordinateSystems();
        }

        /// <summary>
        /// Caching the changed view first means that GetExtent, when run by a Refreshed handler,
        /// measures the view that moved.
        /// </summary>
        void vm_ExtentChanged(global::Bentley.Interop.MicroStationDGN.View obj)
        {
            ActiveView = obj;
            if (AutoRefresh)
                Refresh();
        }

        /// <summary>
        /// Parses the second dot-separated part of the version string, so "8.5.2" gives 5 and
        /// oldVersion becomes true. A string with fewer parts or a non-numeric part is logged as an
        /// error, and oldVersion is left unchanged.
        /// </summary>
        private void SetVersion()
        {
            try
            {
                int version = Convert.ToInt32(app.Version.Split('.')[1]);
                oldVersion = version < 9;
            }
            catch (Exception e)
            {
                WriteMessage(e.Message, e.StackTrace, MessagePriority.High);
            }
        }

        public bool OldVersion
        {
	        get { return oldVersion;}
        }

        /// <summary>
        /// Returns the workspace value of a defined variable. Undefined variables and errors give
        /// "", and errors are also posted to the message center.
        /// </summary>
        public string ReadVariable(string name)
        {
            try
            {
                if (App.ActiveWorkspace.IsConfigurationVariableDefined(name))
                    return App.ActiveWorkspace.ConfigurationVariableValue(name, true);
            }
            catch (Exception e)
            {
                App.MessageCenter.AddMessage(e.Message, e.StackTrace, MsdMessageCenterPriority.msdMessageCenterPriorityError, false);
            }
            return "";
        }

        /// <summary>
        /// Errors are posted to the message center and not thrown, so callers cannot tell whether
        /// the variable was added.
        /// </summary>
        public void WriteVariable(string name, string value)
        {
            try
            {
                App.ActiveWorkspace.AddConfigurationVariable(name, value, false);
            }
            catch (Exception e)
            {
                App.MessageCenter.AddMessage(e.Message, e.StackTrace, MsdMessageCenterPriority.msdMessageCenterPriorityError, false);
            }
        }


        /// <summary>
        /// The container is snappable, drawn in all views and highlighted. It is created before the
        /// dictionary insert, so a duplicate id throws after MicroStation has already made it.
        /// </summary>
        public void AddTransientGeometry(Element element, Guid id)
        {
            TransientElementContainer c = App.CreateTransientElementContainer1(element, MsdTransientFlags.msdTransientFlagsSnappable, MsdViewMask.msdViewAll, MsdDrawingMode.msdDrawingModeHilite);
            TransientElements.Add(id, c);
        }

        /// <summary>
        /// Unknown ids are ignored. The container is reset before its entry is removed.
        /// </summary>
        public void RemoveTransientGeometry(Guid id)
        {
            if (TransientElements.ContainsKey(id))
            {
                TransientElements[id].Reset();
                TransientElements.Remove(id);
            }
        }

        /// <summary>
        /// Returns the axis-aligned box, in model coordinates, around the active view's area,
        /// together with the pixel positions of its two corners; it returns null when there is no
        /// view. The four view corners are rotated by the transpose of the view rotation and
        /// shifted by the origin. Example: extents 100 by 50, origin (10,20) and identity rotation
        /// give x values 10,10,110,110 and y values 20,70,70,20, so the box is (10,20) to (110,70).
        /// </summary>
        public IBox GetExtent()
        {
            Box box = null;
            View view = this.ActiveView;
            if (view != null)
            {
                Point3d screenExtent = view.Extents;
                Point3d origin = view.Origin;
                Matrix3d rotation = view.Rotation;
                //Corners of the view
                Point3d lowerLeftView = App.Point3dFromXY(0,0);
                Point3d upperLeftView = App.Point3dFromXY(0,screenExtent.Y);
                Point3d upperRightView = App.Point3dFromXY(screenExtent.X, screenExtent.Y);
                Point3d lowerRightView = App.Point3dFromXY(screenExtent.X, 0);
                
                //Align origin
                Point3d lowerLeft = App.Point3dAdd(ref lowerLeftView, ref origin);
                
                //Transpose and align
                Point3d upperLeftupperLeft = App.Point3dFromMatrix3dTransposeTimesPoint3d(ref rotation, ref upperLeftView);
                upperLeftupperLeft = App.Point3dAdd(ref upperLeftupperLeft, ref origin);
                Point3d upperRightRotated = App.Point3dFromMatrix3dTransposeTimesPoint3d(ref rotation, ref upperRightView);
                upperRightRotated = App.Point3dAdd(ref upperRightRotated, ref origin);
                Point3d lowerRightRotated = App.Point3dFromMatrix3dTransposeTimesPoint3d(ref rotation, ref lowerRightView);
                lowerRightRotated = App.Point3dAdd(ref lowerRightRotated, ref origin);
                 
                List<double> xList = new List<double>();
                xList.Add(lowerLeft.X);
                xList.Add(upperLeftupperLeft.X);
                xList.Add(upperRightRotated.X);
                xList.Add(lowerRightRotated.X);
                // With four values sorted, index 0 holds the minimum and index 3 the maximum; the
                // y list below works the same way.
                xList.Sort();
                 
                List<double> yList = new List<double>();
                yList.Add(lowerLeft.Y);
                yList.Add(upperLeftupperLeft.Y);
                yList.Add(upperRightRotated.Y);
                yList.Add(lowerRightRotated.Y);
                yList.Sort();
                Point lowerLeftWGS = new Point(xList[0], yList[0]);
                Point upperRightWGS = new Point(xList[3], yList[3]);
                
                Point3d lowerLeftWGS84 = app.Point3dFromXY(xList[0], yList[0]);
                Point3d upperRightWGS84 = app.Point3dFromXY(xList[3], yList[3]);
                // The pixel positions of the box corners are taken from the same view that defined
                // the box.
                Point2d lowerLeftScreen = view.GetPixelPosition(ref lowerLeftWGS84, true);
                Point2d upperRightScreen = view.GetPixelPosition(ref upperRightWGS84, true);
                
                box = new Box(lowerLeftWGS, upperRightWGS, new Point(lowerLeftScreen.X, lowerLeftScreen.Y), new Point(upperRightScreen.X, upperRightScreen.Y));
            }
            return box;
        }

        /// <summary>
        /// Uses the range of the fence element when a fence is defined and falls back to GetExtent
        /// otherwise; it returns null when there is no active view.
        /// </summary>
        public IBox GetExtentFromFence()
        {
            Box box = null;
            View view = this.ActiveView;
            if (view != null)
            {
                if (App.ActiveDesignFile.Fence.IsDefined)
                {
                    Element element = App.ActiveDesignFile.Fence.CreateElement();
                    Point lowerLeftWGS = new Point(element.Range.Low.X, element.Range.Low.Y);
                    Point upperRightWGS = new Point(element.Range.High.X, element.Range.High.Y);
                    Point3d lowerLeftWGS84 = app.Point3dFromXY(element.Range.Low.X, element.Range.Low.Y);
                    Point3d upperRightWGS84 = app.Point3dFromXY(element.Range.High.X, element.Range.High.Y);
                    Point2d lowerLeftScreen = view.GetPixelPosition(ref lowerLeftWGS84, true);
                    Point2d upperRightScreen = view.GetPixelPosition(ref upperRightWGS84, true);
                    box = new Box(lowerLeftWGS, upperRightWGS, new Point(lowerLeftScreen.X, lowerLeftScreen.Y), new Point(upperRightScreen.X, upperRightScreen.Y));
                }
                else
                {
                    return GetExtent();
                }
            }
            return box;
        }

        /// <summary>
        /// Walks the design file's views in order and returns the first one that is either selected
        /// or open. Each view is tested for selection before being tested for open. Example: if
        /// view 1 is open but not selected and view 2 is selected, view 1 is returned. Errors in
        /// either test are logged and the loop continues; the result is null when none qualifies.
        /// </summary>
        private global::Bentley.Interop.MicroStationDGN.View GetActiveView()
        {
            if (App != null)
            {
                foreach (global::Bentley.Interop.MicroStationDGN.View view in App.ActiveDesignFile.Views)
                {
                    try
                    {
                        if (view.IsSelected)
                            return view;
                    }
                    catch (Exception e)
                    {
                        App.MessageCenter.AddMessage(e.Message,
                            e.StackTrace, MsdMessageCenterPriority.msdMessageCenterPriorityError, false);
                    }
                    try
                    {
                        if (view.IsOpen)
                            return view;
                    }
                    catch (Exception e)
                    {
                        App.MessageCenter.AddMessage(e.Message,
                            e.StackTrace, MsdMessageCenterPriority.msdMessageCenterPriorityError, false);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Accepts three forms. "#..." is returned unchanged. "r;g;b" becomes WPF's "#AARRGGBB"
        /// text with full alpha, and any part that does not parse as a byte stays 0. Anything else
        /// is treated as an index into the design file's color table. Example: "255;0;0" gives
        /// "#FFFF0000". Exceptions, including a null input, are logged and give "#FFFFFFFF".
        /// </summary>
        public string GetColor(string color)
        {
            try
            {
                if (color.StartsWith("#"))
                    return color;
                byte red = 0;
                byte green = 0;
                byte blue = 0;
                char[] s = new char[] { ';' };
                string[] str = color.Split(s);
                if (str.Length == 3)
                {
                    byte.TryParse(str[0], out red);
                    byte.TryParse(str[1], out green);
                    byte.TryParse(str[2], out blue);
                    System.Windows.Media.Color c = System.Windows.Media.Color.FromRgb(red, green, blue);
                    return c.ToString();
                }
                else
                {
                    int colorIndex = 0;
                    global::Bentley.Interop.MicroStationDGN.ColorTable colorTable = App.ActiveDesignFile.ExtractColorTable();
                    // Text that is not an integer leaves the index at 0.
                    int.TryParse(color, out colorIndex);
                    colorIndex = colorTable.GetColorAtIndex(colorIndex);
                    // The table entry packs red in the low byte, then green, then blue. Example:
                    // 255 gives red 255, green 0 and blue 0.
                    red = Convert.ToByte(colorIndex % 256);
                    colorIndex = colorIndex / 256;
                    green = Convert.ToByte(colorIndex % 256);
                    colorIndex = colorIndex / 256;
                    blue = Convert.ToByte(colorIndex % 256);
                    System.Windows.Media.Color c = System.Windows.Media.Color.FromRgb(red, green, blue);
                    return c.ToString();
                }
            }
            catch (Exception e)
            {
                this.WriteMessage(e.Message, e.StackTrace, MessagePriority.High);
            }
            return "#FFFFFFFF";
        }

        /// <summary>
        /// Reverses GetColor into an internal color number. An RGB value is packed as r + g*256 +
        /// b*65536 and then converted by the active model reference, except 16777215 (all three at
        /// 255), which is returned as packed. Example: "0;128;0" packs to 32768 before conversion.
        /// A plain integer string passes through unchanged, and unparsable input gives 0.
        /// </summary>
        public int GetColorFromString(string colorString)
        {
            int color = 0;
            try
            {
                if (colorString.StartsWith("#"))
                {
                    // The alpha channel of a "#" color is dropped; only R, G and B enter the
                    // packed value.
                    System.Windows.Media.Color c = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(colorString);
                    color = (c.R) + (c.G) * 256 + (c.B) * 256 * 256;
                    if (color != 16777215)
                        color = app.ActiveModelReference.InternalColorFromRGBColor(color);
                }
                else
                {
                    char[] s = new char[] { ';' };
                    string[] str = colorString.Split(s);
                    byte red = 0;
                    byte green = 0;
                    byte blue = 0;
                    if (str.Length == 3)
                    {
                        byte.TryParse(str[0], out red);
                        byte.TryParse(str[1], out green);
                        byte.TryParse(str[2], out blue);
                        color = red + green * 256 + blue * 256 * 256;
                        if (color != 16777215)
                            color = app.ActiveModelReference.InternalColorFromRGBColor(color);
                    }
                    else
                    {
                        int.TryParse(colorString, out color);
                    }
                }
            }
            catch (Exception e)
            {
                this.WriteMessage(e.Message, e.StackTrace, MessagePriority.High);
            }
            return color;
        }

        /// <summary>
        /// Converts an internal color to RGB, splits it into bytes in the same order GetColor uses
        /// and returns WPF's "#AARRGGBB" text. On an error, it returns the decimal text of whatever
        /// value color holds at that point.
        /// </summary>
        public string GetStringFromColor(int color)
        {
            try
            {;
                color = app.ActiveModelReference.InternalColorToRGBColor(color);
                byte red = Convert.ToByte(color % 256);

                color = color / 256;
                byte green = Convert.ToByte(color % 256);
                color = color / 256;
                byte blue = Convert.ToByte(color % 256);
                System.Windows.Media.Color c = System.Windows.Media.Color.FromRgb(red, green, blue);
                return c.ToString();
            }
            catch (Exception e)
            {
                this.WriteMessage(e.Message, e.StackTrace, MessagePriority.High);
            }
            return color.ToString();
        }

        /// <summary>
        /// Creates a feature with default styling that is tied to this host.
        /// </summary>
        public virtual IFeature CreateFeature()
        {
            return new Feature(this);
        }

        /// <summary>
        /// Passes every styling argument through in order, with this host appended as the last
        /// argument.
        /// </summary>
        public virtual IFeature CreateFeature(string name, string description, string fillColor, string strokeColor, double transparency, double priority, string strokeStyle, int strokeWeight, FillModeEnum fillMode, string cellName, double cellScale, string content, string font, string style, double height, double width, string rotation, string justification, double offsetX, double offsetY, double spacing, bool byLevelStrokeColor, bool byLevelStrokeStyle, bool byLevelStrokeWeight, PatternModeEnum patternMode, double spacing2, double angle, double angle2)
        {
            return new Feature(name, description, fillColor, strokeColor, transparency, priority, strokeStyle, strokeWeight, fillMode, cellName, cellScale, content, font, style, height, width, rotation, justification, offsetX, offsetY, spacing, byLevelStrokeColor, byLevelStrokeStyle, byLevelStrokeWeight, patternMode, spacing2, angle, angle2, this);
        }

        /// <summary>
        /// Maps None to None, Low to Info, Medium to Warning and High to Error; any other value
        /// stays None. The title becomes the message text and the message becomes the detail.
        /// </summary>
        public void WriteMessage(string title, string message, MessagePriority priority)
        {
            MsdMessageCenterPriority prio = MsdMessageCenterPriority.msdMessageCenterPriorityNone;
            switch (priority)
            {
                case MessagePriority.None:
                    prio = MsdMessageCenterPriority.msdMessageCenterPriorityNone;
                    break;
                case MessagePriority.Low:
                    prio = MsdMessageCenterPriority.msdMessageCenterPriorityInfo;
                    break;
                case MessagePriority.Medium:
                    prio = MsdMessageCenterPriority.msdMessageCenterPriorityWarning;
                    break;
                case MessagePriority.High:
                    prio = MsdMessageCenterPriority.msdMessageCenterPriorityError;
                    break;
            }
            App.MessageCenter.AddMessage(title, message, prio, false);
        }

        /// <summary>
        /// Returns the live list that ReadCoordinateSystems built, or null before it has run.
        /// </summary>
        public IList<ICoordinateSystem> CoordinateSystems
        {
            get { return coordinateSystems; }
        }



        /// <summary>
        /// Returns false only when the file does not exist. A library that is already attached with
        /// the same path, compared case-insensitively, is not attached again. Otherwise the file is
        /// attached with conversion always enabled.
        /// </summary>
        public bool AttachCellLibrary(string Name)
        {
            bool res = false;
            if (System.IO.File.Exists(Name))
            {
                if (app.IsCellLibraryAttached)
                {
                    if (app.AttachedCellLibrary.FullName.ToUpper() != Name.ToUpper())
                    {
                        app.AttachCellLibrary(Name, MsdConversionMode.msdConversionModeAlways);
                    }
                    res = true;
                }
                else
                {
                    app.AttachCellLibrary(Name, MsdConversionMode.msdConversionModeAlways);
                    res = true;
                }
            }
            return res;
        }

        /// <summary>
        /// Builds value/name pairs for the resource kind named by resourceType.Name; unknown names
        /// give an empty list. "Cells" attaches the library path held in Content and lists its cell
        /// names. Other kinds read configuration variables or the active design file, or return
        /// fixed tables.
        /// </summary>
        public IList<IDataItem> GetResourceList(IDataItem resourceType)
        {
            List<IDataItem> list = new List<IDataItem>();
            switch (resourceType.Name)
            {
                case "Cells":
                    if (AttachCellLibrary(resourceType.Content))
                    {
                        global::Bentley.Interop.MicroStationDGN.CellInformationEnumerator e = app.GetCellInformationEnumerator(true, true);
                        while (e.MoveNext())
                        {
                            CellInformation ci = e.Current;
                            list.Add(new DataItem(ci.Name, ci.Name, DataItemType.Resource));
                        }
                    }
                    break;
                case "CellLibraries":
                    if (app.ActiveWorkspace.IsConfigurationVariableDefined("MS_CELLLIST"))
                    {
                        string[] cellLists = app.ActiveWorkspace.ConfigurationVariableValue("MS_CELLLIST", true).Split(';');
                        for (int i = 0; i < cellLists.Length; i++)
                        {
                            string cellList = cellLists[i];
                            string path = Path.GetDirectoryName(cellList);
                            string filter = Path.GetFileName(cellList);
                            if (Directory.Exists(path))
                            {
                                foreach (var item in Directory.GetFiles(path, filter))
                                {
                                    list.Add(new DataItem(item, item, DataItemType.Resource));
                                }
                            }
                            else
                            {
                                // When the entry's directory does not exist, the same file pattern
                                // is searched in the directory part of each MS_CELL entry.
                                if (app.ActiveWorkspace.IsConfigurationVariableDefined("MS_CELL"))
                                {
                                    string[] cellPath = app.ActiveWorkspace.ConfigurationVariableValue("MS_CELL", true).Split(';');
                                    for (int j = 0; j < cellPath.Length; j++)
                                    {
                                        string filePath = cellPath[j];
                                        string filePath1 = Path.GetDirectoryName(filePath);
                                        if (Directory.Exists(filePath1))
                                        {
                                            foreach (var item in Directory.GetFiles(filePath1, filter))
                                            {
                                                list.Add(new DataItem(item, item, DataItemType.Resource));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                case "Justifications":
                    // Fixed justification codes with display names; the code is the value and the
                    // name the label. There are nine entries.
                    list.Add(new DataItem("0", "LeftTop", DataItemType.Resource));
                    list.Add(new DataItem("1", "LeftCenter", DataItemType.Resource));
                    list.Add(new DataItem("2", "LeftBottom", DataItemType.Resource));
                    list.Add(new DataItem("6", "CenterTop", DataItemType.Resource));
                    list.Add(new DataItem("7", "CenterCenter", DataItemType.Resource));
                    list.Add(new DataItem("8", "CenterBottom", DataItemType.Resource));
                    list.Add(new DataItem("12", "RightTop", DataItemType.Resource));
                    list.Add(new DataItem("13", "RightCenter", DataItemType.Resource));
                    list.Add(new DataItem("14", "RightBottom", DataItemType.Resource));
                    break;
                case "FillModes":
                    // Three fill mode codes from 0 to 2 with their display names.
                    list.Add(new DataItem("0", "Not Filled", DataItemType.Resource));
                    list.Add(new DataItem("1", "Filled", DataItemType.Resource));
                    list.Add(new DataItem("2", "Outlined", DataItemType.Resource));
                    break;
                case "LineStyles":
                    foreach (LineStyle ls in app.ActiveDesignFile.LineStyles)
                    {
                        list.Add(new DataItem(ls.Number.ToString(), ls.Name, DataItemType.Resource));
                    }
                    break;
                case "Fonts":
                    foreach (Font f in app.ActiveDesignFile.Fonts)
                    {
                        // Fonts of MicroStation's own type get "[MS] " before their name so they
                        // can be told apart in the list; the font ID is the value.
                        if (f.Type == MsdFontType.msdFontTypeMicroStation)
                            list.Add(new DataItem(f.ID.ToString(), "[MS] " + f.Name, DataItemType.Resource));
                        else
                            list.Add(new DataItem(f.ID.ToString(), f.Name, DataItemType.Resource));
                    }
                    break;
                case "TextStyles":
                    foreach (TextStyle ts in app.ActiveDesignFile.TextStyles)
                    {
                        list.Add(new DataItem(ts.ID.ToString(), ts.Name, DataItemType.Resource));
                    }
                    break;
                case "LineWeights":
                    // Line weights 0 to 31 inclusive, 32 entries, each using the same text as
                    // value and label.
                    for (int i = 0; i < 32; i++)
                    {
                        string lw = i.ToString();
                        list.Add(new DataItem(lw, lw, DataItemType.Resource));
                    }
                    break;
            }

            return list;
        }

        public event EventHandler<DataLocatedEventArgs> DataLocated;

        /// <summary>
        /// Each call creates a new locate tool whose ElementLocated event is routed to
        /// le_ElementLocated, which in turn raises GeometryLocated.
        /// </summary>
        public virtual void StartLocate(DataItemType filter)
        {
            // Setup and execute Locate Tool
            LocateElement leTool = new LocateElement(app, filter);
            leTool.ElementLocated += le_ElementLocated;
            app.CommandState.StartLocate(leTool);
        }

        public void OnGeometryLocatedEvent(GeometryEventArgs e)
        {
            if (GeometryLocated != null)
                GeometryLocated(this, e);
        }

        /// <summary>
        /// Wraps the located element in a Point geometry at (0,0) that only carries the host
        /// element and its ID. It loads XML attributes for the Data filter and XData for the XData
        /// filter, loads neither for other filters, and then raises GeometryLocated.
        /// </summary>
        public virtual void le_ElementLocated(object sender, LocateElement.ElementLocatedEventArgs e)
        {
            Geometry g = new Point(0, 0);
            g.HostElement = e.Data;
            g.NativeID = e.Data.ID.ToString();
            if (e.Filter == DataItemType.Data)
                g.GetXml();
            else if (e.Filter == DataItemType.XData)
                g.GetXData();
            HGeometryEventArgs hw = new HGeometryEventArgs(g);
            OnGeometryLocatedEvent(hw);
        }

        /// <summary>
        /// Maps the host-neutral fill mode to MicroStation's; any unlisted value gives not filled.
        /// </summary>
        public global::Bentley.Interop.MicroStationDGN.MsdFillMode GetFillMode(FillModeEnum fillMode)
        {
            switch (fillMode)
            {
	            case FillModeEnum.Filled:
		            return MsdFillMode.msdFillModeFilled;
                case FillModeEnum.NotFilled:
		            return MsdFillMode.msdFillModeNotFilled;
                case FillModeEnum.OutLined:
                    return MsdFillMode.msdFillModeOutlined;
                default:
		            return MsdFillMode.msdFillModeNotFilled;
            }
        }

        /// <summary>
        /// Falls back to the first line style in the design file when no style has the given name.
        /// Errors are logged and give null.
        /// </summary>
        public LineStyle GetLineStyle(string lineStyle)
        {
            try
            {
                LineStyle ls = app.ActiveDesignFile.LineStyles.Find(lineStyle, null);
                if (ls == null)
                    ls = app.ActiveDesignFile.LineStyles[0];
                return ls;
            }
            catch (Exception e)
            {
                WriteMessage(e.Message, e.StackTrace, MessagePriority.High);
            }
            return null;
        }

        /// <summary>
        /// Returns the existing level unchanged when one is found. Otherwise it creates the level
        /// with color, line style and weight overrides off and rewrites the level table so the new
        /// level is stored.
        /// </summary>
        public global::Bentley.Interop.MicroStationDGN.Level GetLevel(string name)
        {
            try
            {
                global::Bentley.Interop.MicroStationDGN.Level level = app.ActiveDesignFile.Levels.Find(name, null);
                if (level == null)
                {
                    level = app.ActiveDesignFile.AddNewLevel(name);
                    level.UsingOverrideColor = false;
                    level.UsingOverrideLineStyle = false;
                    level.UsingOverrideLineWeight = false;
                    app.ActiveDesignFile.Levels.Rewrite();
                }
                return level;
            }
            catch (Exception e)
            {
                WriteMessage(e.Message, e.StackTrace, MessagePriority.High);
            }
            return null;
        }

        /// <summary>
        /// The description, color, line style and weight are applied only to a newly created level;
        /// an existing level with this name is returned without being changed.
        /// </summary>
        public global::Bentley.Interop.MicroStationDGN.Level GetLevel(string name, string description, int elementColor, LineStyle elementLineStyle, int elementLineWeight)
        {
            try
            {
                global::Bentley.Interop.MicroStationDGN.Level level = app.ActiveDesignFile.Levels.Find(name, null);
                if (level == null)
                {
                    level = app.ActiveDesignFile.AddNewLevel(name);
                    level.Description = description;
                    level.ElementColor = elementColor;
                    level.ElementLineStyle = elementLineStyle;
                    level.ElementLineWeight = elementLineWeight;
                    level.UsingOverrideColor = false;
                    level.UsingOverrideLineStyle = false;
                    level.UsingOverrideLineWeight = false;
                    app.ActiveDesignFile.Levels.Rewrite();
                }
                return level;
            }
            catch (Exception e)
            {
                WriteMessage(e.Message, e.StackTrace, MessagePriority.High);
            }
            return null;
        }

        /// <summary>
        /// Stays parallel to CoordinateSystems because ReadCoordinateSystems rebuilds both lists.
        /// </summary>
        public IList<ITransformation> Transformations
        {
            get { return transformations; }
        }

        public event EventHandler<RefreshedEventArgs> Refreshed;

        /// <summary>
        /// Raised on demand and by vm_ExtentChanged whenever AutoRefresh is on.
        /// </summary>
        public void Refresh()
        {
            if (Refreshed != null)
            {
                HRefreshedEventArgs e = new HRefreshedEventArgs(this);
                Refreshed(this, e);
            }
        }

        /// <summary>
        /// Returns a new Raster created with its parameterless constructor.
        /// </summary>
        public IRaster CreateRaster()
        {
            return new Raster();
        }

        public event EventHandler<GeometryEventArgs> GeometryPlaced;

        public event EventHandler<RefreshedEventArgs> AutoRefreshed;

        /// <summary>
        /// Reads the file named by MS_CUSTOMSCALEDEF. Each non-empty line not starting with '#' and
        /// shaped "name;a:b" gives a scale with the trimmed name and the value a/b, parsed with '.'
        /// as the decimal separator and ',' as the group separator. Example: "Plan;1:500" gives
        /// 0.002. Lines with the wrong number of parts or unparsable numbers are skipped.
        /// </summary>
        private void ReadScales()
        {
            System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();
            provider.NumberDecimalSeparator = ".";
            provider.NumberGroupSeparator = ",";
            List<IScale> scales = new List<IScale>();
            if (App.ActiveWorkspace.IsConfigurationVariableDefined("MS_CUSTOMSCALEDEF"))
            {
                string path = App.ActiveWorkspace.ConfigurationVariableValue("MS_CUSTOMSCALEDEF", true);
                if (File.Exists(path))
                {
                    using (StreamReader sr = new StreamReader(path))
                    {
                        string line;
                        // Read lines from the file until the end of 
                        // the file is reached.
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (line.Length > 0 && line[0] != '#')
                            {
                                string[] values = line.Split(';');
                                if (values.Length == 2)
                                {
                                    string[] values2 = values[1].Split(':');
                                    if (values2.Length == 2)
                                    {
                                        double a = 0;
                                        double b = 0;
                                        if (double.TryParse(values2[0].Trim(), System.Globalization.NumberStyles.Number, provider, out a) &&
                                            double.TryParse(values2[1].Trim(), System.Globalization.NumberStyles.Number, provider, out b))
                                        {
                                            Scale scale = new Scale()
                                            {
                                                Name = values[0].Trim(),
                                                Value = a / b
                                            };
                                            scales.Add(scale);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Scales is always replaced, and it becomes an empty list when the variable is
            // undefined or the file is missing.
            Scales = scales;
        }

        /// <summary>
        /// Null until ReadScales runs, which only the constructor that takes an Application does.
        /// </summary>
        public IList<IScale> Scales
        {
            get;
            set;
        }

        public event EventHandler<ModelEventArgs> FileChanged;

        /// <summary>
        /// Deletes the first design file model with this name, then removes the first wrapper with
        /// the same name. It returns right after the removal so the foreach does not continue over
        /// the changed list. activeModel is not touched here.
        /// </summary>
        public void DeleteModel(string name)
        {
            foreach (ModelReference modelRef in App.ActiveDesignFile.Models)
            {
                if (modelRef.Name == name)
                {
                    App.ActiveDesignFile.Models.Delete(modelRef);
                    break;
                }
            }
            foreach (IModel model in models)
            {
                if (model.Name == name)
                {
                    models.Remove(model);
                    return;
                }
            }
        }
    }

    #endregion Methods
}
