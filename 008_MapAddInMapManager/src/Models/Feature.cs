/*
 * Loads map files for one configured layer into the host's active model and reports progress
 * through change-notifying properties bound by the UI. The constructor splits the configured path
 * on '#' to choose how the file list is found: four parts query an OleDb table of tile extents, a
 * path ending in .xwms or .ecw is one raster, any other path not ending in a backslash is one
 * reference, and the remaining cases build tile names in GetNames. Checking the feature runs
 * GetFeature, which fills _FeatureRows and starts CreateElement, which adds one item per
 * dispatcher callback. Save separately splits the fenced extent into 256-pixel WMS requests,
 * downloads them one at a time and writes them as tiles of a GeoTIFF. The lists cache, rasters,
 * references and _DT record what was added, so DeleteElements can remove it.
 */
using System;
using System.Net;
using System.Web;
using System.Xml;
using System.IO;
using System.Data;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;
using Map.AddIn.MapManager.Models;

namespace Map.AddIn.MapManager.Models
{
    public class Feature : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string InputCS { get { return _InputCS; } }
        /// <summary>
        /// The live list is returned, so a caller holding it sees DeleteElements empty it.
        /// </summary>
        public List<IRaster> Rasters { get { return rasters; } }
        /// <summary>
        /// When the configured path contains '#', this holds only the part before the first '#'.
        /// </summary>
        public string FeaturePath { get { return _Path; } }

        /// <summary>
        /// Set by Stop and Refresh. CreateElement checks it before each item and before queuing the
        /// next call, so setting it ends the dispatcher chain.
        /// </summary>
        bool stop = false;
        /// <summary>
        /// Index of the next entry of _FeatureRows for CreateElement. GetFeature resets it to 0
        /// before starting a chain.
        /// </summary>
        int _Current = 0;
        bool isWMS = false;
        bool isReference = false;

        string _Path = "";
        private DataSetConfig.FeatureRow _ConfigFeatureRow = null;
        /// <summary>
        /// Items waiting for CreateElement. GetFeature replaces the whole list on each run, and
        /// DeleteElements empties it.
        /// </summary>
        List<string> _FeatureRows = new List<string>();
        /// <summary>
        /// Every file name already handled. GetNames, AddRaster and the single-path branch of
        /// GetFeature skip names found here, so a repeated run adds only new items.
        /// </summary>
        List<string> cache = new List<string>();
        private List<IRaster> rasters = new List<IRaster>();
        /// <summary>
        /// Holds only the file name part of each reference, which DeleteElements passes to
        /// RemoveReference.
        /// </summary>
        private List<string> references = new List<string>();
        private GridView _FeatureGrid = new GridView();
        /// <summary>
        /// One "Name" column, with a row per added item. Its row count feeds ProgressText.
        /// </summary>
        private DataTable _DT = new DataTable();

        string _Name;
        bool _Checked = false;
        bool _IsIndeterminate = true;
        double _Progress = 0;
        Brush _ProgressColor;
        string _ProgressText;
        string _InputCS;
        int _SortOrder;

        /// <summary>
        /// Created only when the configured path has four '#' parts. GetFeature opens and closes it
        /// around each query.
        /// </summary>
        OleDbConnection oledb;
        /// <summary>
        /// Taken from the '#' parts, and 0 when there are none. The OleDb query multiplies view
        /// coordinates by it, and GetNames uses it as the tile size for the second group of
        /// coordinate systems.
        /// </summary>
        int factor;
        string category = "";

        /// <summary>
        /// State of one Save run: URLs still to fetch, the count finished and the total for
        /// progress, and the open GeoTIFF that receives each tile.
        /// </summary>
        Queue<string> wmsQueue = new Queue<string>();
        WebClient wmsClient = new WebClient();
        int currentWms, wmsTotal;
        Tiff wmsImage = null;

        /// <summary>
        /// Registered with LibTiff by TagExtender, so SetField in Save can write these tags.
        /// </summary>
        TiffTag GEOTIFF_GeoKeyDirectoryTag = (TiffTag)34735;
        TiffTag GEOTIFF_GeoDoubleParamsTag = (TiffTag)34736;
        TiffTag GEOTIFF_GeoAsciiParamsTag = (TiffTag)34737;
        TiffTag GEOTIFF_UkendtParamsTag = (TiffTag)42113;
        /// <summary>
        /// The extender that was installed before this one. TagExtender calls it, so earlier
        /// registrations still run.
        /// </summary>
        Tiff.TiffExtendProc m_parentExtender;

        /// <summary>
        /// Nineteen letters, indexes 0 to 18. GetNames picks one with y / 20000 as the first
        /// character of a tile name.
        /// </summary>
        char[] Sys34 = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T' };

        /// <summary>
        /// Leaves every field at its initializer. Only the other constructor installs the tag
        /// extender and the download handler.
        /// </summary>
        public Feature() { }

