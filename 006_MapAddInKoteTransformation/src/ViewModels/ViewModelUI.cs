/*
 * Backs the height-transformation panel, and most of its properties read and write the add-in's
 * user settings directly. Transform walks tag-set points from the active model and parses each
 * height from its text. It shifts each height either through a host transformation between the
 * Input and Output height systems or by a fixed offset, then rewrites the text and fills Koter.
 * Report then runs on a BackgroundWorker that copies Koter into a spreadsheet and reports
 * progress. The host's active model, its coordinate-system and scan events, and one feature
 * created in the constructor are shared by these steps, and AddIn.Host must be set before
 * construction.
 */
using Map.AddIn;
using Map.AddIn.KoteTransformation;
using Map.AddIn.KoteTransformation.Commands;
using Map.AddIn.KoteTransformation.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Map.AddIn.KoteTransformation.ViewModels
{
    public class ViewModelUI : ViewModelBase
    {
        private delegate void UpdateProgressBarDelegate(double value);
        private UpdateProgressBarDelegate updatePbDelegate;
        /// <summary>
        /// Dispatcher of the thread that built the view model; Model_ScanStep runs SetProgress on
        /// it.
        /// </summary>
        private Dispatcher currentDispatcher;
        /// <summary>
        /// Fixed '.' decimal and ',' group separators, set in the constructor, so parsing dummy
        /// values and heights and formatting output text do not depend on the current culture.
        /// </summary>
        private NumberFormatInfo nfi = new NumberFormatInfo();
        private BackgroundWorker bw = new BackgroundWorker();

        private DelegateCommand transformCommand;
        private DelegateCommand reportCommand;

        /// <summary>
        /// Dummy heights parsed from the Dummy setting at the start of each Transform. Offset
        /// leaves rows whose input equals one of them unchanged unless CheckDummy is set.
        /// </summary>
        private List<double> dummyKoter;
        /// <summary>
        /// Host transformation whose map and feature systems both match the active model's EPSG
        /// code. It is null when none matches, which Transform accepts only with KMS off.
        /// </summary>
        private ITransformation transformation;
        /// <summary>
        /// Target feature for annotations written when CheckNewLevel is set; the LevelName property
        /// reads and renames it.
        /// </summary>
        private IFeature feature;

        /// <summary>
        /// Row heights of the panel's grid: 30 shows a row and 0 hides it, switched by CheckKMS.
        /// </summary>
        private GridLength rowFra;
        private GridLength rowTil;
        private GridLength rowXY;
        private GridLength rowOffset;
        private bool transformEnabled = true;
        private bool reportEnabled;
        private double progress;
        private string cs;

        public ViewModelUI()
        {
            currentDispatcher = Dispatcher.CurrentDispatcher;
            Koter = new System.Collections.ObjectModel.ObservableCollection<KoteRow>();

            // Opret feature til new level
            feature = AddIn.Host.CreateFeature();
            // The feature is created once per view model, so every annotation from this panel
            // lands on it.
            feature.Name = Properties.Settings.Default.LevelName;

            // Progressbar
            bw.WorkerReportsProgress = true;
            // ReportProgress calls reach bw_ProgressChanged, and the end of the work raises
            // bw_RunWorkerCompleted. Both are raised through the synchronization context captured
            // when RunWorkerAsync is called.
            bw.ProgressChanged += bw_ProgressChanged;
            bw.DoWork += bw_DoWork;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;

            // Same layout as the CheckKMS setter, without its coordinate-system check. KMS shows
            // the from, to and XY rows and hides the offset row, and fixed offset does the
            // reverse.
            if (CheckKMS)
            {
                RowFra = new GridLength(30);
                RowTil = new GridLength(30);
                RowXY = new GridLength(30);
                RowOffset = new GridLength(0);
            }
            else
            {
                RowFra = new GridLength(0);
                RowTil = new GridLength(0);
                RowXY = new GridLength(0);
                RowOffset = new GridLength(30);
            }
            // Description of the active model's coordinate system; the CheckKMS setter treats the
            // text NONE as no system chosen.
            CS = AddIn.Host.ActiveModel.CurrentCoordinateSystem.Description;
            nfi.NumberDecimalSeparator = ".";
            nfi.NumberGroupSeparator = ",";
            updatePbDelegate = new UpdateProgressBarDelegate(this.SetProgress);
            // These subscriptions are on the model that is active now; Host_ModelChanged adds the
            // same handlers to each newly active model.
            AddIn.Host.ActiveModel.CoordinateSystemChanged += Model_CoordinateSystemChanged;
            AddIn.Host.ModelChanged +=Host_ModelChanged;
            AddIn.Host.ActiveModel.ScanStep += Model_ScanStep;
        }
        #region Events
        /// <summary>
        /// Hooks a newly active model's events so CS and Progress follow it. CS is not refreshed
        /// here; it changes when the new model raises CoordinateSystemChanged.
        /// </summary>
        void Host_ModelChanged(object sender, ModelEventArgs e)
        {
            e.Model.CoordinateSystemChanged += Model_CoordinateSystemChanged;
            e.Model.ScanStep += Model_ScanStep;
        }
        /// <summary>
        /// Target of updatePbDelegate, so Model_ScanStep can set Progress through the dispatcher.
        /// </summary>
        private void SetProgress(double percent)
        {
            Progress = percent;
        }
        #endregion
        #region Primitiver

        public System.Collections.ObjectModel.ObservableCollection<KoteRow> Koter { get; set; }
        #endregion
        #region Commands

        public ICommand TransformCommand
        {
            get
            {
                // Created on first access and reused afterwards, so bindings always get the same
                // command instance.
                if (transformCommand == null) transformCommand = new DelegateCommand(Transform);
                return transformCommand;
            }
        }

        public ICommand ReportCommand
        {
            get
            {
                if (reportCommand == null) reportCommand = new DelegateCommand(Report);
                return reportCommand;
            }
        }
        #endregion
        #region Properties
        #region GridLength
        public GridLength RowXY
        {
            get { return rowXY; }
            set
            {
                rowXY = value;
                OnPropertyChanged("RowXY");
            }
        }
        public GridLength RowOffset
        {
            get { return rowOffset; }
            set
            {
                rowOffset = value;
                OnPropertyChanged("RowOffset");
            }
        }
        public GridLength RowTil
        {
            get { return rowTil; }
            set
            {
                rowTil = value;
                OnPropertyChanged("RowTil");
            }
        }
        public GridLength RowFra
        {
            get { return rowFra; }
            set
            {
                rowFra = value;
                OnPropertyChanged("RowFra");
            }
        }
        #endregion
        #region Settings

        /// <summary>
        /// Reads the feature's name rather than the setting. The constructor copies the setting
        /// into the feature, and the setter updates both.
        /// </summary>
        public string LevelName
        {
            get
            {
                return feature.Name;
            }
            set
            {
                feature.Name = value;
                Properties.Settings.Default.LevelName = value;
                OnPropertyChanged("LevelName");
            }
        }
        /// <summary>
        /// OffsetX and OffsetY are added only to annotation origins on the new level; they change
        /// neither the point nor its height.
        /// </summary>
        public double OffsetX
        {
            get
            {
                return Properties.Settings.Default.OffsetX;
            }
            set
            {
                Properties.Settings.Default.OffsetX = value;
                OnPropertyChanged("OffsetX");
            }
        }
        public double OffsetY
        {
            get
            {
                return Properties.Settings.Default.OffsetY;
            }
            set
            {
                Properties.Settings.Default.OffsetY = value;
                OnPropertyChanged("OffsetY");
            }
        }
        /// <summary>
        /// Exposed as OffsetZ but stored in the Offset setting; Offset uses it as the constant
        /// height shift when KMS is off.
        /// </summary>
        public double OffsetZ
        {
            get
            {
                return Properties.Settings.Default.Offset;
            }
            set
            {
                Properties.Settings.Default.Offset = value;
                OnPropertyChanged("OffsetZ");
            }
        }
        public bool CheckNewLevel
        {
            get
            {
                return Properties.Settings.Default.NewLevel;
            }
            set
            {
                Properties.Settings.Default.NewLevel = value;
                OnPropertyChanged("CheckNewLevel");
            }
        }
        /// <summary>
        /// Brug KMSTrans
        /// </summary>
        public bool CheckKMS
        {
            get
            {
                return Properties.Settings.Default.BrugKmsTrans;
            }
            set
            {
                Properties.Settings.Default.BrugKmsTrans = value;
                // Switching KMS on also checks that a coordinate system is chosen. If CS is NONE,
                // it warns and disables Transform, and switching KMS off is what enables Transform
                // again here.
                if (value)
                {
                    RowFra = new GridLength(30);
                    RowTil = new GridLength(30);
                    RowXY = new GridLength(30);
                    RowOffset = new GridLength(0);
                    if (CS == "NONE")
                    {
                        AddIn.Host.WriteMessage("Ingen koordinatsystem valgt", "Vælg koordinatsystem", MessagePriority.Medium);
                        TransformEnabled = false;
                    }
                }
                else
                {
                    RowFra = new GridLength(0);
                    RowTil = new GridLength(0);
                    RowXY = new GridLength(0);
                    RowOffset = new GridLength(30);
                    TransformEnabled = true;
                }
                OnPropertyChanged("CheckKMS");
            }
        }
        /// <summary>
        /// When set, rows equal to a dummy height are shifted like any other row. When clear,
        /// Offset leaves them untouched.
        /// </summary>
        public bool CheckDummy
        {
            get
            {
                return Properties.Settings.Default.TransformerDummyKote;
            }
            set
            {
                Properties.Settings.Default.TransformerDummyKote = value;
                OnPropertyChanged("CheckDummy");
            }
        }
        /// <summary>
        /// Check om kun valgte elementer skal transformeres
        /// </summary>
        public bool CheckSelection
        {
            get
            {
                return Properties.Settings.Default.BrugSelection;
            }
            set
            {
                Properties.Settings.Default.BrugSelection = value;
                OnPropertyChanged("CheckSelection");
            }
        }
        /// <summary>
        /// Takes effect only together with CheckKMS: Transform then turns the point's coordinates
        /// before storing them in the row.
        /// </summary>
        public bool CheckRotated
        {
            get
            {
                return Properties.Settings.Default.Roteret;
            }
            set
            {
                Properties.Settings.Default.Roteret = value;
                OnPropertyChanged("CheckRotated");
            }
        }
        /// <summary>
        /// ID and Kote are the names of the tag data items holding the point identifier and the
        /// height text. Transform matches them exactly against each IDataItem.Name.
        /// </summary>
        public string ID
        {
            get
            {
                return Properties.Settings.Default.ID;
            }
            set
            {
                Properties.Settings.Default.ID = value;
                OnPropertyChanged("ID");
            }
        }
        public string Kote
        {
            get
            {
                return Properties.Settings.Default.Kote;
            }
            set
            {
                Properties.Settings.Default.Kote = value;
                OnPropertyChanged("Kote");
            }
        }
        /// <summary>
        /// Semicolon-separated list of dummy heights, for example -999;0, parsed at the start of
        /// Transform.
        /// </summary>
        public string Dummy
        {
            get
            {
                return Properties.Settings.Default.DummyKote;
            }
            set
            {
                Properties.Settings.Default.DummyKote = value;
                OnPropertyChanged("Dummy");
            }
        }

        /// <summary>
        /// Input and Output are the height systems handed to the transformation's MapToFeature as
        /// source and target.
        /// </summary>
        public string Input
        {
            get
            {
                return Properties.Settings.Default.InputKoteSystem;
            }
            set
            {
                Properties.Settings.Default.InputKoteSystem = value;
                OnPropertyChanged("Input");
            }
        }
        public string Output
        {
            get
            {
                return Properties.Settings.Default.OutputKoteSystem;
            }
            set
            {
                Properties.Settings.Default.OutputKoteSystem = value;
                OnPropertyChanged("Output");
            }
        }
        /// <summary>
        /// Number of decimals written back into the tag text: 3 gives format F3, so 12.8 becomes
        /// 12.800.
        /// </summary>
        public int Decimaler
        {
            get
            {
                return Properties.Settings.Default.AntalDecimaler;
            }
            set
            {
                Properties.Settings.Default.AntalDecimaler = value;
                OnPropertyChanged("Decimaler");
            }
        }
        #endregion Settings
        /// <summary>
        /// TransformEnabled and ReportEnabled are cleared while Transform or Report work and set
        /// again when they finish.
        /// </summary>
        public bool TransformEnabled
        {
            get { return transformEnabled; }
            set
            {
                transformEnabled = value;
                OnPropertyChanged("TransformEnabled");
            }
        }
        public bool ReportEnabled
        {
            get { return reportEnabled; }
            set
            {
                reportEnabled = value;
                OnPropertyChanged("ReportEnabled");
            }
        }
        /// <summary>
        /// Values from the report worker arrive in the 0 to 1 range, while Model_ScanStep passes
        /// the host's Percent as given.
        /// </summary>
        public double Progress
        {
            get { return progress; }
            set
            {
                progress = value;
                OnPropertyChanged("Progress");
            }
        }
        public string CS
        {
            get { return cs; }
            set
            {
                cs = value;
                OnPropertyChanged("CS");
            }
        }
        #endregion
        #region Report

        /// <summary>
        /// Raised after bw_DoWork ends or throws. An exception thrown there arrives in e.Error and
        /// is shown with its stack trace, and both buttons are re-enabled either way.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                AddIn.Host.WriteMessage(e.Error.Message, e.Error.StackTrace, MessagePriority.High);
            TransformEnabled = true;
            ReportEnabled = true;
        }
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // The document stays hidden while cells are filled, and the finally block shows it
            // even if filling throws.
            CreateExcelDoc doc = new CreateExcelDoc();
            doc.visible = false;
            // Header rows 1 to 3 describe the method used, the table header is row 5, and data
            // start at row 6.
            try
            {
                // Header information
                if (Properties.Settings.Default.BrugKmsTrans)
                {
                    doc.AddText(1, 1, "Koter transformeret med KMS TRANS");
                    doc.AddText(2, 1, "Input:");
                    doc.AddText(2, 2, Input);
                    doc.AddText(3, 1, "Output:");
                    doc.AddText(3, 2, Output);
                }
                else
                {
                    doc.AddText(1, 1, "Koter transformeret med fast offset");
                    doc.AddText(2, 1, "Offset:");
                    doc.AddText(2, 2, OffsetZ.ToString());
                }
                // table 
                doc.AddText(5, 1, "ID");
                doc.AddText(5, 2, "X");
                doc.AddText(5, 3, "Y");
                doc.AddText(5, 4, "Input Kote");
                doc.AddText(5, 5, "Output Kote");
                doc.AddText(5, 6, "Offset");
                // indhold
                int a = 6;
                // Row i of Koter goes to sheet row 6 + i, in Koter's own order, so sorting the
                // list view does not change the sheet.
                for (int i = 0; i < Koter.Count; i++)
                {
                    if (bw.CancellationPending)
                        break;
                    var row = Koter[i];
                    int y = a + i;
                    doc.AddText(y, 1, row.ID);
                    doc.AddText(y, 2, row.X);
                    doc.AddText(y, 3, row.Y);
                    doc.AddText(y, 4, row.InputKote);
                    doc.AddText(y, 5, row.OutputKote);
                    doc.AddText(y, 6, row.Offset);
                    // update progress
                    int percent = (int)(((float)i / (float)Koter.Count) * 100);
                    // Reports the percentage of rows done before this one: with 50 rows, i = 25
                    // gives 50, and the last value reported is 98.
                    bw.ReportProgress(percent);
                }
            }
            finally
            {
                doc.visible = true;
            }
            ReportEnabled = true;
            TransformEnabled = true;
        }
        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Scales the worker's 0 to 100 percentage to the 0 to 1 range of Progress.
            Progress = e.ProgressPercentage / 100.0;
        }
        #endregion
        #region Events
        private void Model_CoordinateSystemChanged(object sender, CoordinateSystemChangedEventArgs e)
        {
            CS = e.CoordinateSystem.Description;
        }
        private void Model_ScanStep(object sender, ScanStepEventArgs e)
        {
            // Invoke blocks until SetProgress has run on the captured dispatcher at Background
            // priority; Progress is then assigned again on the raising thread.
            currentDispatcher.Invoke(updatePbDelegate, DispatcherPriority.Background, new object[] { e.Percent });
            Progress = e.Percent;
        }

        #endregion
        #region Funktionalitet

        private void Transform()
        {
            // Matches the first signed decimal number in a text, such as 12.345 in K=12.345m.
            Regex regex = new Regex(@"[-+]?[0-9]*\.?[0-9]+");
            string kote = "";
            // find dummykoter
            char[] trim = { ';' };
            // Entries that fail to parse are skipped, so -999;x;0 yields -999 and 0.
            string[] split = Dummy.Split(trim);
            dummyKoter = new List<double>();
            foreach (var txt in split)
            {
                double dk = 0;
                if (double.TryParse(txt, NumberStyles.Number, nfi, out dk))
                    dummyKoter.Add(dk);
            }
            // find transformation
            transformation = null;
            // Takes the first host transformation whose map and feature systems both have the
            // active model's EPSG code. With KMS off, a null result is fine because Offset then
            // uses OffsetZ.
            foreach (var trans in AddIn.Host.Transformations)
            {
                if (trans.MapCoordinateSystem.EPSG == AddIn.Host.ActiveModel.CurrentCoordinateSystem.EPSG &&
                    trans.FeatureCoordinateSystem.EPSG == AddIn.Host.ActiveModel.CurrentCoordinateSystem.EPSG)
                {
                    transformation = trans;
                    break;
                }
            }
            // Stops before any state changes, leaving Koter and the buttons as they were.
            if (CheckKMS && transformation == null)
            {
                AddIn.Host.WriteMessage("Ingen transformation fundet", "Vælg koordinatsystem", MessagePriority.Medium);
                return;
            }
            TransformEnabled = false;
            ReportEnabled = false;
            // sammenligng alle punkter
            List<IGeometry> kotepunkter = new List<IGeometry>();
            // Either the current selection or a scan of the tag-set points (the height points the
            // rows are read from) is processed. Koter is cleared afterwards, so the list holds
            // only this run's rows.
            if (CheckSelection)
            {
                kotepunkter.AddRange(AddIn.Host.ActiveModel.GetSelectedElements());
            }
            else
            {
                IList<GeometryType> types = new List<GeometryType>();
                types.Add(GeometryType.Tag);
                kotepunkter.AddRange(AddIn.Host.ActiveModel.Scan(types));
            };
            Koter.Clear();
            foreach (IGeometry geo in kotepunkter)
            {
                // Only tag-set geometries become rows; anything else in the selection or scan is
                // ignored.
                if (geo.Data.DataType == DataItemType.TagSet)
                {
                    // build row
                    KoteRow row = new KoteRow();
                    row.Geometry = geo;
                    // get data
                    IDataItem dataItem = null;
                    // Each data item is checked. An item named as ID or named Error fills row.ID,
                    // and one named as Kote supplies the height. If several match, the last one
                    // wins, and a name equal to ID is never read as the height.
                    foreach (IDataItem di in geo.Data.Data)
                    {
                        if (di.Name == ID || di.Name == "Error")
                        {
                            row.ID = di.Content;
                        }
                        else if (di.Name == Kote)
                        {
                            // Only the first number in the text is used. Its exact substring is
                            // kept in kote so the same characters can be replaced later.
                            Match m = regex.Match(di.Content);
                            if (m.Success)
                            {
                                row.InputKote = Convert.ToDouble(m.Value, nfi);
                                dataItem = di;
                                kote = dataItem.Content.Substring(m.Index, m.Length);
                            }

                        }
                    }
                    // transform feature
                    if (geo.Type == GeometryType.Point)
                    {
                        IPoint p = geo as IPoint;
                        // Rotated input with KMS turns (x, y) into (-y, x), so (10, 20) becomes
                        // (-20, 10). This X and Y is what the transformation and the annotation
                        // receive.
                        if (CheckRotated && CheckKMS)
                        {
                            row.X = -p.Y;
                            row.Y = p.X;
                        }
                        else
                        {
                            row.X = p.X;
                            row.Y = p.Y;
                        }
                        // Without a height item, nothing is shifted or written, but the row is
                        // still added. With one, the text is rewritten only when Offset returns
                        // true, and Replace swaps every occurrence of the matched substring: K
                        // 12.5 with a 0.3 shift and 3 decimals becomes K 12.800.
                        if (dataItem != null)
                        {
                            // opdater geometri og skriv kote
                            if (Offset(row))
                                dataItem.Content = dataItem.Content.Replace(kote, row.OutputKote.ToString("F" + Decimaler.ToString(), nfi));
                            // new level
                            if (CheckNewLevel)
                            {
                                // Uses the possibly rewritten text and sits at the row's X and Y
                                // plus OffsetX and OffsetY, at Z 0, even when Offset left the
                                // height unchanged.
                                Annotation annotation = new Annotation();
                                annotation.Origin = new Models.Point(row.X + OffsetX, row.Y + OffsetY, 0);
                                annotation.GeometryFeature = feature;
                                annotation.Content = dataItem.Content;
                                AddIn.Host.ActiveModel.AddGeometry(annotation);
                            }
                        }
                    }
                    // add row
                    Koter.Add(row);
                }
            }
            TransformEnabled = true;
            ReportEnabled = true;
        }
        /// <summary>
        /// Fills row.Offset and row.OutputKote and returns whether the height was shifted. A match
        /// against any dummy height while CheckDummy is clear sets output equal to input and offset
        /// to 0, and returns false.
        /// </summary>
        private bool Offset(KoteRow row)
        {
            bool offset = true;
            foreach (var dk in dummyKoter)
            {
                if (row.InputKote == dk && !CheckDummy)
                {
                    offset = false;
                }
            }

            if (offset)
            {
                // With KMS, the point goes through MapToFeature from Input to Output with its
                // height as Z, and the offset is the change in Z: 12.50 in and 12.53 out gives
                // 0.03.
                if (CheckKMS)
                {
                    IPoint p = new Models.Point(row.X, row.Y, row.InputKote);
                    transformation.MapToFeature(ref p, Input, Output);
                    row.Offset = p.Z - row.InputKote;
                    row.OutputKote = p.Z;
                }
                else
                {
                    // Fixed shift: an input of 12.5 with OffsetZ 0.3 gives 12.8.
                    row.Offset = OffsetZ;
                    row.OutputKote = row.InputKote + OffsetZ;
                }
                return true;
            }
            else
            {
                row.OutputKote = row.InputKote;
                row.Offset = 0;
                return false;
            }
        }
        /// <summary>
        /// Disabling both buttons first keeps RunWorkerAsync from being called again while the
        /// worker is busy, where it would throw.
        /// </summary>
        private void Report()
        {
            TransformEnabled = false;
            ReportEnabled = false;
            Progress = 0;
            bw.RunWorkerAsync();
        }
        #endregion
    }
}
