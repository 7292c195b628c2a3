/*
 * Holds the symbology a feature is drawn with, both as the strings and numbers it is given and as
 * the host objects resolved from them: color indexes, LineStyle, Font, text style, justification,
 * fill mode, pattern and level. The Host constructor takes every value from the application's
 * active settings. The long constructor takes the values from the caller, resolves each one
 * through the host or the active design file, and then builds an area, hatch or crosshatch
 * pattern. Level and Schema are resolved on first read, while the Name setter finds or adds its
 * level at once. Attribute items are gathered through AddData, and the first item defines the tag
 * set.
 */
#region Using System Directives
using System;
using System.Collections.Generic;
using System.Diagnostics;
#endregion

using Bentley.Interop.MicroStationDGN;

namespace Map.Host.Connect.Common
{
    public class Feature : IFeature
    {
        #region Private Variables

        /// <summary>
        /// The long constructor stores transparency divided by 100, so 50 becomes 0.5. The Host
        /// constructor and the Transparency setter store the value unscaled.
        /// </summary>
        private double transparency;
        private string name;
        private string fillColor;
        private string strokeColor;
        private string strokeStyle;
        private int strokeWeight;
        private double priority;
        private int displayPriority;
        private FillModeEnum fillMode;
        private PatternModeEnum patternMode;
        private String cellName;
        private double cellScale;
        private String font;
        private String style;
        private double height;
        private double width;
        private String rotation;
        private String justification;
        private double offsetX;
        private double offsetY;
        private bool getContentFromData;

        #endregion

        #region Host Variables
        private Application app;
        private Host host;
        private Level level;
        private LineStyle lineStyle;
        private int elementFillColor;
        private MsdTextJustification textJustification;
        private Font textFont;
        private Bentley.DgnPlatformNET.DgnTextStyle textStyle;
        String content;
        /// <summary>
        /// Hatch and crosshatch spacing and angles; the angles are kept in degrees and converted to
        /// radians only when the pattern is built.
        /// </summary>
        double spacing, spacing2, angle, angle2;
        private int elementStrokeColor;

        #endregion

        public int ElementFillColor
        {
            get { return elementFillColor; }
        }
        MsdFillMode msdFillMode;

        public MsdFillMode HostFillMode
        {
            get { return msdFillMode; }
        }

