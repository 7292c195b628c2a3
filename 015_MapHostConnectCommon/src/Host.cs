/*
 * Host adapts a running MicroStation session to the IHost interface. It uses the COM interop
 * Application for most work and DgnPlatformNET for text styles and scales. The constructor stores
 * the application and reads the coordinate-system file named by a configuration variable, plus the
 * scales of the active unit system. It then wraps each model of the active design file and
 * registers view-motion and model-change handlers. Those handlers keep the models list,
 * activeModel and the cached activeView in step with MicroStation, and raise ModelChanged,
 * FileChanged or Refreshed. The remaining members convert colours, levels, line styles, fill modes
 * and GML, list resources for pickers, and manage transient geometry and element location.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Bentley.Interop.MicroStationDGN;
using Bentley.MstnPlatformNET;
using Bentley.MstnPlatformNET.WPF;
using System.AddIn;
using Bentley.GeometryNET;
using System.IO;
using System.Windows.Media;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Drawing;
using System.Windows;
using System.Diagnostics;
using Bentley.DgnPlatformNET;
using View = Bentley.Interop.MicroStationDGN.View;

namespace Map.Host.Connect.Common
{
    public partial class Host : IHost
    {

        const int UserAttributeId = 22352;

        /// <summary>
        /// Rebuilt by ReadCoordinateSystems after the coordinate system list, with one
        /// transformation per system in the same order, so index i of Transformations belongs to
        /// index i of CoordinateSystems.
        /// </summary>
        private List<ITransformation> transformations = new List<ITransformation>();

        /// <summary>
        /// Wrappers for the models of the active design file. CreateModel appends to it. An
        /// Activate change to another file clears and refills it, and DeleteModel removes entries
        /// by name. Other code in this class casts entries to Model, so only Model instances should
        /// be stored here.
        /// </summary>
        protected IList<IModel> models = new List<IModel>();

        private Element lastHighLight;

		public event EventHandler<GeometryEventArgs> GeometryLocated;

        public event EventHandler<ModelEventArgs> ModelAdded;

        /// <summary>
        /// Read from the application on every call, so it always follows the currently active
        /// design file.
        /// </summary>
        public string FileName
        {
            get { return app.ActiveDesignFile.FullName; }
        }

        /// <summary>
        /// Leaves app null and skips reading coordinate systems and scales, so CoordinateSystems
        /// and Scales stay null until set.
        /// </summary>
        public Host()
        { }

        /// <summary>
        /// The order of the steps matters. app must be assigned first because ReadVariable goes
        /// through App. The configuration path must be read before ReadCoordinateSystems checks
        /// whether that file exists.
        /// </summary>
        public Host(Bentley.Interop.MicroStationDGN.Application app)
        {
			
            this.app = app;
            // ReadVariable yields an empty string when the variable is undefined or reading fails.
            // File.Exists then returns false, and only the "None" coordinate system is loaded.
            coordinateSystemConfig = ReadVariable("ADDINDK_COORDINATESYSTEMS");
            ReadCoordinateSystems();
            // Scales come from the active DgnPlatformNET model's master unit system, not from the
            // interop application.
            ReadScales();


			// Each model of the active file gets a wrapper through the virtual CreateModel. The
			// wrapper whose reference compares equal to the active model reference becomes
			// activeModel. If none compares equal, activeModel stays null.
			foreach (ModelReference modelReference in app.ActiveDesignFile.Models)
			{
				IModel model = CreateModel(modelReference);
				if (app.ActiveModelReference == modelReference)
				{
					activeModel = model;
				}
			}
            // Both handlers are subscribed before being registered with the application, so the
            // first notifications already reach vm_ExtentChanged and
            // modelchangedEvenHandler_ModelChanged.
            ViewMotion vm = new ViewMotion(app);
            ModelChangedEventHandler modelchangedEvenHandler = new ModelChangedEventHandler();
            modelchangedEvenHandler.ModelChanged += modelchangedEvenHandler_ModelChanged;
            vm.ExtentChanged += vm_ExtentChanged;

            app.AddViewMotionEventsHandler(vm);
            app.AddModelChangeEventsHandler(modelchangedEvenHandler);


        }
		

        /// <summary>
        /// Looks for an existing wrapper with the same model name and the same design file path,
        /// and creates one only when none matches. It assigns the field directly rather than
        /// through the ActiveModel setter, so no activation key-in is sent again, and then raises
        /// ModelChanged with the chosen wrapper.
        /// </summary>
        private void modelActivateEventHandler_ModelActivated(ModelReference obj)
        {
            IModel model = null;
            foreach (Model mod in Models)
            {
                if (mod.HostModel.Name == obj.Name && mod.HostModel.DesignFile.FullName == obj.DesignFile.FullName)
                {
                    model = mod;
                    break;
                }
            }
            if (model == null)
            {
                model = CreateModel(obj);
            }
            activeModel = model;
            if (ModelChanged != null)
            {
                ModelChanged(this, new HModelEventArgs(model));
            }
        }

        /// <summary>
        /// The version picks the converter, and any unlisted version falls back to GML 3.1.1. The
        /// EPSG code comes from ActiveModel's current coordinate system, so an active model must be
        /// set. The 3D flag follows the active model reference.
        /// </summary>
        public virtual string GetGML(GMLversion version, Element element, double tolerance)
        {
            string gml = "";
            GML.Connect.Converter converter = null;
            var EPSG = ActiveModel.CurrentCoordinateSystem.EPSG;
            bool ThreeDplus = app.ActiveModelReference.Is3D;

            switch (version)
            {
                case GMLversion.v212:
                    converter = new GML.Connect.GML212(app, tolerance, EPSG, ThreeDplus);
                    gml = converter.ElementToGML(element);
                    break;
                case GMLversion.v311:
                    converter = new GML.Connect.GML311(app, tolerance, EPSG, ThreeDplus);
                    gml = converter.ElementToGML(element);
                    break;
                case GMLversion.v321:
                    converter = new GML.Connect.GML321(app, tolerance, EPSG, ThreeDplus);
                    gml = converter.ElementToGML(element);
                    break;
                default:
                    converter = new GML.Connect.GML311(app, tolerance, EPSG, ThreeDplus);
                    gml = converter.ElementToGML(element);
                    break;
            }
            // A non-empty validation message is posted to the message center at High priority, but
            // the GML text is returned either way.
            string errorMessage = converter.Validete(gml);
            if (errorMessage != "")
            {
                WriteMessage(errorMessage, "", MessagePriority.High);
            }
            return gml;
        }

        /// <summary>
        /// Overridable hooks. In this class, UpdateData does nothing and ReadData always returns
        /// null.
        /// </summary>
        public virtual void UpdateData(Element element, IDataItem data)
        {
        }

        public virtual IDataItem ReadData(Element element)
        {
            return null;
        }

        /// <summary>
        /// Returns the field itself, not a copy, so callers that add or remove entries change the
        /// host's own list.
        /// </summary>
        public IList<IModel> Models
        {
            get { return models; }
        }


        /// <summary>
        /// Callers change this through the ActiveModel setter. The constructor and the model-change
        /// handlers assign it directly, to follow activations that MicroStation has already made.
        /// </summary>
        private IModel activeModel;

        public IModel ActiveModel
        {
            get
            {
                return activeModel;
               
            }
            // Acts only when the value differs. The setter first makes MicroStation switch models
            // and then stores the wrapper. Any exception is swallowed, and the field then keeps
            // its previous value. If activeModel is null, reading HostModel throws, the catch
            // takes it, and the field stays null.
            set
            {
                if (activeModel != value)
                {
                    try
                    {
                        ModelReference activeModelRef = ((Model)activeModel).HostModel;
                        ModelReference newModelRef = ((Model)value).HostModel;
                        bool Processed = false;
                        // If the current model has an attachment whose attach name equals the new
                        // model's design file name and whose name equals the new model's name, the
                        // target is reached by activating that reference, not by activating the
                        // model directly.
                        foreach (Attachment at in activeModelRef.Attachments)
                        {
                            if (at.AttachName == newModelRef.DesignFile.Name && at.Name ==value.Name)
                            {
                                // Sends the "REFERENCE ACTIVATE" key-in with the attachment name,
                                // followed by a data point at the zero point with 1 passed as the
                                // view argument, to complete the command.
                                app.CadInputQueue.SendCommand("REFERENCE ACTIVATE " + at.AttachName); Bentley.Interop.MicroStationDGN.Point3d d = app.Point3dZero(); app.CadInputQueue.SendDataPoint(ref d, (object)1);
                                Processed = true;

                                break;
                            }
                        }
                        // When no matching attachment was found, the wrapped model reference is
                        // activated directly.
                        if (!Processed)
                        {
                            ((Model)value).HostModel.Activate();
                        }
                        activeModel = value;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Both overloads append a new wrapper without checking for duplicates, so two calls with
        /// the same name or reference add two entries.
        /// </summary>
        public virtual IModel CreateModel(string name)
        {
            Model model1 = new Model(name, this);
            models.Add(model1);
            return model1;
        }

        public virtual IModel CreateModel(ModelReference modelReference)
        {
            IModel model1 = new Model(modelReference, this);
            models.Add(model1);
            return model1;
        }

        /// <summary>
        /// Reacts to MicroStation model changes by change type. Activate either rebuilds the list
        /// for a newly opened file or switches the active wrapper within the same file. Properties
        /// and annotation-scale changes refresh the matching wrappers. Any other change type is
        /// ignored.
        /// </summary>
        private void modelchangedEvenHandler_ModelChanged(ModelChangedEventHandler.ModelChangedEventArgs obj)
        {
            switch (obj.ChangeType)
            {
                case MsdModelChangeType.Activate:
                    // A different design file path from the current active wrapper's FileName
                    // means another file was opened, and all wrappers are replaced.
                    if (obj.Model.DesignFile.FullName != ((Model)activeModel).FileName)
                    {
                        // The wrappers here are built with new Model, not through the virtual
                        // CreateModel, so a subclass's CreateModel override does not take part in
                        // this rebuild. activeModel is set to the wrapper whose name matches the
                        // activated model.
                        models.Clear();
                        foreach (ModelReference mRef in app.ActiveDesignFile.Models)
                        {
                            Model model = new Model(mRef, this);
                            models.Add(model);
                            if (mRef.Name == obj.Model.Name)
                            {
                                activeModel = model;
                            }
                        }
                        // A file switch raises FileChanged and not ModelChanged, so listeners that
                        // care about both must subscribe to both.
                        if (FileChanged != null)
                        {
                            FileChanged(this, new HModelEventArgs(activeModel));
                        }
                    }
                    else
                    {
                        IModel model = null;
                        // Within the same file a match on model name alone is enough. A model not
                        // wrapped yet, such as one created after construction, is wrapped on the
                        // spot.
                        foreach (Map.Host.Connect.Common.Model mod in models)
                        {
                            if (mod.Name == obj.Model.Name)
                            {
                                model = mod;
                                break;
                            }
                        }
                        if (model == null)
                        {
                            model = CreateModel(obj.Model);
                        }
                        activeModel = model;
                        if (ModelChanged != null)
                        {
                            ModelChanged(this, new HModelEventArgs(model));
                        }
                    }
                    break;
                case MsdModelChangeType.Properties:
                    // Wrappers are matched by comparing their HostModel with the changed model
                    // reference, and each match recomputes its scale.
                    foreach (Model m in this.Models)
                    {
                        if (obj.Model == m.HostModel)
                        {
                            m.RefreshScale();
                        }
                    }
                    break;
                case MsdModelChangeType.UserAnnotationScaleProperties:
                    foreach (Model m in this.Models)
                    {
                        if (obj.Model == m.HostModel)
                        {
                            m.RefreshUseAnnotation();
                        }
                    }
                    break;
                default:
                    break;
            }

        }

        public event EventHandler<ModelEventArgs> ModelChanged;

        /// <summary>
        /// Persisted in the application's user settings. The setter saves and raises AutoRefreshed
        /// only when the value actually changes, so assigning the current value does nothing.
        /// </summary>
        public bool AutoRefresh
        {
            get
            {
                return Map.Host.Connect.Common.Properties.Settings.Default.AutoRefresh;
            }
            set
            {
                if (Map.Host.Connect.Common.Properties.Settings.Default.AutoRefresh != value)
                {
                    Map.Host.Connect.Common.Properties.Settings.Default.AutoRefresh = value;
                    Map.Host.Connect.Common.Properties.Settings.Default.Save();
                    if (AutoRefreshed != null)
                    {
                        AutoRefreshed(this, new HRefreshedEventArgs(this));
                    }
                }
            }
        }



        public Bentley.Interop.MicroStationDGN.Application App
        {
            get
            {
                return app;
            }
        }


        /// <summary>
        /// Filled lazily by GetActiveView on the first read and replaced whenever a view's extent
        /// changes. After the first successful lookup, the getter no longer searches the views.
        /// </summary>
        private View activeView;
        public View ActiveView
        {
            get
            {
                if (activeView == null)
                {
                    activeView = GetActiveView();
                }
                return activeView;
            }
            private set
            {
                activeView = value;
            }
        }

        private List<ICoordinateSystem> coordinateSystems;

        /// <summary>
        /// Rebuilds the list from scratch. Index 0 is always the "None" system. The rows of the XML
        /// configuration file follow, when the file exists. The adds go through CoordinateSystems,
        /// which returns this same new list.
        /// </summary>
        public void ReadCoordinateSystems()
        {
            DataSetCoordinateSystems csys = new DataSetCoordinateSystems();
            coordinateSystems = new List<ICoordinateSystem>();
            coordinateSystems.Add(new CoordinateSystem("None", "None", "None"));
            if (File.Exists(coordinateSystemConfig))
            {
                csys.ReadXml(coordinateSystemConfig);
                foreach (DataSetCoordinateSystems.CoordinateSystemRow row in csys.CoordinateSystem)
                {
                    CoordinateSystems.Add(new CoordinateSystem(row.HostName, row.EPSG, row.Description));
                }
            }
            // The standard transformations follow the list: one for each system, to itself.
            transformations = coordinateSystems.ConvertAll<ITransformation>(c => new Transformation(c));
        }

        /// <summary>
        /// Empty until the constructor fills it from the ADDINDK_COORDINATESYSTEMS variable. An
        /// empty path makes File.Exists false.
        /// </summary>
        private string coordinateSystemConfig = "";

        /// <summary>
        /// The dialog receives the configuration file path. The lists are reloaded only when it
        /// closes with DialogResult.Yes, so any other result keeps the current systems and
        /// transformations.
        /// </summary>
        public void ConfigureCoordinateSystems()
        {
            FormCoordinateSystemConfiguration fc = new FormCoordinateSystemConfiguration(coordinateSystemConfig);
            if (fc.ShowDialog() == System.Windows.Forms.DialogResult.Yes)
            {
                ReadCoordinateSystems();
            }
        }

        /// <summary>
        /// The view whose extent changed becomes the active view for later GetExtent calls.
        /// Refreshed is raised only while AutoRefresh is on.
        /// </summary>
        void vm_ExtentChanged(View obj)
        {
            ActiveView = obj;
            if (AutoRefresh)
            {
                Refresh();
            }
        }

        private bool oldVersion;

        /// <summary>
        /// Parses the second dot-separated part of the application version. For "10.8.1" that part
        /// is 8, and oldVersion becomes true. If the string has no second part or it is not
        /// numeric, the error is posted to the message center and oldVersion keeps its previous
        /// value, false by default.
        /// </summary>
        private void SetVersion()
        {
            try
            {
                int m_ver = Convert.ToInt32(app.Version.Split('.')[1]);
                oldVersion = m_ver < 9;
            }
            catch (Exception err)
            {
                WriteMessage(err.Message, err.StackTrace, MessagePriority.High);
            }
        }

        public bool OldVersion
        {
            get { return oldVersion; }
        }

        /// <summary>
        /// The interop application every member works through. It is null when the parameterless
        /// constructor was used.
        /// </summary>
        protected Bentley.Interop.MicroStationDGN.Application app;

        /// <summary>
        /// Returns the variable's value from the active workspace. It returns an empty string both
        /// when the variable is undefined and when the lookup throws, and the error case also posts
        /// a message-center error.
        /// </summary>
        public string ReadVariable(string name)
        {
            try
            {
                if (App.ActiveWorkspace.IsConfigurationVariableDefined(name))
                {
                    return App.ActiveWorkspace.ConfigurationVariableValue(name);
                }
            }
            catch (Exception e)
            {
                App.MessageCenter.AddMessage(e.Message, e.StackTrace, MsdMessageCenterPriority.Error, false);
            }
            return "";
        }

        /// <summary>
        /// Adds the variable to the active workspace. Failures are posted to the message center as
        /// errors and not rethrown.
        /// </summary>
        public void WriteVariable(string name, string value)
        {
            try
            {
                App.ActiveWorkspace.AddConfigurationVariable(name, value);
            }
            catch (Exception e)
            {
                App.MessageCenter.AddMessage(e.Message, e.StackTrace, MsdMessageCenterPriority.Error, false);
            }
        }

        /// <summary>
        /// Transient displays keyed by the caller's Guid. The same id is needed to remove one
        /// later.
        /// </summary>
        private Dictionary<Guid, TransientElementContainer> TransientElements = new Dictionary<Guid, TransientElementContainer>();

        /// <summary>
        /// Draws the element as a transient in every view in XOR mode, without dynamic updates.
        /// Dictionary.Add throws if the id is already present, so an id must be removed before it
        /// is reused.
        /// </summary>
        public void AddTransientGeometry(Element element, Guid id)
        {
            TransientElementContainer TElement = app.CreateTransientElementContainer1(element, MsdTransientFlags.NoDynamicUpdate, MsdViewMask.AllViews, MsdDrawingMode.XOR);
            TransientElements.Add(id, TElement);
        }

        /// <summary>
        /// Reset clears the transient from the views before the entry is dropped. An unknown id is
        /// ignored.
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
        /// Returns the axis-aligned world rectangle covering the active view, with its two corners'
        /// pixel positions, or null when no view is found. The view's rectangle runs from (0,0) to
        /// its extents in view coordinates. Each corner is rotated by the transposed view rotation
        /// and shifted by the view origin.
        /// </summary>
        public IBox GetExtent()
        {
            Rectangle screenArea = Screen.PrimaryScreen.Bounds;
            Box box = null;
            if (screenArea != null)
            {
                int width = screenArea.Width; int height = screenArea.Height;
                View av = ActiveView;
                if (av != null)
                {
                    Bentley.Interop.MicroStationDGN.Point3d extent = av.Extents;
                    Bentley.Interop.MicroStationDGN.Point3d origin = av.Origin;
                    Bentley.Interop.MicroStationDGN.Matrix3d rotation = av.Rotation;

                    Bentley.Interop.MicroStationDGN.Point3d p1 = app.Point3dFromXY(0, 0);
                    Bentley.Interop.MicroStationDGN.Point3d p2 = app.Point3dFromXY(0, extent.Y);
                    Bentley.Interop.MicroStationDGN.Point3d p3 = app.Point3dFromXY(extent.X, extent.Y);
                    Bentley.Interop.MicroStationDGN.Point3d p4 = app.Point3dFromXY(extent.X, 0);

                    // The (0,0) corner is unchanged by any rotation, so it is shifted by the
                    // origin alone.
                    Bentley.Interop.MicroStationDGN.Point3d p1_point35 = app.Point3dAdd(ref p1, ref origin);
                    Bentley.Interop.MicroStationDGN.Point3d p2_point35 = app.Point3dFromMatrix3dTransposeTimesPoint3d(ref rotation, ref p2);
                    Bentley.Interop.MicroStationDGN.Point3d p2_point36 = app.Point3dAdd(ref  p2_point35, ref origin);
                    Bentley.Interop.MicroStationDGN.Point3d p3_point35 = app.Point3dFromMatrix3dTransposeTimesPoint3d(ref rotation, ref p3);
                    Bentley.Interop.MicroStationDGN.Point3d p3_point36 = app.Point3dAdd(ref p3_point35, ref origin);
                    Bentley.Interop.MicroStationDGN.Point3d p4_point35 = app.Point3dFromMatrix3dTransposeTimesPoint3d(ref rotation, ref p4);
                    Bentley.Interop.MicroStationDGN.Point3d p4_point36 = app.Point3dAdd(ref p4_point35, ref origin);

                    // Sorting the four x values and the four y values gives the minimum at index 0
                    // and the maximum at index 3. For an unrotated view with origin (100,200) and
                    // extents (50,30), x is {100,100,150,150} and y is {200,200,230,230}. That
                    // gives bottom-left (100,200) and top-right (150,230).
                    List<double> xtemp = new List<double>();
                    xtemp.Add(p1_point35.X);
                    xtemp.Add(p2_point36.X);
                    xtemp.Add(p3_point36.X);
                    xtemp.Add(p4_point36.X);
                    xtemp.Sort();

                    List<double> ytemp = new List<double>();
                    ytemp.Add(p1_point35.Y);
                    ytemp.Add(p2_point36.Y);
                    ytemp.Add(p3_point36.Y);
                    ytemp.Add(p4_point36.Y);
                    ytemp.Sort();

                    IPoint bottomLeft = new Point(xtemp[0], ytemp[0]);
                    IPoint topRight = new Point(xtemp[3], ytemp[3]);

                    Bentley.Interop.MicroStationDGN.Point3d btemp = app.Point3dFromXY(xtemp[0], ytemp[0]);
                    Bentley.Interop.MicroStationDGN.Point3d ttemp = app.Point3dFromXY(xtemp[3], ytemp[3]);

                    // Pixel positions come from the view for the min and max world corners. These
                    // may differ from the on-screen corners when the view is rotated.
                    Bentley.Interop.MicroStationDGN.Point2d bottomLeftPixel = av.GetPixelPosition(ref btemp, true);
                    Bentley.Interop.MicroStationDGN.Point2d topRightPixel = av.GetPixelPosition(ref ttemp, true);

                    box = new Box(bottomLeft, topRight, new Point(bottomLeftPixel.X, bottomLeftPixel.Y), new Point(topRightPixel.X, topRightPixel.Y));

                }
            }
            return box;
        }

        /// <summary>
        /// When a fence is defined, the box is the low and high corners of the fence element's
        /// range, with their pixel positions in the active view. Without a fence it falls back to
        /// GetExtent. Both paths return null when no view is found.
        /// </summary>
        public IBox GetExtentFromFence()
        {
            Rectangle screenArea = Screen.PrimaryScreen.Bounds;
            Box box = null;
            if (screenArea != null)
            {
                int width = screenArea.Width; int height = screenArea.Height;
                View av = ActiveView;
                if (av != null)
                {
                    Bentley.Interop.MicroStationDGN.Point3d extent = av.Extents;
                    if (App.ActiveDesignFile.Fence.IsDefined)
                    {
                        Bentley.Interop.MicroStationDGN.Element f = App.ActiveDesignFile.Fence.CreateElement();
                        IPoint bottomLeft = new Point(f.Range.Low.X, f.Range.Low.Y);
                        IPoint topRight = new Point(f.Range.High.X, f.Range.High.Y);

                        Bentley.Interop.MicroStationDGN.Point3d btemp = app.Point3dFromXY(f.Range.Low.X, f.Range.Low.Y);
                        Bentley.Interop.MicroStationDGN.Point3d ttemp = app.Point3dFromXY(f.Range.High.X, f.Range.High.Y);

                        Bentley.Interop.MicroStationDGN.Point2d bottomLeftPixel = av.GetPixelPosition(ref btemp, true);
                        Bentley.Interop.MicroStationDGN.Point2d topRightPixel = av.GetPixelPosition(ref ttemp, true);

                        box = new Box(bottomLeft, topRight, new Point(bottomLeftPixel.X, bottomLeftPixel.Y), new Point(topRightPixel.X, topRightPixel.Y));
                    }
                    else { return GetExtent(); }
                }
            }
            return box;
        }

        /// <summary>
        /// Returns the active MicroStation view.
        /// </summary>
        /// <returns><see cref="Bentley.Interop.MicroStationDGN.View"/></returns>
        private View GetActiveView()
        {

            // Views are checked in collection order, and the first one that is selected or open is
            // returned. If view 1 is open but not selected and view 2 is selected, view 1 is
            // returned. A failing property check is posted as an error and the search moves on.
            // The result is null when App is null or no view qualifies.
            if (App != null)
            {
                foreach (Bentley.Interop.MicroStationDGN.View view in App.ActiveDesignFile.Views)
                {
                    try
                    {
                        if (view.IsSelected)
                        {
                            return view;
                        }
                    }
                    catch (Exception e)
                    {
                        App.MessageCenter.AddMessage(e.Message, e.StackTrace, MsdMessageCenterPriority.Error, false);
                    }
                    try
                    {
                        if (view.IsOpen)
                        {
                            return view;
                        }
                    }
                    catch (Exception e)
                    {
                        App.MessageCenter.AddMessage(e.Message, e.StackTrace, MsdMessageCenterPriority.Error, false);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Accepts three forms. Text starting with "#" is returned unchanged. "r;g;b" is parsed
        /// into bytes, with any unparseable part becoming 0, so "255;0;0" gives "#FFFF0000".
        /// Anything else is treated as a colour-table index. Any exception, including one from null
        /// input, is posted and yields opaque white "#FFFFFFFF".
        /// </summary>
        public string GetColor(string color)
        {
            try
            {
                if (color.StartsWith("#"))
                {
                    return color;
                }
                else
                {
                    byte r = 0;
                    byte g = 0;
                    byte b = 0;
                    string[] s = color.Split(';');
                    if (s.Length == 3)
                    {
                        byte.TryParse(s[0], out r);
                        byte.TryParse(s[1], out g);
                        byte.TryParse(s[2], out b);
                        System.Windows.Media.Color rgb = System.Windows.Media.Color.FromRgb(r, g, b);
                        return rgb.ToString();
                    }
                    else
                    {
                        // A non-numeric index parses as 0. The table entry is unpacked with red in
                        // the low byte, then green, then blue, so an entry of 255 gives
                        // "#FFFF0000". A negative entry makes Convert.ToByte throw, which leads to
                        // the white fallback.
                        int cell = 0;
                        Bentley.Interop.MicroStationDGN.ColorTable colorTable = App.ActiveDesignFile.ExtractColorTable();
                        int.TryParse(color, out cell);
                        cell = colorTable.GetColorAtIndex(cell);
                        r = Convert.ToByte(cell % 256);
                        cell = cell / 256;
                        g = Convert.ToByte(cell % 256);
                        cell = cell / 256;
                        b = Convert.ToByte(cell % 256);
                        System.Windows.Media.Color rgb = System.Windows.Media.Color.FromRgb(r, g, b);
                        return rgb.ToString();
                    }
                }
            }
            catch (Exception e)
            {
                WriteMessage(e.Message, e.StackTrace, MessagePriority.High);
            }
            return "#FFFFFFFF";
        }

        /// <summary>
        /// The inverse of GetColor: it produces a MicroStation element colour. The "#" and "r;g;b"
        /// forms are packed as R + G*256 + B*65536, so "#FF0000" packs to 255, and then converted
        /// by the active model's InternalColorFromRGBColor. Alpha is ignored. Any other text is
        /// taken as an element colour number unchanged, and non-numeric text gives 0.
        /// </summary>
        public int GetColorFromString(string colorString)
        {
            int color = 0;
            try
            {
                if (colorString.StartsWith("#"))
                {
                    System.Windows.Media.Color col = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(colorString);

                    color = col.R + col.G * 256 + col.B * 256 * 256;
                    color = app.ActiveModelReference.InternalColorFromRGBColor(color);
                }
                else
                {
                    string[] rgbString = colorString.Split(';');
                    byte r = 0;
                    byte g = 0;
                    byte b = 0;
                    if (rgbString.Length == 3)
                    {
                        byte.TryParse(rgbString[0], out r);
                        byte.TryParse(rgbString[1], out g);
                        byte.TryParse(rgbString[2], out b);

                        color = r + g * 256 + b * 256 * 256;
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
                WriteMessage(e.Message, e.StackTrace, MessagePriority.High);
            }
            return color;
        }

        /// <summary>
        /// Converts the element colour to packed RGB and unpacks it with red in the low byte. A
        /// packed value of 65280 (255*256) gives r=0, g=255, b=0 and the text "#FF00FF00". On
        /// failure it returns the decimal text of color as it stood when the exception occurred.
        /// </summary>
        public string GetStringFromColor(int color)
        {
            try
            {
                color = app.ActiveModelReference.InternalColorToRGBColor(color);
                byte r = Convert.ToByte(color % 256);
                color = color / 256;
                byte g = Convert.ToByte(color % 256);
                color = color / 256;
                byte b = Convert.ToByte(color % 256);
                System.Windows.Media.Color col = System.Windows.Media.Color.FromRgb(r, g, b);
                return col.ToString();

            }
            catch (Exception e)
            {
                WriteMessage(e.Message, e.StackTrace, MessagePriority.High);
            }
            return color.ToString();
        }

        /// <summary>
        /// Both factories pass this host to the new Feature. The long overload forwards every style
        /// argument in the same order.
        /// </summary>
        public virtual IFeature CreateFeature()
        {
            return new Feature(this);
        }

        public virtual IFeature CreateFeature(string name, string description, string fillColor, string strokeColor, double transparency, double priority, string strokeStyle, int strokeWeight, FillModeEnum fillMode, string cellName, double cellScale, string content, string font, string textstyle, double height, double width, string rotation, string justification, double offsetX, double offsetY, double spacing, bool byLevelStrokeColor, bool byLevelStrokeStyle, bool byLevelStrokeWeight, PatternModeEnum patternMode, double spacing2, double angle, double angle2)
        {
            return new Feature(name, description, fillColor, strokeColor, transparency, priority, strokeStyle, strokeWeight, fillMode, cellName, cellScale, content, font, textstyle, height, width, rotation, justification, offsetX, offsetY, spacing, byLevelStrokeColor, byLevelStrokeStyle, byLevelStrokeWeight, patternMode, spacing2, angle, angle2, this);
        }

        /// <summary>
        /// Maps None to Debug, Low to Info, Medium to Warning and High to Error. Any other value
        /// keeps Debug.
        /// </summary>
        public void WriteMessage(string title, string message, MessagePriority priority)
        {
            Bentley.Interop.MicroStationDGN.MsdMessageCenterPriority p = MsdMessageCenterPriority.Debug;
            switch (priority)
            {
                case MessagePriority.None:
                    p = MsdMessageCenterPriority.Debug;
                    break;
                case MessagePriority.Low:
                    p = MsdMessageCenterPriority.Info;
                    break;
                case MessagePriority.Medium:
                    p = MsdMessageCenterPriority.Warning;
                    break;
                case MessagePriority.High:
                    p = MsdMessageCenterPriority.Error;
                    break;
                default:
                    break;
            }
            App.MessageCenter.AddMessage(title, message, p, false);
        }

        /// <summary>
        /// The live list that ReadCoordinateSystems replaced most recently. It is null until that
        /// method has run.
        /// </summary>
        public IList<ICoordinateSystem> CoordinateSystems
        {
            get { return coordinateSystems; }

        }


        /// <summary>
        /// Returns false only when the file is missing. An existing library is reattached only when
        /// the attached library's path differs, compared case-insensitively. Exceptions from
        /// AttachCellLibrary are not caught here.
        /// </summary>
        public bool AttachCellLibrary(string Name)
        {
            bool OK = false;
            if (File.Exists(Name))
            {
                if (app.IsCellLibraryAttached)
                {
                    if (app.AttachedCellLibrary.FullName.ToUpper() != Name.ToUpper())
                    {
                        app.AttachCellLibrary(Name, MsdConversionMode.Native);
                    }
                    OK = true;
                }
                else
                {
                    app.AttachCellLibrary(Name, MsdConversionMode.Native);
                    OK = true;
                }
            }
            return OK;
        }

        /// <summary>
        /// Builds picker entries according to resourceType.Name. An unknown name yields an empty
        /// list. Each DataItem receives a value and a display text as its first two arguments.
        /// </summary>
        public IList<IDataItem> GetResourceList(IDataItem resourceType)
        {
            List<IDataItem> retur = new List<IDataItem>();
            switch (resourceType.Name)
            {
                case "Cells":
                    // For "Cells", resourceType.Content is the library path. The list stays empty
                    // if that file does not exist.
                    if (AttachCellLibrary(resourceType.Content))
                    {
                        CellInformationEnumerator cells = app.GetCellInformationEnumerator(true, true);
                        while (cells.MoveNext())
                        {
                            CellInformation c = cells.Current;
                            retur.Add(new DataItem(c.Name, c.Name, DataItemType.Resource));
                        }
                    }
                    break;
                case "CellLibraries":
                    if (app.ActiveWorkspace.IsConfigurationVariableDefined("MS_CELLLIST"))
                    {
                        // Each MS_CELLLIST entry is split into a directory and a file-name filter
                        // that Directory.GetFiles matches. When the directory does not exist, the
                        // same filter is tried in the directory of each MS_CELL path. For "*.cel"
                        // the directory is empty, so only MS_CELL is searched. Files matched by
                        // several entries appear more than once.
                        string[] CellLibs = app.ActiveWorkspace.ConfigurationVariableValue("MS_CELLLIST").Split(';');
                        for (int i = 0; i < CellLibs.Length; i++)
                        {
                            string cellLib = CellLibs[i];
                            string directory = Path.GetDirectoryName(cellLib);
                            string filter = Path.GetFileName(cellLib);
                            if (Directory.Exists(directory))
                            {
                                foreach (string libfile in Directory.GetFiles(directory, filter))
                                {
                                    retur.Add(new DataItem(libfile, libfile, DataItemType.Resource));
                                }
                            }
                            else
                            {
                                if (app.ActiveWorkspace.IsConfigurationVariableDefined("MS_CELL"))
                                {
                                    string[] paths = app.ActiveWorkspace.ConfigurationVariableValue("MS_CELL").Split(';');
                                    foreach (string p in paths)
                                    {
                                        string dir = Path.GetDirectoryName(p);
                                        if (Directory.Exists(dir))
                                        {
                                            foreach (string libfile in Directory.GetFiles(dir, filter))
                                            {
                                                retur.Add(new DataItem(libfile, libfile, DataItemType.Resource));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                case "Justifications":
                    // Fixed pairs of a numeric justification code and its display name.
                    retur.Add(new DataItem("0", "LeftTop", DataItemType.Resource));
                    retur.Add(new DataItem("1", "LeftCenter", DataItemType.Resource));
                    retur.Add(new DataItem("2", "LeftBottom", DataItemType.Resource));
                    retur.Add(new DataItem("6", "CenterTop", DataItemType.Resource));
                    retur.Add(new DataItem("7", "CenterCenter", DataItemType.Resource));
                    retur.Add(new DataItem("8", "CenterBottom", DataItemType.Resource));
                    retur.Add(new DataItem("12", "RightTop", DataItemType.Resource));
                    retur.Add(new DataItem("13", "RightCenter", DataItemType.Resource));
                    retur.Add(new DataItem("14", "RightBottom", DataItemType.Resource));
                    break;
                case "FillModes":
                    retur.Add(new DataItem("0", "Not Filled", DataItemType.Resource));
                    retur.Add(new DataItem("1", "Filled", DataItemType.Resource));
                    retur.Add(new DataItem("2", "Outlined", DataItemType.Resource));
                    break;
                case "LineStyles":
                    foreach (LineStyle l in app.ActiveDesignFile.LineStyles)
                    {
                        retur.Add(new DataItem(l.Number.ToString(), l.Name, DataItemType.Resource));
                    }
                    break;
                case "Fonts":
                    foreach (Bentley.Interop.MicroStationDGN.Font f in app.ActiveDesignFile.Fonts)
                    {
                        // Fonts of the MicroStation type get a "[MS] " prefix in their display
                        // text. The value is the font ID.
                        if (f.Type == MsdFontType.MicroStation)
                        {
                            retur.Add(new DataItem(f.ID.ToString(), "[MS] " + f.Name, DataItemType.Resource));
                        }
                        else
                        {
                            retur.Add(new DataItem(f.ID.ToString(), f.Name, DataItemType.Resource));
                        }
                    }
                    break;
                case "TextStyles":
                    // Text styles of the active file come first, followed by those of each DgnLib
                    // found by the fs_dgnlib selector. Nothing is de-duplicated.
                    TextStyleCollection tsc = Session.Instance.GetActiveDgnFile().GetTextStyles();
                    DgnLibIterator libs = new DgnLibIterator(DgnLibSelector.fs_dgnlib);
                    foreach (DgnTextStyle t in tsc)
                    {
                        retur.Add(new DataItem(t.Id.ToString(), t.Name, DataItemType.Resource));
                    }
                    foreach (DgnFile f in libs)
                    {
                        foreach (DgnTextStyle t in f.GetTextStyles())
                        {
                            retur.Add(new DataItem(t.Id.ToString(), t.Name, DataItemType.Resource));
                        }
                    }
                    break;
                case "LineWeights":
                    // Weights 0 to 31, each used as both value and display text.
                    for (int i = 0; i < 32; i++)
                    {
                        string s = i.ToString();
                        retur.Add(new DataItem(s, s, DataItemType.Resource));
                    }
                    break;
                default:
                    break;
            }
            return retur;
        }


        public event EventHandler<DataLocatedEventArgs> DataLocated;

		/// <summary>
		/// Every call builds a new locate command with its own subscription and hands it to
		/// MicroStation's command state. Results arrive later through le_ElementLocated.
		/// </summary>
		public virtual void StartLocate(DataItemType filter)
		{
			LocateElement le = new LocateElement(app, filter);
			le.ElementLocated += new LocateElement.ElementLocatedEventHandler(le_ElementLocated);
			app.CommandState.StartLocate(le);

		}

		public void OnGeometryLocatedEvent(GeometryEventArgs e)
		{
			GeometryLocated?.Invoke(this, e);
		}

		/// <summary>
		/// Binds a Point geometry to the located element and its ID. For the Data filter it loads
		/// the element's XML data, and for XData it loads the element's XData. It then raises
		/// GeometryLocated with the geometry.
		/// </summary>
		public virtual void le_ElementLocated(object sender, LocateElement.ElementLocatedEventArgs e)
		{
			Geometry geom = new Point(0, 0);
			geom.HostElement = e.Data;
			geom.NativeID = e.Data.ID.ToString();
			if (e.Filter == DataItemType.Data)
			{
				geom.GetXml();
			}
			else if (e.Filter == DataItemType.XData)
			{
				geom.GetXData();
			}
			HGeometryEventArgs geomEventArgs = new HGeometryEventArgs(geom);
			OnGeometryLocatedEvent(geomEventArgs);
		}

		#region IHost Members

		/// <summary>
		/// Any value other than the three listed maps to NotFilled.
		/// </summary>
		public MsdFillMode GetFillMode(FillModeEnum fillMode)
        {
            switch (fillMode)
            {
                case FillModeEnum.NotFilled:
                    return MsdFillMode.NotFilled;
                case FillModeEnum.Filled:
                    return MsdFillMode.Filled;
                case FillModeEnum.OutLined:
                    return MsdFillMode.Outlined;
                default:
                    return MsdFillMode.NotFilled;
            }
        }

        /// <summary>
        /// Falls back to the first line style of the collection when the name is not found. Errors
        /// are posted and give null.
        /// </summary>
        public LineStyle GetLineStyle(string lineStyle)
        {
            try
            {
                LineStyle item = app.ActiveDesignFile.LineStyles.Find(lineStyle) as LineStyle;
                if (item == null)
                {
                    item = app.ActiveDesignFile.LineStyles[0];
                }
                return item;
            }
            catch (Exception e)
            {
                WriteMessage(e.Message, e.StackTrace, MessagePriority.High);
            }
            return null;
        }

        /// <summary>
        /// Creates a missing level with every override switched off, and Rewrite stores the changed
        /// level table in the file. An existing level is returned untouched.
        /// </summary>
        public Level GetLevel(string name)
        {
            try
            {
                Level item = (Level)app.ActiveDesignFile.Levels.Find(name);
                if (item == null)
                {

                    item = app.ActiveDesignFile.AddNewLevel(name);
                    item.UsingOverrideColor = false;
                    item.UsingOverrideLineStyle = false;
                    item.UsingOverrideLineWeight = false;
                    app.ActiveDesignFile.Levels.Rewrite();
                }
                return item;
            }
            catch (Exception e)
            {
                WriteMessage(e.Message, e.StackTrace, MessagePriority.High);
            }
            return null;
        }

        /// <summary>
        /// Description and element symbology are applied only when the level is created. An
        /// existing level with the same name is returned unchanged, whatever arguments are passed.
        /// </summary>
        public Level GetLevel(string name, string description, int elementColor, LineStyle elementLineStyle, int elementLineWeight)
        {
            {
                try
                {
                    Level item = (Level)app.ActiveDesignFile.Levels.Find(name);
                    if (item == null)
                    {

                        item = app.ActiveDesignFile.AddNewLevel(name);
                        item.Description = description;
                        item.ElementColor = elementColor;
                        item.ElementLineStyle = elementLineStyle;
                        item.ElementLineWeight = elementLineWeight;
                        item.UsingOverrideColor = false;
                        item.UsingOverrideLineStyle = false;
                        item.UsingOverrideLineWeight = false;
                        app.ActiveDesignFile.Levels.Rewrite();
                    }
                    return item;
                }
                catch (Exception e)
                {
                    WriteMessage(e.Message, e.StackTrace, MessagePriority.High);
                }
                return null;
            }
        }
        /// <summary>
        /// Returns the current list. ReadCoordinateSystems replaces the list object, so a reference
        /// held from before a reload keeps the old transformations.
        /// </summary>
        public IList<ITransformation> Transformations
        {
            get { return transformations; }
        }

        public event EventHandler<RefreshedEventArgs> Refreshed;

        /// <summary>
        /// Only notifies subscribers. Redrawing is left to the handlers of Refreshed.
        /// </summary>
        public void Refresh()
        {
            if (Refreshed != null)
            {
                HRefreshedEventArgs e1 = new HRefreshedEventArgs(this);
                Refreshed(this, e1);
            }
        }

        public IRaster CreateRaster()
        {
            return new Raster();
        }
        public event EventHandler<GeometryEventArgs> GeometryPlaced;
        public event EventHandler<RefreshedEventArgs> AutoRefreshed;


        #endregion
        /// <summary>
        /// Lists the scales of the active model's master-unit system. Each value is Prescale /
        /// Postscale, so 1 over 500 gives 0.002. The whole Scales list is replaced.
        /// </summary>
        private void ReadScales()
        {
            System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();
            provider.NumberDecimalSeparator = ".";
            provider.NumberGroupSeparator = ",";
            List<IScale> il = new List<IScale>();
            ScaleIteratorOptions opt = new ScaleIteratorOptions();
            var unit = ((DgnModelRef)Session.Instance.GetActiveDgnModel()).GetModelInfo().GetMasterUnit();

            opt.SetAllowSingleSystem(unit.UnitSystem);
            foreach (ScaleDefinition s in new ScaleCollection(opt))
            {
                Scale newItem = new Scale() { Name = s.Name, Value = s.Prescale / s.Postscale };
                il.Add(newItem);
            }
            Scales = il;
        }

        public IList<IScale> Scales { get; set; }

        public event EventHandler<ModelEventArgs> FileChanged;

        /// <summary>
        /// Deletes the first design-file model with this name and then the first wrapper with the
        /// same name. A missing name in either collection is skipped.
        /// </summary>
        public void DeleteModel(string name)
        {
            foreach (ModelReference mr in App.ActiveDesignFile.Models)
            {
                if (mr.Name == name)
                {
                    App.ActiveDesignFile.Models.Delete(mr);
                    // Stopping right after the change avoids continuing to enumerate a collection
                    // that has just been modified.
                    break;
                }
            }
            foreach (IModel model in models)
            {
                if (model.Name == name)
                {
                    models.Remove(model);
                    // List<T> throws on the next iteration after a Remove inside foreach, so the
                    // loop must end here.
                    break;
                }
            }
        }
    }

}
