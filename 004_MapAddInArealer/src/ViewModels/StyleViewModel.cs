/*
 * Lets a user edit one drawing style and runs a flood operation with it. Every style property
 * reads and writes a configuration data row directly. Flood scans the active model for annotations
 * that match the style's criteria, then queues CreateElement on the dispatcher. CreateElement
 * works through the found annotations in batches and re-queues itself until all are done. For each
 * annotation it floods the enclosing shape, records the area, and places a label with the
 * formatted area at the annotation's origin. The recorded areas are kept in Arealer until the next
 * Flood.
 */
using System;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Threading;
using Map.AddIn.Arealer.Commands;
using Map.AddIn.Arealer.Models;

namespace Map.AddIn.Arealer.ViewModels
{
    public class StyleViewModel : ViewModelBase
    {
        /// <summary>
        /// Captured when the object is built, so every batch of CreateElement is queued back onto
        /// this same thread.
        /// </summary>
        private Dispatcher currentDispatcher;
        public delegate void NextElementDelegate();
        /// <summary>
        /// Backing row for every style property, so edits land in the data set that the parent
        /// writes out on Save.
        /// </summary>
        DataSetConfiguration.StyleRow row;
        private UiViewModel parent;
        /// <summary>
        /// Annotations found by the last scan. Flood replaces the list, and CreateElement walks it
        /// by _Current.
        /// </summary>
        List<IGeometry> geometries = new List<IGeometry>();
        /// <summary>
        /// Feature used for the flooded shapes. featureText is the same but with a higher priority
        /// and is used for the area labels.
        /// </summary>
        private IFeature feature;
        private IFeature featureText;
        /// <summary>
        /// Index of the next geometry to process, kept across dispatcher callbacks so each batch
        /// resumes where the last one stopped.
        /// </summary>
        private int _Current;
        /// <summary>
        /// Fixes the decimal separator to "." so labels do not depend on the current culture. For
        /// example, 1234.567 with Decimals 2 gives "1234.57", since the "F" format adds no
        /// grouping.
        /// </summary>
        private System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
        /// <summary>
        /// Results of the current run. Flood swaps in a new list, and the export reads it.
        /// </summary>
        List<Areal> arealer = new List<Areal>();

        /// <summary>
        /// Writes defaults into the row when TextStyle or Font is null, so these defaults also end
        /// up in the saved file.
        /// </summary>
        public StyleViewModel(DataSetConfiguration.StyleRow row, UiViewModel parent)
        {
            currentDispatcher = Dispatcher.CurrentDispatcher;
            nfi.NumberDecimalSeparator = ".";
            nfi.NumberGroupSeparator = ",";
            this.row = row;
            this.parent = parent;
            if (row.IsTextStyleNull())
                row.TextStyle = "<None>";
            if (row.IsFontNull())
                row.Font = "Arial";

        }