        /// <summary>
        /// Leaves every field at its default: no host, app or data list, and no resolved host
        /// objects.
        /// </summary>
        public Feature() { }
        /// <summary>
        /// Any exception from reading the active settings is reported at High priority, and the
        /// fields assigned before it keep their values.
        /// </summary>
        public Feature(Host host)
        {

            try
            {

                this.host = host;
                this.app = host.App;

                this.data = new List<IDataItem>();
                // Assigns the name field directly rather than the Name property, so no level
                // lookup runs here; level is taken from the active settings below.
                name = app.ActiveSettings.Level.Name;
                Description = "";
                fillColor = "";
                strokeColor = "";
                strokeStyle = "";
                strokeWeight = app.ActiveSettings.LineWeight;
                priority = 0.0;
                transparency = 0.0;
                cellName = app.ActiveSettings.CellName;
                fillMode = FillModeEnum.NotFilled;
                cellScale = 1.0;
                font = "Arial";
                style = "Normal";
                // Priority is 0.0 here, so the display priority starts at 0.
                displayPriority = (int)priority;
                offsetX = 0.0;
                offsetY = 0.0;
                spacing = 0.0;
                ByLevelStrokeColor = false;
                ByLevelStrokeStyle = false;
                ByLevelStrokeWeight = false;
                this.host = host;
                textJustification = app.ActiveSettings.TextStyle.Justification;
                textFont = app.ActiveSettings.Font;
                // Reads the active DgnFile's text style settings instead of searching by name, as
                // GetTextStyle does.
                textStyle = Bentley.DgnPlatformNET.DgnTextStyle.GetSettings(Bentley.MstnPlatformNET.Session.Instance.GetActiveDgnFile());
                getContentFromData = true;

                lineStyle = app.ActiveSettings.LineStyle;
                elementStrokeColor = app.ActiveSettings.Color;
                elementFillColor = app.ActiveSettings.FillColor;
                msdFillMode = app.ActiveSettings.FillMode;
                level = app.ActiveSettings.Level;


            }
            catch (Exception ex)
            {
                host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }

        }
        #region Constructor
        /// <summary>
        /// host must be assigned before GetFont, which reads host.App. app must be assigned before
        /// GetLineStyle, which reads app.ActiveDesignFile, so the statement order below matters.
        /// </summary>
        public Feature(String name
            , String description
            , String fillColor
            , String strokeColor
            , Double transparency
            , Double priority
            , String strokeStyle
            , int strokeWeight
            , FillModeEnum fillMode
            , String cellName
            , double cellScale
            , String content
            , String font
            , String style
            , double height
            , double width
            , String rotation
            , String justification
            , double offsetX
            , double offsetY
            , double spacing
            , bool byLevelStrokeColor
            , bool byLevelStrokeStyle
            , bool byLevelStrokeWeight
            , PatternModeEnum patternMode
            , double spacing2
            , double angle
            , double angle2
            , Host host
         )
        {

            this.name = name;
            Description = description;
            this.fillColor = fillColor;
            this.strokeColor = strokeColor;
            this.strokeStyle = strokeStyle;
            this.strokeWeight = strokeWeight;
            this.priority = priority;
            // Stored as a fraction; for example, 25 becomes 0.25.
            this.transparency = transparency / 100;
            this.cellName = cellName;
            this.fillMode = fillMode;
            this.cellScale = cellScale;
            this.font = font;
            this.style = style;
            this.height = height;
            this.width = width;
            this.rotation = rotation;
            this.justification = justification;

            this.transparency = transparency / 100;
            this.priority = priority;
            // The cast truncates toward zero, so a priority of 2.7 gives display priority 2 and
            // -1.5 gives -1.
            displayPriority = (int)priority;
            this.offsetX = offsetX;
            this.offsetY = offsetY;
            this.spacing = spacing;
            this.ByLevelStrokeColor = byLevelStrokeColor;
            this.ByLevelStrokeStyle = byLevelStrokeStyle;
            this.ByLevelStrokeWeight = byLevelStrokeWeight;
            this.patternMode = patternMode;
            this.spacing2 = spacing2;
            this.angle = angle;
            this.angle2 = angle2;
            this.host = host;
            this.textJustification = this.GetJustification(justification);
            this.textFont = this.GetFont(font);
            this.textStyle = this.GetTextStyle(style);
            getContentFromData = true;

            this.app = host.App;
            this.host = host;
            this.data = new List<IDataItem>();
            this.lineStyle = this.GetLineStyle(strokeStyle);
            elementStrokeColor = host.GetColorFromString(strokeColor);
            elementFillColor = host.GetColorFromString(fillColor);
            
            // A FillModeEnum value not listed here leaves msdFillMode at its default value.
            switch (fillMode)
            {

                case FillModeEnum.OutLined:
                    msdFillMode = MsdFillMode.msdFillModeFilledWithOutline;
                    break;
                case FillModeEnum.NotFilled:
                    msdFillMode = MsdFillMode.msdFillModeNotFilled;
                    break;
                case FillModeEnum.Filled:
                    msdFillMode = MsdFillMode.msdFillModeFilled;
                    break;
            }

            // A cell pattern is built only when a cell name other than "<None>" is set, and it
            // takes the stroke color, weight and line style. Hatch patterns take only the color.
            // In every other case Pattern stays null.
            if (patternMode == PatternModeEnum.Cell)
            {
                if (this.CellName != "<None>")
                {
                    this.Pattern = host.App.CreateAreaPattern(this.OffsetX, this.OffsetY, 0, this.CellName, this.CellScale);
                    Pattern.Color = elementStrokeColor;
                    Pattern.LineWeight = this.StrokeWeight;
                    Pattern.LineStyle = this.ElementLineStyle;

                }
            }
            else if (patternMode == PatternModeEnum.Hatch)
            {
                // Angle is in degrees; 45 becomes about 0.785 radians.
                this.Pattern = host.App.CreateHatchPattern1(this.Spacing, this.Angle * Math.PI / 180);
                Pattern.Color = elementStrokeColor;
            }
            else if (patternMode == PatternModeEnum.Crosshatch)
            {
                this.Pattern = host.App.CreateCrossHatchPattern(this.Spacing, this.Spacing2, this.Angle * Math.PI / 180, this.Angle2 * Math.PI / 180);
                Pattern.Color = elementStrokeColor;
            }

        }
        public Pattern Pattern { get; set; }