        public Feature(DataSetConfig.FeatureRow feature)
        {
            // Tiff.SetTagExtender is static, so each Feature built puts its TagExtender in front
            // of the one installed before it.
            m_parentExtender = Tiff.SetTagExtender(TagExtender);
            wmsClient.DownloadDataCompleted += wmsClient_DownloadDataCompleted;

            _Checked = false;
            _SortOrder = feature.SortOrder;
            _Name = feature.Name;
            _Path = feature.Path;
            _Progress = 0;
            _ProgressColor = Brushes.Yellow;
            _ConfigFeatureRow = feature;
            _InputCS = feature.CoordinateSystem;

            DataColumn dc = new DataColumn("Name"); //simple DataTable with one column
            _DT.Columns.Add(dc);

            GridViewColumn gc = new GridViewColumn();
            gc.Header = "Name";
            gc.DisplayMemberBinding = new Binding("Name");
            _FeatureGrid.Columns.Add(gc);

            // Empty parts are dropped, so "##" counts as one separator. Example:
            // "tiles\\{x}_{y}.ecw#1000" gives two parts, _Path "tiles\\{x}_{y}.ecw" and factor
            // 1000. With four parts, the second part is the OleDb connection string and the fourth
            // is the category used in the query.
            string[] strings = _Path.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
            if (strings.Length == 4)
            {
                oledb = new OleDbConnection(strings[1]);
                _Path = strings[0];
                factor = Convert.ToInt32(strings[2]);
                category = strings[3];
            }
            else if (strings.Length == 2)
            {
                _Path = strings[0];
                factor = Convert.ToInt32(strings[1]);
            }
            else if (Path.GetExtension(_Path).ToLower() == ".xwms" || Path.GetExtension(_Path).ToLower() == ".ecw")
            {
                isWMS = true;
            }
            else if(!_Path.EndsWith("\\"))
            {
                isReference = true;
            }
        }

        public int SortOrder { get { return _SortOrder; } }

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Either starts the next queued download or, once the queue is empty, finishes the file.
        /// inherit travels as the async user state, and the completion handler calls back here, so
        /// requests run one at a time in queue order. At the end the closed GeoTIFF is wrapped in a
        /// Raster and added to both the model and rasters. Save must have opened wmsImage first.
        /// </summary>
        void downloadWMS(bool inherit)
        {
            if (wmsQueue.Count > 0)
            {
                string url = wmsQueue.Dequeue();
                wmsClient.DownloadDataAsync(new Uri(url), inherit);
            }
            else
            {
                wmsImage.Close();


                Raster raster = new Raster(wmsImage.FileName(), _ConfigFeatureRow.LayerRow.Name);
                AddIn.Host.ActiveModel.AddRaster(raster, true, inherit);
                rasters.Add(raster);
                wmsImage = null;
            }
        }

        /// <summary>
        /// Runs for every Tiff opened after the extender is installed. It merges type and count
        /// definitions for the GeoTIFF tags, then calls the earlier extender.
        /// </summary>
        public void TagExtender(Tiff tif)
        {
            TiffFieldInfo[] tags =
            {
                new TiffFieldInfo(TiffTag.GEOTIFF_MODELPIXELSCALETAG,	3, 3, TiffType.DOUBLE, FieldBit.Custom,false, true, "ModelPixelScaleTag"),
                new TiffFieldInfo(TiffTag.GEOTIFF_MODELTIEPOINTTAG,	6, 6, TiffType.DOUBLE, FieldBit.Custom, false, true, "ModelTiePointTag"),
                new TiffFieldInfo(GEOTIFF_GeoKeyDirectoryTag,		36, 36,TiffType.SHORT, FieldBit.Custom, false, true, "GeoKeyDirectoryTag"),
                new TiffFieldInfo(GEOTIFF_GeoDoubleParamsTag,		3, 3, TiffType.DOUBLE, FieldBit.Custom, false, true, "GeoDoubleParamsTag"),
                new TiffFieldInfo(GEOTIFF_GeoAsciiParamsTag,		-1,-1,TiffType.ASCII, FieldBit.Custom, true, false,	"GeoAsciiParamsTag"),
                new TiffFieldInfo(GEOTIFF_UkendtParamsTag,		    3, 3,TiffType.BYTE, FieldBit.Custom, false, true,	"UkendtParamsTag")
            };

            tif.MergeFieldInfo(tags, tags.Length);

            if (m_parentExtender != null)
                m_parentExtender(tif);
        }

        /// <summary>
        /// Locks the whole bitmap in the requested format and copies Stride * Height bytes, row
        /// padding included. Example: 256 by 256 at 32 bits per pixel gives a stride of 1024 and
        /// 262144 bytes. Any exception from locking or copying makes it return null.
        /// </summary>
        private byte[] getImageRasterBytes(System.Drawing.Bitmap bmp, System.Drawing.Imaging.PixelFormat format)
        {
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height);