        /// <summary>
        /// Returns the live list, which CreateElement is still filling while a run is in progress,
        /// so a read during a run sees partial results.
        /// </summary>
        public List<Areal> Arealer
        {
            get { return arealer; }
        }
        /// <summary>
        /// FillMode 1 maps to NotFilled and 2 to OutLined; any other value, including 0, falls to
        /// Filled.
        /// </summary>
        public void Flood()
        {
            geometries = new List<IGeometry>();
            arealer = new List<Areal>();
            FillModeEnum fillModeEnum = FillModeEnum.Filled;
            switch (this.FillMode)
            {
                default:
                    fillModeEnum = FillModeEnum.Filled;
                    break;
                case 1:
                    fillModeEnum = FillModeEnum.NotFilled;
                    break;
                case 2:
                    fillModeEnum = FillModeEnum.OutLined;
                    break;
            }
            // Tilføj midlertidig afmærkning til flade
            feature = AddIn.Host.CreateFeature(this.Name, "", this.FillColor, this.Color, this.Transparency, this.Priority, this.LineStyle, System.Convert.ToInt32(LineWeight), fillModeEnum, "", 1, "", this.Font, this.TextStyle, this.TextHeight, this.TextWidth, "0", this.Justification.ToString(), OffsetX, OffsetY, 0, false, false, false, PatternModeEnum.None, 0, 0, 0);

            // Same settings as feature, but with priority raised by 10 (for example 5 becomes 15),
            // so the area labels sit above the flooded shapes.
            featureText = AddIn.Host.CreateFeature(this.Name, "", this.FillColor, this.Color, this.Transparency, this.Priority + 10, this.LineStyle, System.Convert.ToInt32(LineWeight), fillModeEnum, "", 1, "", this.Font, this.TextStyle, this.TextHeight, this.TextWidth, "0", this.Justification.ToString(), OffsetX, OffsetY, 0, false, false, false, PatternModeEnum.None, 0, 0, 0);

            // Named by Criteria instead of Name; this feature serves only as the filter for the
            // scan below.
            IFeature featureTemp = AddIn.Host.CreateFeature(this.Criteria, "", this.FillColor, this.Color, this.Transparency, this.Priority, this.LineStyle, System.Convert.ToInt32(LineWeight), fillModeEnum, "", 1, "", this.Font, this.TextStyle, this.TextHeight, this.TextWidth, "0", this.Justification.ToString(), OffsetX, OffsetY, 0, false, false, false, PatternModeEnum.None, 0, 0, 0);

            List<GeometryType> types = new List<GeometryType>();
            types.Add(GeometryType.Annotation);
            List<IFeature> feautres = new List<IFeature>();
            feautres.Add(featureTemp);
            // Only annotation geometries whose feature matches the criteria are collected; these
            // are the seed points for flooding.
            geometries.AddRange(AddIn.Host.ActiveModel.Scan(types, feautres));

            // Index and progress are reset before the first batch is queued. Flood itself returns
            // at once, and all flooding happens in later dispatcher callbacks.
            _Current = 0;
            Progress = 0;
            currentDispatcher.BeginInvoke(DispatcherPriority.Normal, new NextElementDelegate(CreateElement));
        }

        /// <summary>
        /// Processes one batch, updates the progress, and then re-queues itself at SystemIdle. The
        /// chain stops when _Current reaches the count, because the outer check then fails.
        /// </summary>
        private void CreateElement()
        {
            // Opret flade
            if (_Current < geometries.Count)
            {
                // Batch size is one hundredth of the total: 250 geometries give 2 per batch. Under
                // 100 the value is 0, but the do-while still runs once, so each batch handles one
                // element.
                int countPerSec = geometries.Count / 100;
                int k = 0;
                try
                {
                    do
                    {
                        k++;

                        IGeometry ring = geometries[_Current];

                        // Geometries that are not annotations are skipped, but _Current still
                        // advances past them.
                        if (ring.Type == GeometryType.Annotation)
                        {
                            IAnnotation annotationTemp = ring as IAnnotation;
                            // Opret areal
                            IShape areal = AddIn.Host.ActiveModel.Flood(annotationTemp.Origin, feature);
                            // The area is stored under the annotation's text, which becomes the
                            // row name in the export.
                            arealer.Add(new Areal(annotationTemp.Content, areal.Area));
                            // With Decimals 2 and an area of 1234.567 the label reads "1234.57m²".
                            string areaText = areal.Area.ToString("F" + this.Decimals.ToString(), nfi) + "m²";
                            // Hæftelse
                            Annotation annotation = new Annotation("Areal", areaText, annotationTemp.Origin);
                            // The label uses featureText, so it takes the raised priority.
                            annotation.GeometryFeature = featureText;
                            AddIn.Host.ActiveModel.AddGeometry(annotation);

                        }

                        _Current = _Current + 1;

                    } while (k < countPerSec && _Current < geometries.Count);
                }
                catch (Exception ex)
                {
                    // The error is reported and the batch ends early; the next callback carries on
                    // with the remaining geometries.
                    AddIn.Host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
                    // Skips the element that threw, since the increment inside the loop comes last
                    // and did not run. If the throw came after arealer.Add, that area stays in the
                    // results.
                    _Current = _Current + 1;
                }


                // Percentage from 0 to 100: 50 of 200 done gives 25.
                Progress = ((float)_Current / (float)geometries.Count) * 100;
                // Shows the count of processed geometries, not a percentage.
                ProgressText = _Current.ToString();

                // SystemIdle lets input and rendering run between batches, which keeps the UI
                // responsive during long runs.
                currentDispatcher.BeginInvoke(
                    DispatcherPriority.SystemIdle, new NextElementDelegate(CreateElement));
            }
        }