        /// <summary>
        /// Searches the active file's text styles for an exact, case-sensitive name match and
        /// returns null when none matches.
        /// </summary>
        public Bentley.DgnPlatformNET.DgnTextStyle GetTextStyle(String textStyleName)
        {
            foreach (Bentley.DgnPlatformNET.DgnTextStyle style in Bentley.MstnPlatformNET.Session.Instance.GetActiveDgnFile().GetTextStyles())
            {
                if (style.Name == textStyleName)
                {
                    return style;
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves a font in up to three steps. First it looks up a TrueType font by name after
        /// removing a leading "[MS] " of five characters, so "[MS] Arial" is looked up as "Arial".
        /// If that fails, a numeric name is matched against font IDs. Otherwise, or when no ID
        /// matches, the active font is used, so the result is the active font rather than null.
        /// </summary>
        public Font GetFont(String fontName)
        {

            if (fontName.StartsWith("[MS] "))
            {
                fontName = fontName.Substring(5);
            }
            Font result = host.App.ActiveDesignFile.Fonts.Find(MsdFontType.msdFontTypeWindowsTrueType, fontName);
            if (result == null)
            {
                // maybe the font name is provided as an internal font ID (like "200")
                int fontId;
                if (int.TryParse(fontName, out fontId))
                {
                    foreach (Font font in host.App.ActiveDesignFile.Fonts)
                    {
                        if (font.ID == fontId)
                        {
                            result = font;
                            break;
                        }
                    }
                    if (result == null)
                    {
                        result = host.App.ActiveSettings.Font;
                    }
                }
                else
                {
                    result = host.App.ActiveSettings.Font;
                }
            }
            return result;
        }

        /// <summary>
        /// Turns a justification code into a host justification. Any code not listed, including
        /// null, gives LeftBottom, the same as "2".
        /// </summary>
        public MsdTextJustification GetJustification(String ID)
        {
            switch (ID)
            {
                case "8": return MsdTextJustification.msdTextJustificationCenterBottom;
                case "7": return MsdTextJustification.msdTextJustificationCenterCenter;
                case "6": return MsdTextJustification.msdTextJustificationCenterTop;
                case "2": return MsdTextJustification.msdTextJustificationLeftBottom;
                case "1": return MsdTextJustification.msdTextJustificationLeftCenter;
                case "0": return MsdTextJustification.msdTextJustificationLeftTop;
                case "14": return MsdTextJustification.msdTextJustificationRightBottom;
                case "13": return MsdTextJustification.msdTextJustificationRightCenter;
                case "12": return MsdTextJustification.msdTextJustificationRightTop;
                default: return MsdTextJustification.msdTextJustificationLeftBottom;

            }
        }
        public string Description { get; set; }
        public LineStyle ElementLineStyle
        {
            get { return lineStyle; }
        }
        public int ElementStrokeColor
        {
            get
            {
                return elementStrokeColor;
            }
        }
        /// <summary>
        /// Builds a tag set from the first data item only. Its name is cut to 31 characters, so a
        /// 40-character name keeps its first 31, and each child item becomes a character-string tag
        /// that is constant when ReadOnly and hidden when not Visible. If adding fails, the
        /// existing set of that name is returned. If that also fails, the error is reported and
        /// null is returned, as it is when data is empty.
        /// </summary>
        public TagSet GetTagSet()
        {
            if (data.Count > 0)
            {
                string Name = data[0].Name;
                TagSet tagSet;
                try
                {
                    if (Name.Length > 31)
                    {
                        Name = Name.Substring(0, 31);
                    }
                    tagSet = app.ActiveDesignFile.TagSets.Add(Name);
                    foreach (IDataItem item in data[0].Data)
                    {
                        string tagDefinitionsName = item.Name;
                        TagDefinition tagDefinition = tagSet.TagDefinitions.Add(tagDefinitionsName, MsdTagType.msdTagTypeCharString);
                        tagDefinition.IsConstant = item.ReadOnly;
                        tagDefinition.IsHidden = !item.Visible;
                    }
                    return tagSet;
                }
                catch
                {
                    try
                    {
                        return app.ActiveDesignFile.TagSets[Name];
                    }
                    catch (Exception ex)
                    {
                        host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Falls back to the entry at index 1 when no style has the given name. On an exception it
        /// reports the error and returns null.
        /// </summary>
        public LineStyle GetLineStyle(string lineStyle)
        {
            try
            {
                LineStyle dgnLineStyle = app.ActiveDesignFile.LineStyles.Find(lineStyle);
                if (dgnLineStyle == null)
                {
                    dgnLineStyle = app.ActiveDesignFile.LineStyles[1];
                }

                return dgnLineStyle;
            }
            catch (Exception ex)
            {
                host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
            return null;
        }
        public Int32 StrokeWeight
        {
            get { return this.strokeWeight; }
            set { this.strokeWeight = value; }
        }
        public FillModeEnum FillMode
        {
            get { return fillMode; }
            set { fillMode = value; }
        }
        public PatternModeEnum PatternMode
        {
            get { return patternMode; }
            set { patternMode = value; }
        }
        public string CellName
        {
            get { return cellName; }
            set { cellName = value; }
        }
        public double CellScale
        {
            get { return cellScale; }
            set { cellScale = value; }
        }
        /// <summary>
        /// On first read with no level set, the level is created or fetched through the host using
        /// the name, description, stroke color, line style and weight, and is then reused. The Host
        /// constructor already sets it from the active settings.
        /// </summary>
        public Level Level
        {
            get
            {
                if (level == null)
                {
                    level = host.GetLevel(name, Description, elementStrokeColor, lineStyle, strokeWeight);
                }
                return level;
            }
        }
        /// <summary>
        /// Resolves the level again even when one is already set, using the current name,
        /// description, color, line style and weight.
        /// </summary>
        public void CreateLevel()
        {
            level = host.GetLevel(name, Description, elementStrokeColor, lineStyle, strokeWeight);
        }
        public virtual String Name
        {
            get
            {
                return this.name;
            }
            // Finds the level by name in the active design file, or adds it and rewrites the level
            // table. Unlike the Level getter, this applies no color, style or weight.
            set
            {
                this.name = value;
                level = app.ActiveDesignFile.Levels.Find(name);
                if (level == null)
                {
                    level = app.ActiveDesignFile.AddNewLevel(name);
                    app.ActiveDesignFile.Levels.Rewrite();
                }
            }
        }
        public String FillColor
        {
            get { return this.fillColor; }
            // Unlike StrokeColor, this setter leaves ElementFillColor unchanged; the fill index is
            // resolved only in the long constructor.
            set { this.fillColor = value; }
        }
        public LineStyle LineStyle
        {
            get { return lineStyle; }
        }
        public String StrokeColor
        {
            get { return this.strokeColor; }
            // Resolves the new string to a color index at once, so ElementStrokeColor follows
            // StrokeColor.
            set
            {
                this.strokeColor = value;
                elementStrokeColor = host.GetColorFromString(strokeColor);
            }
        }
         public Double Transparency
        {
            get { return transparency; }
            // Stored as given, without the division by 100 done in the long constructor.
            set { transparency = value; }
        }
        public Int32 DisplayPriority
        {
            get { return this.displayPriority; }
        }
        public Double Priority
        {
            get { return this.priority; }
            // Also updates DisplayPriority by truncation to an integer.
            set
            {
                this.priority = value;
                this.displayPriority = (int)value;
            }
        }
        public String StrokeStyle
        {
            get { return this.strokeStyle; }
            // Changing the style name does not resolve it again; LineStyle and ElementLineStyle
            // keep the style found at construction.
            set { this.strokeStyle = value; }
        }

        public IList<IDataItem> Data { 
            get
            {
                // Returns the same list AddData fills, so items added through it are also seen by
                // GetTagSet.
                return data;
            }
            
        }

        private IList<IDataItem> data;

        public Boolean GetContentFromData
        {
            get { return getContentFromData; }
            set { getContentFromData = value; }
        }
        public String Justification
        {
            get { return justification; }
            set { justification = value; }
        }
        public Double OffsetX
        {
            get { return this.offsetX; }
            set { this.offsetX = value; }
        }
        public double OffsetY
        {
            get { return this.offsetY; }
            set { this.offsetY = value; }
        }
        public String Content
        {
            get { return this.content; }
            set { this.content = value; }
        }
        public String Font
        {
            get { return this.font; }
            set { this.font = value; }
        }
        public String Style
        {
            get { return this.style; }
            set { this.style = value; }
        }
        public Double Height 
        { 
            get{return height;}
            set{height=value;}
        }
        public Double Width { 
            get{return width;}
            set {width=value;}        
        }
        public String Rotation
        {
            get { return this.rotation; }
            set { this.rotation = value; }
        }
        /// <summary>
        /// TextStyle, TextFont and TextJustification are resolved at construction; setting Style,
        /// Font or Justification afterwards does not update them.
        /// </summary>
        public Bentley.DgnPlatformNET.DgnTextStyle TextStyle { get { return this.textStyle; } }
        public Font TextFont { get { return this.textFont; } }
        public MsdTextJustification TextJustification { get { return this.textJustification; } }
        public Double Spacing
        {
            get { return spacing; }
            set { spacing = value; }
        }
        public double Spacing2
        {
             get { return spacing2; } 
            set { spacing2 = value; }
        }
        public double Angle
        {
            get { return angle; }
            set { angle = value; }
        }
        public double Angle2
        {
             get { return angle2; }
            set { angle2 = value; }
        }
        public bool ByLevelStrokeColor { get; set; }
        public bool ByLevelStrokeStyle { get; set; }
        public bool ByLevelStrokeWeight { get; set; }
        #endregion

        public void AddData(IDataItem dataItem)
        {
            data.Add(dataItem);
            
        }



        /// <summary>
        /// Builds the tag set on first read. A null result is not kept, so every later read tries
        /// GetTagSet again until it succeeds.
        /// </summary>
        public TagSet Schema
        {
            get
            {
                if (schema == null)
                {
                    schema = GetTagSet();
                }

                return schema;
            }
        }

        private TagSet schema;
    }
}