            byte[] rasterBytes = null;
            try
            {
                BitmapData bmpData = bmp.LockBits(rect, ImageLockMode.ReadWrite, format);
                int SizeInBytes = bmpData.Stride * bmpData.Height;
                rasterBytes = new byte[SizeInBytes];
                Marshal.Copy(bmpData.Scan0, rasterBytes, 0, SizeInBytes);
                bmp.UnlockBits(bmpData);
            }
            catch
            {
                return null;
            }
            return rasterBytes;
        }

        /// <summary>
        /// GDI+ stores 32bpp ARGB pixels in memory as B, G, R, A. Swapping bytes 0 and 2 of each
        /// pixel gives the R, G, B, A order that the RGB TIFF with four samples expects. The stride
        /// is derived as data.Length / height, which matches the locked bitmap stride. Only width *
        /// 4 bytes per row are touched, so padding stays as it is.
        /// </summary>
        private static void convertSamples(byte[] data, int width, int height)
        {
            int sampleCount = width;
            int stride = data.Length / height;

            for (int i = 0; i < height; ++i)
            {
                int offset = stride * i;
                int endOffset = offset + sampleCount * 4;
                for (int index = offset; index < endOffset; index += 4)
                {
                    byte temp = data[index + 2];
                    data[index + 2] = data[index + 0];
                    data[index + 0] = temp;
                }
            }
        }

        /// <summary>
        /// Counts a download as finished whether it succeeded or failed. The percentage uses
        /// integer division: 7 of 12 gives 700 / 12 = 58.
        /// </summary>
        void wmsClient_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            currentWms++;
            Progress = 100 * currentWms / wmsTotal;
            ProgressText = currentWms.ToString() + " / " + wmsTotal.ToString();

            if (e.Error == null)
            {
                // Decodes the response, converts it to RGBA bytes and writes it as one tile, then
                // starts the next request.
                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(System.Drawing.Image.FromStream(new MemoryStream(e.Result)));
                byte[] rasterBytes =  getImageRasterBytes(bmp, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                convertSamples(rasterBytes, bmp.Width, bmp.Height);
                // The queue was filled top row first and left to right within each row, which is
                // LibTiff's tile numbering, so the tile index is currentWms - 1. Each response is
                // expected to decode to 256 by 256 pixels, as requested, so that its bytes fill
                // one tile.
                wmsImage.WriteEncodedTile(currentWms - 1, rasterBytes, rasterBytes.Length);
                downloadWMS((bool)e.UserState);
            }
            else
            {
                // On failure the file is closed and the chain stops, because downloadWMS is not
                // called again. The error goes to the host log and progress is reset.
                wmsImage.Close();
                wmsImage = null;
                AddIn.Host.WriteMessage(e.Error.Message, e.Error.StackTrace, MessagePriority.High);
                Progress = 0;
            }
        }

        /// <summary>
        /// Acts only for .xwms paths; any other path returns without doing anything. It reads the
        /// service settings from the XML and builds a GetMap URL template. It refuses to continue
        /// unless srs equals the model's coordinate system. Then it tiles the fence, asks the user
        /// to confirm large jobs, opens a new GeoTIFF next to the model file and starts the
        /// download chain. The method returns before the downloads finish.
        /// </summary>
        public void Save()
        {
            if (Path.GetExtension(_Path).ToLower() == ".xwms")
            {
                string version = "", url = "", srs = "", layers = "", styles = "", format = "", transparent = "";

                XmlDocument xml = new System.Xml.XmlDocument();
                xml.Load(_Path);

                // Only top-level nodes with this local name are read. Element names are compared
                // in upper case, so their case does not matter.
                foreach (XmlNode node in xml.ChildNodes)
                {
                    if (node.LocalName == "BentleyWMSFile")
                    {
                        foreach (XmlNode child in node.ChildNodes)
                        {
                            switch (child.Name.ToUpper())
                            {
                                case "URL":
                                    url = child.InnerXml;
                                    break;
                                case "REQUEST":
                                    foreach (XmlNode r in child.ChildNodes)
                                    {
                                        switch (r.Name.ToUpper())
                                        {
                                            case "VERSION":
                                                version = r.InnerXml;
                                                break;
                                            case "SRS":
                                                srs = r.InnerXml;
                                                break;
                                            case "LAYERS":
                                                layers = r.InnerXml;
                                                break;
                                            case "STYLES":
                                                styles = r.InnerXml;
                                                break;
                                            case "FORMAT":
                                                format = r.InnerXml;
                                                break;
                                            case "TRANSPARENT":
                                                transparent = r.InnerXml;
                                                break;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }

                // InnerXml keeps '&' escaped as "&amp;", so it is restored before parsing. The
                // parsed collection's ToString writes the parameters back as an encoded query.
                UriBuilder uri = new UriBuilder(url.Replace("&amp;", "&"));
                var urlParams = System.Web.HttpUtility.ParseQueryString(uri.Query);

                if (!String.IsNullOrEmpty(format))
                    urlParams["format"] = format;

                if (!String.IsNullOrEmpty(layers))
                    urlParams["layers"] = layers;

                // Set even when empty, so the styles parameter is always present in the request.
                urlParams["styles"] = styles;

                if (!String.IsNullOrEmpty(version))
                    urlParams["version"] = version;

                if (!String.IsNullOrEmpty(srs))
                    urlParams["srs"] = srs;

                if (!String.IsNullOrEmpty(transparent))
                    urlParams["transparent"] = transparent;

                // Every request asks for a 256 by 256 image, matching the tile size set on the
                // TIFF below.
                urlParams["request"] = "GetMap";
                urlParams["width"] = "256";
                urlParams["height"] = "256";

                IBox extent = AddIn.Host.GetExtentFromFence();
                IPoint low = extent.Low;
                IPoint high = extent.High;
                // Always true here. It passes through the download user state to AddRaster when
                // the file is finished.
                bool inherit = true;

                // srs must also have the form "EPSG:" plus a number, because Substring(5) later
                // reads the code. Example: "EPSG:25832" gives 25832.
                if (AddIn.Host.ActiveModel.CurrentCoordinateSystem.EPSG != srs)
                {
                    System.Windows.Forms.MessageBox.Show("Denne WMS tjeneste understøtter ikke " + AddIn.Host.ActiveModel.CurrentCoordinateSystem.Description, "Kan ikke gemme Geotiff");
                    return;
                }

                // A previous run that has not finished is closed before the counters and queue are
                // reset.
                if (wmsImage != null)
                    wmsImage.Close();

                wmsTotal = 0;
                currentWms = 0;
                wmsQueue.Clear();

                // Either the configured size in hundredths of a unit, so a setting of 25 gives
                // 0.25, or the fence width divided by its pixel width. Example for the second:
                // 1000 units over 500 pixels gives 2.
                double w = Properties.Settings.Default.PixelSize / 100.0; //in meters assuming meters!
                if (!Properties.Settings.Default.UsePixelSize)
                    w = (high.X - low.X) / (extent.PixelHigh.X - extent.PixelLow.X);

                // Ground size of one 256-pixel tile. Example: w = 0.25 gives 64.
                double step = 256 * w;
                int width = 0, height = 0;

                // Fixes the decimal separator to '.' whatever the current culture, so bbox numbers
                // parse on the server.
                System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
                nfi.NumberDecimalSeparator = ".";
                nfi.NumberGroupSeparator = ",";

                // Rows start one step above high.Y and move down; columns start one step left of
                // low.X. Example: fence 0..100 in both axes with step 64 gives Y = 164, 100 and
                // 36, and X = -64, 0 and 64. That is nine requests for a 768 by 768 image, and the
                // first bbox is "-64,100,0,164". width is reset on each row, so it ends as columns
                // * 256.
                for (double Y = high.Y + step; Y >= low.Y; Y -= step)
                {
                    height += 256;
                    double maxY = Y - step;

                    width = 0;
                    for (double X = low.X - step; X <= high.X; X += step)
                    {
                        width += 256;

                        double maxX = X + step;

                        urlParams["bbox"] = X.ToString(nfi) + "," + maxY.ToString(nfi) + "," + maxX.ToString(nfi) + "," + Y.ToString(nfi);
                        uri.Query = urlParams.ToString();

                        wmsQueue.Enqueue(uri.ToString());
                        wmsTotal++;
                    }
                }

                // More than 50 requests needs confirmation. Answering No returns before any file
                // is created.
                if (wmsQueue.Count > 50)
                {
                    if(System.Windows.Forms.DialogResult.No == System.Windows.Forms.MessageBox.Show("Du har valgt at oprette en GeoTiff over et stort områder / lille pixelstørrelse, hvilket vil genererer " + wmsQueue.Count.ToString() + " forespørgsler til servicen. \n\nDet anbefales at bruge et mindre område / større pixelstørrelse! \n\nEr du sikker på at du vil fortsætte?", _ConfigFeatureRow.LayerRow.Name, System.Windows.Forms.MessageBoxButtons.YesNo))
                        return;
                }

                IsIndeterminate = false;
                Progress = 0;
                ProgressText = "";

                ProgressColor = Brushes.LightGreen;

                // Named after the .xwms file in the model's folder. If that name is taken, " 1", "
                // 2" and so on are appended. Example: ortho.tif, then ortho 1.tif.
                string filename = Path.Combine(Path.GetDirectoryName(AddIn.Host.ActiveModel.FileName), Path.GetFileNameWithoutExtension(_Path) + ".tif");
                int cnt = 0;

                while (File.Exists(filename))
                {
                    cnt++;
                    filename = Path.Combine(Path.GetDirectoryName(AddIn.Host.ActiveModel.FileName), Path.GetFileNameWithoutExtension(_Path) + " " + cnt.ToString() + ".tif");
                }

                wmsImage = Tiff.Open(filename, "w");
                //Set the neccesary TIFF tags
                double[] pixSc = { w, w, 0.000000 };
                // The tie point puts pixel (0,0) at (low.X - step, high.Y + step), the upper-left
                // corner where the request loops start. The pixel scale is w in x and in y.
                double[] geoMat = { 0.000000, 0.000000, 0.000000, low.X-step, high.Y+step, 0.000000 };
                ushort SRS = Convert.ToUInt16(srs.Substring(5));
                // 24 values in groups of four. The group naming 34736 refers to the three
                // geoDouble values, and the last value of the last group is the EPSG number taken
                // from srs.
                ushort[] geoKeys = {  1, 1, 0, 5, 
					                1024, 0, 1, 1,
                                    1025, 0, 1, 1,
					                2054, 0, 1, 9102,
					                2062, 34736,3, 0,
					                3072, 0, 1, SRS };
                double[] geoDouble = { 0.000000, 0.000000, 0.000000 };


                // Uncompressed, 8 bits by 4 contiguous samples, in 256-pixel tiles. This matches
                // the RGBA bytes the completion handler writes per tile. The width and height are
                // the sums built in the loops.
                wmsImage.SetField(TiffTag.IMAGEWIDTH, width);
                wmsImage.SetField(TiffTag.IMAGELENGTH, height);
                wmsImage.SetField(TiffTag.COMPRESSION, Compression.NONE);
                wmsImage.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
                wmsImage.SetField(TiffTag.BITSPERSAMPLE, 8);
                wmsImage.SetField(TiffTag.SAMPLESPERPIXEL, 4);
                wmsImage.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                wmsImage.SetField(TiffTag.TILEWIDTH, 256);
                wmsImage.SetField(TiffTag.TILELENGTH, 256);
                wmsImage.SetField(TiffTag.GEOTIFF_MODELPIXELSCALETAG, 3, pixSc);
                wmsImage.SetField(TiffTag.GEOTIFF_MODELTIEPOINTTAG, 6, geoMat);
                wmsImage.SetField(GEOTIFF_GeoKeyDirectoryTag, 24, geoKeys);
                wmsImage.SetField(GEOTIFF_GeoDoubleParamsTag, 3, geoDouble);

                downloadWMS(inherit);
            }
        }

        /// <summary>
        /// Reruns GetFeature only while checked. GetNames skips names in cache, so only tiles not
        /// yet loaded are added. For WMS and reference paths nothing new is queued, because _Path
        /// is already cached.
        /// </summary>
        public void Refresh()
        {
            if (_Checked)
            {
                stop = true;
                IsIndeterminate = false;
                Progress = 0;
                stop = false;
                GetFeature();
            }
        }

        /// <summary>
        /// Records a raster whose file is new, in the rasters list and the table. It does not add
        /// the raster to the model.
        /// </summary>
        public void AddRaster(IRaster raster)
        {
            if (!cache.Contains(raster.File))
            {
                cache.Add(raster.File);
                rasters.Add(raster);

                DataRow dr = _DT.NewRow();
                DataColumn dr2 = _DT.Columns["Name"];
                dr.SetField<string>(dr2, raster.File);
                _DT.Rows.Add(dr);
            }
        }

        /// <summary>
        /// The setter raises the change event only when a different table instance is assigned.
        /// </summary>
        public DataTable DT 
        { 
            get 
            {
                return _DT; 
            }
            set
            {
                if (_DT != value)
                {
                    _DT = value;
                    NotifyPropertyChanged("DT");
                }
            }
        }

        public GridView FeatureGrid 
        { 
            get 
            { 
                return _FeatureGrid;
            } 
            set 
            {
                if (_FeatureGrid != value)
                {
                    _FeatureGrid = value;
                    NotifyPropertyChanged("FeatureGrid");
                }
            }
        }

        

        /// <summary>
        /// Type used to queue CreateElement on the dispatcher.
        /// </summary>
        public delegate void NextElementDelegate();

        private static Action EmptyDelegate = delegate() { };

        /// <summary>
        /// Handles one entry of _FeatureRows per call, then queues itself at SystemIdle priority,
        /// so the UI keeps running between items. The chain ends when _Current reaches the count or
        /// stop is set. WMS items become Rasters; all other items, including tile names from
        /// GetNames, become references.
        /// </summary>
        private void CreateElement() 
        {
            if (_Current < _FeatureRows.Count)
            {
                try
                {
                    if (!stop)
                    {
                        string filename = _FeatureRows[_Current];
                        // Cached before the add is tried, so an item that throws is not offered
                        // again by later runs.
                        cache.Add(filename);

                        if (isWMS)
                        {
                            Raster r = new Raster(filename, _ConfigFeatureRow.LayerRow.Name);

                            // A missing file is not added to the model, but the raster is still
                            // kept in rasters and its table entry gets a "does NOT exist" suffix.
                            if (File.Exists(r.File))
                                AddIn.Host.ActiveModel.AddRaster(r);
                            else
                                filename = filename + " does NOT exist";

                            rasters.Add(r);
                        }
                        else
                        {
                            AddIn.Host.ActiveModel.AddReference(filename, null, _ConfigFeatureRow.LayerRow.Name);
                            references.Add(Path.GetFileName(filename));
                        }
                        

                        DataRow dr = _DT.NewRow();
                        DataColumn dr2 = _DT.Columns["Name"];
                        dr.SetField<string>(dr2, filename);
                        _DT.Rows.Add(dr);
                        ProgressText = _DT.Rows.Count.ToString();

                        NotifyPropertyChanged("FeatureGrid");
                    }
                }
                catch(Exception ex)
                {
                    AddIn.Host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
                }
                // Advances even after an exception, so one failing item does not stall the chain.
                _Current++;

                if (!stop)
                {
                    // Example: 3 of 12 done gives 25.
                    Progress = ((float)_Current / (float)_FeatureRows.Count) * 100f;
                    // GetFeature queues the first call at Normal priority; every later call waits
                    // for SystemIdle.
                    Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new NextElementDelegate(CreateElement)); 
                }
            }
        }

        /// <summary>
        /// Clearing _FeatureRows also ends a running CreateElement chain, because its index check
        /// fails on the next call. Rasters and references are then removed from the model. An
        /// exception is logged and skips the remaining steps.
        /// </summary>
        public void DeleteElements() 
        {
            try
            {
                _DT.Clear();
                cache.Clear();
                _FeatureRows.Clear();

                foreach (IRaster raster in rasters)
                {
                    AddIn.Host.ActiveModel.RemoveRaster(raster);
                }

                foreach (string filename in references)
                {
                    AddIn.Host.ActiveModel.RemoveReference(filename);
                }

                rasters.Clear();
            }
            catch(Exception ex)
            {
                AddIn.Host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        public string Name 
        { 
            get 
            { 
                return _Name; 
            } 
            set 
            {
                if (_Name != value)
                {
                    _Name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Changing this starts loading when set to true and removes everything through Stop when
        /// set to false.
        /// </summary>
        public bool Checked 
        { 
            get 
            { 
                return _Checked; 
            } 
            set 
            {
                if (_Checked != value)
                {
                    _Checked = value;
                    NotifyPropertyChanged("Checked");
                    if (_Checked)
                        GetFeature();
                    else
                        Stop();
                }
            }
        }

        public bool IsIndeterminate 
        { 
            get 
            { 
                return _IsIndeterminate; 
            } 
            set 
            {
                if (_IsIndeterminate != value)
                {
                    _IsIndeterminate = value;
                    NotifyPropertyChanged("IsIndeterminate");
                }
            }
        }

        /// <summary>
        /// NaN, for example from 0 / 0, is stored as 0.
        /// </summary>
        public double Progress 
        { 
            get 
            { 
                return _Progress; 
            } 
            set 
            {
                if (_Progress != value)
                {
                    _Progress = double.IsNaN(value) ? 0 : value;
                    NotifyPropertyChanged("Progress");
                }
            }
        }

        public Brush ProgressColor 
        { 
            get 
            { 
                return _ProgressColor; 
            } 
            set 
            {
                if (_ProgressColor != value)
                {
                    _ProgressColor = value;
                    NotifyPropertyChanged("ProgressColor");
                }
            }
        }

        public string ProgressText 
        { 
            get 
            { 
                return _ProgressText; 
            } 
            set 
            {
                if (_ProgressText != value)
                {
                    _ProgressText = value;
                    NotifyPropertyChanged("ProgressText");
                }
            }
        }

        /// <summary>
        /// Sets stop before DeleteElements, so a queued CreateElement call adds nothing more.
        /// </summary>
        public void Stop()
        {
            ProgressText = "";
            stop = true;
            DeleteElements();
            IsIndeterminate = false;
            Progress = 0;
        }

        /// <summary>
        /// Three outcomes. The grid case, with no OleDb, WMS or reference set, may transform the
        /// extent into the feature's coordinate system. The other kinds run only when _InputCS
        /// equals the model's system. Any other case clears all items and shows a wrong coordinate
        /// system message.
        /// </summary>
        public void GetFeature()
        {
            stop = false;
            ProgressText = "Sending Request...";
            IsIndeterminate = true;
            ProgressColor = Brushes.Red;
            if (oledb == null && !isWMS && !isReference)
            {
                IBox extent = AddIn.Host.GetExtent();
                IPoint low = extent.Low;
                IPoint high = extent.High;
                ITransformation trafo = null;

                // Takes the first transformation from _InputCS to the model's current system.
                // Without one, the map coordinates are used unchanged.
                foreach (ITransformation trans in AddIn.Host.Transformations)
                {
                    if (trans.FeatureCoordinateSystem.EPSG == _InputCS && trans.MapCoordinateSystem.EPSG == AddIn.Host.ActiveModel.CurrentCoordinateSystem.EPSG)
                    {
                        trafo = trans;
                        break;
                    }
                }

                if (trafo != null)
                {
                    // MapToFeature takes its point by ref, so the corners are replaced in place.
                    trafo.MapToFeature(ref low);
                    trafo.MapToFeature(ref high);
                }

                _FeatureRows = GetNames(low.X, low.Y, high.X, high.Y, _InputCS);
                // Counts rows already in the table, not the names just found.
                ProgressText = _DT.Rows.Count.ToString() + " items";
                // New names start the chain. If there are none but the table has rows, progress
                // shows as done. Otherwise the yellow 100 state set by GetNames stays.
                if (_FeatureRows.Count > 0)
                {
                    Progress = 0;
                    ProgressColor = Brushes.LightGreen;
                    _Current = 0;
                    Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new NextElementDelegate(CreateElement));
                }
                else if (_DT.Rows.Count > 0)
                {
                    Progress = 100;
                    ProgressColor = Brushes.LightGreen;
                }
            }
            else if (_InputCS == (AddIn.Host.ActiveModel.CurrentCoordinateSystem.EPSG))
            {
                if (oledb != null)
                {
                    IBox extent = AddIn.Host.GetExtent();

                    // Scales by factor and rounds outward: highs up and lows down. Example with
                    // factor 1: X 612345.6 gives a high of 612346 and a low of 612345.
                    string xhigh = Convert.ToString(Math.Ceiling(extent.High.X * factor));
                    string xlow = Convert.ToString(Math.Floor(extent.Low.X * factor));
                    string yhigh = Convert.ToString(Math.Ceiling(extent.High.Y * factor));
                    string ylow = Convert.ToString(Math.Floor(extent.Low.Y * factor));

                    // sql1 to sql4 match a record whose box contains one of the view's corners.
                    // sql5 to sql8 match a record that has a corner inside the view.
                    string sql1 = "((xlow<=" + xlow + ") AND (" + xlow + "<=xhigh) AND (ylow<=" + yhigh + ") AND (" + yhigh + "<=yhigh))";
                    string sql2 = "((xlow<=" + xhigh + ") AND (" + xhigh + "<=xhigh) AND (ylow<=" + yhigh + ") AND (" + yhigh + "<=yhigh))";
                    string sql3 = "((xlow<=" + xlow + ") AND (" + xlow + "<=xhigh) AND (ylow<=" + ylow + ") AND (" + ylow + "<=yhigh))";
                    string sql4 = "((xlow<=" + xhigh + ") AND (" + xhigh + "<=xhigh) AND (ylow<=" + ylow + ") AND (" + ylow + "<=yhigh))";
                    string sql5 = "((" + xlow + "<=xlow) AND (xlow<=" + xhigh + ") AND (" + ylow + "<=yhigh) AND (yhigh<=" + yhigh + "))";
                    string sql6 = "((" + xlow + "<=xhigh) AND (xhigh<=" + xhigh + ") AND (" + ylow + "<=yhigh) AND (yhigh<=" + yhigh + "))";
                    string sql7 = "((" + xlow + "<=xlow) AND (xlow<=" + xhigh + ") AND (" + ylow + "<=ylow) AND (ylow<=" + yhigh + "))";
                    string sql8 = "((" + xlow + "<=xhigh) AND (xhigh<=" + xhigh + ") AND (" + ylow + "<=ylow) AND (ylow<=" + yhigh + "))";

                    // category is inserted into the query text exactly as written in the
                    // configured path.
                    OleDbCommand command = new OleDbCommand("select mapname from maps where (" + sql1 + " OR " + sql2 + " OR " + sql3 + " OR " + sql4 + " OR " + sql5 + " OR " + sql6 + " OR " + sql7 + " OR " + sql8 + ") AND category=" + category, oledb);

                    oledb.Open();
                    OleDbDataReader reader = command.ExecuteReader();

                    List<string> strings = new List<string>();

                    while (reader.Read())
                    {
                        // Each mapname is joined to the folder held in _Path.
                        strings.Add(Path.Combine (_Path, reader[0].ToString()));
                    }

                    oledb.Close();

                    _FeatureRows = strings;
                }
                else if (isWMS || isReference)
                {
                    IsIndeterminate = false;
                    ProgressColor = Brushes.Yellow;
                    Progress = 100;
                    ProgressText = "Downloading...";
                    List<string> strings = new List<string>();

                    // The single item is the path itself, unless it is already cached, so a second
                    // run adds nothing.
                    if (!cache.Contains(_Path))
                        strings.Add(_Path);

                    _FeatureRows = strings;
                }
                ProgressText = _DT.Rows.Count.ToString() + " items";
                if (_FeatureRows.Count > 0)
                {
                    Progress = 0;
                    ProgressColor = Brushes.LightGreen;
                    _Current = 0;
                    Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Normal, new NextElementDelegate(CreateElement));
                }
                else if (_DT.Rows.Count > 0)
                {
                    Progress = 100;
                    ProgressColor = Brushes.LightGreen;
                }
            }
            else
            {
                DeleteElements();
                IsIndeterminate = false;
                ProgressColor = Brushes.Yellow;
                Progress = 100;
                ProgressText = "Forkert koordinatsystem";
            }
        }

        /// <summary>
        /// Counts the digits of z after the first, with a minimum of 1, so a power of ten gives its
        /// exponent. Example: 1000 gives 3, 100 gives 2, and 10 or 5 gives 1.
        /// </summary>
        private int getTrim(double z)
        {
            double val = z / 10.0;

            if (val >= 10)
                return 1 + getTrim(val);
            else
                return 1;
        }

        /// <summary>
        /// Sets the UI to yellow 100 with "Downloading...", then lists the tile names covering the
        /// box that are not already cached. The box is in the given coordinate system. A coordinate
        /// system outside both groups returns an empty list.
        /// </summary>
        public List<string> GetNames(double xLow, double yLow, double xHigh, double yHigh, string coordinateSystem)
        {
            IsIndeterminate = false;
            ProgressColor = Brushes.Yellow;
            Progress = 100;
            ProgressText = "Downloading...";

            List<string> strings = new List<string>();

            if(coordinateSystem == "EPSG:34003" || coordinateSystem == "EPSG:34005" || coordinateSystem == "EPSG:45001")
            {
                // Tiles are 3000 by 2000, and the corners snap down to tile edges. Example: xLow
                // -70500 gives -72000.
                int x0 = Convert.ToInt32(Math.Floor(xLow / 3000) * 3000);
                int x1 = Convert.ToInt32(Math.Floor(xHigh / 3000) * 3000);
                int y0 = Convert.ToInt32(Math.Floor(yLow / 2000) * 2000);
                int y1 = Convert.ToInt32(Math.Floor(yHigh / 2000) * 2000);

                for (int x = x0; x <= x1; x += 3000)
                {
                    for (int y = y0; y <= y1; y += 2000)
                    {
                        // Example: y = 46000 gives t20 2, so the letter is 'C', and t2 = 23, whose
                        // second digit "3" is used. t2 must have at least two digits.
                        int t20 = Convert.ToInt32(y / 20000);
                        int t2 = Convert.ToInt32(y / 2000);

                        // Example: x = -72000 gives (72000 - 63000) / 3000 = 3, so xstring is "0"
                        // and ystring is "3". x = -96000 gives 11, so both strings are "1".
                        int delsys34 = Convert.ToInt32((-x - 63000) / 3000);

                        string xstring = "0";
                        string ystring = "0";

                        if (delsys34 < 10)
                            ystring = delsys34.ToString().Substring(0, 1);
                        else
                        {
                            xstring = delsys34.ToString().Substring(0, 1);
                            ystring = delsys34.ToString().Substring(1, 1);
                        }


                        // With the examples above the name is _Path + "C033.ecw".
                        string filename = _Path + Sys34[t20].ToString() + xstring + t2.ToString().Substring(1, 1) + ystring + ".ecw";
                        if (!cache.Contains(filename))
                            strings.Add(filename);
                    }
                }
            }
            else if(coordinateSystem == "EPSG:25832" || coordinateSystem == "EPSG:25833")
            {
                // trim is 10 raised to getTrim(factor), which is factor itself for a power of ten,
                // so each tile gets its own name. Example: factor 1000 gives trim 1000, so x =
                // 612000 becomes 612. factor 0 makes both the floor calls and the loop steps fail.
                double trim = Math.Pow(10, getTrim(factor));

                // Corners snap down to multiples of factor. Example: yLow 6171800 with factor 1000
                // gives 6171000, so userY is "6171" and "tiles\\{x}_{y}.ecw" becomes
                // "tiles\\612_6171.ecw" for x = 612000.
                int x0 = Convert.ToInt32(Math.Floor(xLow / factor) * factor);
                int x1 = Convert.ToInt32(Math.Floor(xHigh / factor) * factor);
                int y0 = Convert.ToInt32(Math.Floor(yLow / factor) * factor);
                int y1 = Convert.ToInt32(Math.Floor(yHigh / factor) * factor);

                for(int x = x0; x <= x1; x += factor)
                {
                    for (int y = y0; y <= y1; y += factor)
                    {
                        string userX = (x / trim).ToString("F0");
                        string userY = (y / trim).ToString("F0");

                        string filename = _Path.Replace("{x}", userX).Replace("{y}", userY);
                        
                            if (!cache.Contains(filename))
                                strings.Add(filename);
                    }
                }
            }
            return strings;
        }
    }
}