        private double progress;
        public double Progress
        {
            get { return progress; }
            set
            {
                progress = value;
                OnPropertyChanged("Progress");
            }
        }

        private string progressText;
        public string ProgressText
        {
            get { return progressText; }
            set
            {
                progressText = value;
                OnPropertyChanged("ProgressText");
            }
        }
        /// <summary>
        /// Null is ignored, so the row keeps its old name.
        /// </summary>
        public string Name
        {
            get { return row.Name; }
            set
            {
                if (value != null)
                {
                    row.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        public int Order
        {
            get { return row.Order; }
            set
            {
                row.Order = value;
                OnPropertyChanged("Order");
            }
        }

        public int Decimals
        {
            get { return row.Decimals; }
            set
            {
                row.Decimals = value;
                OnPropertyChanged("Decimals");
            }
        }
        /// <summary>
        /// Also raises Stroke, because that brush is derived from this "R;G;B" string.
        /// </summary>
        public string Color
        {
            get
            { return row.Color; }
            set
            {
                if (value != null)
                {
                    row.Color = value;
                    OnPropertyChanged("Color");
                    OnPropertyChanged("Stroke");
                }
            }
        }
        /// <summary>
        /// A new brush is built from Color on each read.
        /// </summary>
        public Brush Stroke
        {
            get
            {
                Brush stroke = GetBrush(Color);
                return stroke;
            }
        }
        public Brush Fill
        {
            get
            {
                Brush fill = GetBrush(FillColor);
                return fill;
            }
        }
        /// <summary>
        /// Raises Fill as well, since the Fill brush derives from this value.
        /// </summary>
        public string FillColor
        {
            get
            { return row.FillColor; }
            set
            {
                if (value != null)
                {
                    row.FillColor = value;
                    OnPropertyChanged("Fill");
                    OnPropertyChanged("FillColor");
                }
            }
        }
        public double StrokeThickness
        {
            get { return 2; }
        }
        public int FillMode
        {
            get { return row.FillMode; }
            set
            {
                row.FillMode = value;
                OnPropertyChanged("FillMode");
            }
        }
        public string LineStyle
        {
            get { return row.LineStyle; }
            set
            {
                if (value != null)
                {
                    row.LineStyle = value;
                    OnPropertyChanged("LineStyle");
                }
            }
        }
        /// <summary>
        /// Exposed as a string for the combo list. Convert.ToInt32 throws a FormatException on text
        /// that is not a number.
        /// </summary>
        public string LineWeight
        {
            get { return row.LineWeight.ToString(); }
            set
            {
                if (value != null)
                {
                    row.LineWeight = Convert.ToInt32(value);
                    OnPropertyChanged("LineWeight");
                }
            }
        }
        public double Transparency
        {
            get { return row.Transparency; }
            set
            {
                row.Transparency = value;
                OnPropertyChanged("Transparency");
            }
        }
        public double Priority
        {
            get { return row.Priority; }
            set
            {
                row.Priority = value;
                OnPropertyChanged("Priority");
            }
        }
        /// <summary>
        /// These lists come from the shared LookUp instance, so all styles offer the same choices.
        /// </summary>
        public List<DataModel> FillModes
        {
            get
            {
                return LookUp.Instance.FillModes;
            }
        }
        public List<string> LineStyles
        {
            get { return LookUp.Instance.LineStyles; }
        }
        public List<string> LineWeights
        {
            get
            {
                return LookUp.Instance.LineWeights;
            }
        }
        public DataSetConfiguration.StyleRow Row
        {
            get { return row; }
        }
        public string TextStyle
        {
            get
            {
                return row.TextStyle;
            }
            set
            {
                if (value != null)
                {
                    row.TextStyle = value;
                    OnPropertyChanged("TextStyle");
                }
            }
        }
        public List<string> TextStyles
        {
            get { return LookUp.Instance.TextStyles; }
        }
        public string Font
        {
            get { return row.Font; }
            set
            {
                if (value != null)
                {
                    row.Font = value;
                    OnPropertyChanged("Font");
                }
            }
        }
        public List<string> Fonts
        {
            get { return LookUp.Instance.Fonts; }
        }
        public int Justification
        {
            get { return row.Justification; }
            set
            {
                row.Justification = value;
                OnPropertyChanged("Justification");
            }
        }

        public List<DataModel> Justifications
        {
            get { return LookUp.Instance.Justifications; }
        }
        /// <summary>
        /// Only the empty string is rejected; null passes the check and is written to the row.
        /// </summary>
        public string Criteria
        {
            get { return row.Criteria; }
            set
            {
                if (value != "")
                {
                    row.Criteria = value;
                    OnPropertyChanged("Criteria");
                }
            }
        }
        public double TextHeight
        {
            get { return row.TextHeight; }
            set
            {
                row.TextHeight = value;
                OnPropertyChanged("TextHeight");
            }
        }
        public double TextWidth
        {
            get { return row.TextWidth; }
            set
            {
                row.TextWidth = value;
                OnPropertyChanged("TextWidth");
            }
        }
        public double OffsetX
        {
            get { return row.OffsetX; }
            set
            {
                row.OffsetX = value;
                OnPropertyChanged("OffsetX");
            }
        }
        public double OffsetY
        {
            get { return row.OffsetY; }
            set
            {
                row.OffsetY = value;
                OnPropertyChanged("OffsetY");
            }

        }

        /// <summary>
        /// Parses an "R;G;B" string. Parts that do not parse become 0, so "255;x;10" gives (255, 0,
        /// 10). Fewer than three parts throws an IndexOutOfRangeException, and values outside 0–255
        /// make FromArgb throw.
        /// </summary>
        private System.Drawing.Color GetColor(string rgb)
        {
            string[] colors = rgb.Split(';');
            int r = 0;
            int.TryParse(colors[0], out r);
            int g = 0;
            int.TryParse(colors[1], out g);
            int b = 0;
            int.TryParse(colors[2], out b);

            return System.Drawing.Color.FromArgb(r, g, b);
        }
        /// <summary>
        /// The host turns the "R;G;B" value into a string that the WPF ColorConverter parses into a
        /// Color.
        /// </summary>
        public Brush GetBrush(string rgb)
        {
            return new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(AddIn.Host.GetColor(rgb)));
        }

        /// <summary>
        /// Each command is created on first access, and the same instance is returned after that.
        /// </summary>
        private DelegateCommand fillCommand;
        public ICommand FillCommand
        {
            get
            {
                if (fillCommand == null)
                    fillCommand = new DelegateCommand(this.DoFillColor);
                return fillCommand;
            }
        }
        private DelegateCommand strokeCommand;
        public ICommand StrokeCommand
        {
            get
            {
                if (strokeCommand == null)
                    strokeCommand = new DelegateCommand(this.DoLineColor);
                return strokeCommand;
            }
        }
        /// <summary>
        /// The dialog starts at the current fill colour. Only on OK is the choice written back as
        /// "R;G;B", for example "12;34;56".
        /// </summary>
        private void DoFillColor()
        {
            System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
            colorDialog.Color = GetColor(FillColor);
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                FillColor = colorDialog.Color.R + ";" + colorDialog.Color.G + ";" + colorDialog.Color.B;
                OnPropertyChanged("Fill");
            }

        }

        /// <summary>
        /// Same steps as DoFillColor, but for the line colour.
        /// </summary>
        private void DoLineColor()
        {
            System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
            colorDialog.Color = GetColor(Color);
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Color = colorDialog.Color.R + ";" + colorDialog.Color.G + ";" + colorDialog.Color.B;
                OnPropertyChanged("Stroke");
            }

        }

        private DelegateCommand removeStyleCommand;
        public ICommand RemoveStyleCommand
        {
            get
            {
                if (removeStyleCommand == null)
                    removeStyleCommand = new DelegateCommand(this.RemoveStyle);
                return removeStyleCommand;
            }
        }
        /// <summary>
        /// The view model leaves the parent's list first, then the row is marked deleted in the
        /// data set.
        /// </summary>
        private void RemoveStyle()
        {
            // Removes the view model and deletes the underlying row, so it is not written on Save.
            parent.Styles.Remove(this);
            row.Delete();
        }
    }
}
