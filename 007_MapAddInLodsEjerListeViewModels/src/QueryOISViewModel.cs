/*
 * Runs free SQL against the OIS data through LIFA or SQL Server and shows the result in a grid
 * whose columns are built from the result table. It can also export that table to Excel on a
 * background worker. Named SQL templates are kept in a DataSetTemplates set, loaded from the XML
 * file named by ADDINDK_OIS_SQLTEMPLATE and rewritten on each save or delete. The current query
 * text and the selected template id are held in application settings. When a query completes,
 * TranslateData rebuilds the grid and, if the result has SFE_EJENDOMSNR, builds a WFS filter that
 * VisQuery sends to the add-in's WFS feature.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls;
using System.Linq;
using System.Diagnostics;
using Map.AddIn.LodsEjerListe.Models;
using Map.AddIn.LodsEjerListe.Models.DataSetTemplatesTableAdapters;
using Map.AddIn.LodsEjerListe.Commands;
using Map.AddIn.LodsEjerListe.Properties;

namespace Map.AddIn.LodsEjerListe.ViewModels {
    public class QueryOISViewModel : ViewModelBase {
        private InterfaceOIS serviceOIS;
        private UIViewModel parent;
        private DelegateCommand gemCommand;
        private DelegateCommand sletCommand;
        private DelegateCommand excelCommand;

        /// <summary>
        /// Worker for the Excel export; the constructor turns on progress reporting and attaches
        /// its three handlers.
        /// </summary>
        BackgroundWorker bw = new BackgroundWorker();
        private double progress;

        private String sqlTemplateFile = "";
        private DataSetTemplates sqlTemplate = new DataSetTemplates();

        public QueryOISViewModel(UIViewModel parent) {
            this.sqlTemplateFile = AddIn.Host.ReadVariable("ADDINDK_OIS_SQLTEMPLATE");
            // An empty or missing template path leaves the template set empty. A missing file is
            // written on save; with no path set, templates are kept for this session only.
            if (this.sqlTemplateFile != "" && File.Exists(this.sqlTemplateFile)) {
                this.sqlTemplate.ReadXml(this.sqlTemplateFile);
                OnPropertyChanged("Templates");
            }
            this.parent = parent;
            if (parent.UseLIFA) {
                this.serviceOIS = new LIFA(parent.UserName, parent.Password);
            } else {
                this.serviceOIS = new SQLServer(parent.ConnectionString.Replace(',', ';'));
            }
            // Query results come back only through this event, which calls serviceOIS_Completed;
            // query() itself returns nothing.
            this.serviceOIS.Completed += new Action<DataTable, object>(serviceOIS_Completed);
            this.bw.WorkerReportsProgress = true;
            this.bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
        }

        public GridView QueryView { get; set; }
        /// <summary>
        /// The last query result, set by TranslateData and read cell by cell by the export.
        /// </summary>
        public DataTable QueryItems { get; set; }

        public DataSetTemplates.TemplateDataTable Templates {
            get { return this.sqlTemplate.Template; }
        }
        /// <summary>
        /// The selected template id, stored in application settings. Choosing a different id copies
        /// that template's SQL into Query. An id with no matching row only changes the selection
        /// and leaves Query as it was.
        /// </summary>
        public int Template {
            get {
                return Settings.Default.SqlTemplate;
            }
            set {
                if (Settings.Default.SqlTemplate != value) {
                    Settings.Default.SqlTemplate = value;
                    DataSetTemplates.TemplateRow tr = sqlTemplate.Template.FindById(value);
                    if (tr != null) {
                        Query = tr.SQL;
                    }
                    OnPropertyChanged("Template");
                }
            }
        }

        public String NyTemplateNavn { get; set; }

        public ICommand GemCommand {
            get {
                if (gemCommand == null) {
                    gemCommand = new DelegateCommand(gemTemplate);
                }
                return gemCommand;
            }
        }

        private void gemTemplate() {
            // A template is added only if it has a non-empty name and a non-null query. The XML
            // file is rewritten only when a template path is set, so otherwise the new row lasts
            // only while this object does.
            if (!String.IsNullOrEmpty(NyTemplateNavn) && Query != null) {
                this.sqlTemplate.Template.AddTemplateRow(NyTemplateNavn, Query);
                if (!String.IsNullOrEmpty(sqlTemplateFile))
                    this.sqlTemplate.WriteXml(sqlTemplateFile);
                OnPropertyChanged("Templates");
            }
        }

        public ICommand SletCommand {
            get {
                if (sletCommand == null) {
                    sletCommand = new DelegateCommand(sletTemplate);
                }
                return sletCommand;
            }
        }

        private void sletTemplate() {
            // Deletes the template whose id is the current selection, and nothing happens if no
            // row matches. The stored selection is not reset afterwards.
            DataSetTemplates.TemplateRow tr = sqlTemplate.Template.FindById(Template);
            if (tr != null) {
                this.sqlTemplate.Template.RemoveTemplateRow(tr);
                if (!String.IsNullOrEmpty(sqlTemplateFile))
                    this.sqlTemplate.WriteXml(sqlTemplateFile);
                OnPropertyChanged("Templates");
            }
        }

        public ICommand ExcelCommand {
            get {
                if (excelCommand == null) {
                    excelCommand = new DelegateCommand(excel);
                }
                return excelCommand;
            }
        }

        private void excel() {

            // A click while an export runs does nothing.
            if (bw.IsBusy)
                return;
            // Progress is set back to zero before each export so the bar starts empty.
            Progress = 0;
            bw.RunWorkerAsync();
        }

        public double Progress {
            get { return this.progress; }
            set {
                if (this.progress != value) {
                    this.progress = value;
                    OnPropertyChanged("Progress");
                }
            }
        }

        private string progressText = "";

        public string ProgressText {
            get { return progressText; }
            set {
                if (progressText != value) {
                    progressText = value;
                    OnPropertyChanged("ProgressText");
                }
            }
        }

        void bw_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // The worker raises this on the context that started it, and the percentage is copied
            // into Progress.
            Progress = e.ProgressPercentage;
        }

        void bw_DoWork(object sender, DoWorkEventArgs e) {
            CreateExcelDoc ced = new CreateExcelDoc();
            try {
                // The number of cells to write is one header row plus every data row, times the
                // column count. For 2 rows and 3 columns, count is 9; after the three header
                // cells, num is 3 and the reported progress is 33.
                int count = (QueryItems.Rows.Count + 1) * (QueryItems.Columns.Count);
                int num = 0;
                for (int i = 0; i < QueryItems.Columns.Count; i++) {
                    num++;
                    // Excel cells start at 1, so the headers go in row 1 and data row i goes in
                    // row i + 2.
                    ced.AddText(1, i + 1, QueryItems.Columns[i].ColumnName);
                    bw.ReportProgress((int)((float)num / (float)count * 100f));
                    ProgressText = num.ToString() + " / " + count.ToString();
                }
                bw.ReportProgress((int)(1.0f / (float)count * 100f));
                for (int i = 0; i < QueryItems.Rows.Count; i++) {
                    for (int j = 0; j < QueryItems.Columns.Count; j++) {
                        num++;
                        ced.AddText(i + 2, j + 1, QueryItems.Rows[i][j].ToString());
                        bw.ReportProgress((int)((float)num / (float)count * 100f));
                        ProgressText = num.ToString() + " / " + count.ToString();
                    }
                }
            } finally {
                // The workbook is shown even if writing stops with an exception. That exception
                // then reaches bw_RunWorkerCompleted as e.Error and is logged to the host.
                ced.Visible = true;
            }
        }

        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Error != null)
                AddIn.Host.WriteMessage(e.Error.Message, e.Error.StackTrace, MessagePriority.High);
        }

        private DelegateCommand queryCommand;

        public ICommand QueryCommand {
            get {
                if (this.queryCommand == null) {
                    this.queryCommand = new DelegateCommand(this.query);
                }
                return this.queryCommand;
            }
        }

        private void query() {
            // Sends the current query text with no user state; the result arrives later in
            // serviceOIS_Completed.
            this.serviceOIS.QueryAsync(this.Query, null);
        }

        /// <summary>
        /// The query text is kept in application settings, and the Template setter overwrites it
        /// when a template is chosen.
        /// </summary>
        public String Query {
            get {
                return Settings.Default.Query;

            }
            set {
                if (Settings.Default.Query != value) {
                    Settings.Default.Query = value;
                    OnPropertyChanged("Query");
                }
            }
        }

        #region serviceOIS.Completed

        public event Action Done;
        /// <summary>
        /// Done is raised before the result is translated, so its handlers run while QueryItems,
        /// QueryView and Filter still hold the previous result.
        /// </summary>
        void serviceOIS_Completed(DataTable arg1, object arg2) {
            if (Done != null) {
                Done();
            }
            TranslateData(arg1);
        }

        private string filter;
        public string Filter {
            get { return filter; }
            set { filter = value; }
        }

        public void TranslateData(DataTable dt) {
            // Filter is cleared first, so a result without SFE_EJENDOMSNR leaves no filter from an
            // earlier query.
            Filter = "";
            QueryItems = dt;
            // A new GridView is built for every result, since the columns follow whatever the SQL
            // returned.
            this.QueryView = new GridView();
            try {
                foreach (DataColumn dc in QueryItems.Columns) {
                    string columnname = dc.ColumnName;
                    GridViewColumn gvc = new GridViewColumn();
                    string text = columnname;
                    string display = text.Replace("_", "__"); // escape the underscore in the text
                    gvc.Header = display;
                    // The binding path is an indexer on the column name, so each cell shows that
                    // column's value from the row it is bound to.
                    gvc.DisplayMemberBinding = new System.Windows.Data.Binding("[" + text + "]");
                    this.QueryView.Columns.Add(gvc);
                }

                // A map filter is built only when the result has the SFE_EJENDOMSNR column, at
                // least one row, and the add-in has a WFS feature. In every other case, showing
                // the result on the map is disabled.
                if (this.QueryItems.Columns.Contains("SFE_EJENDOMSNR") && this.QueryItems.Rows.Count > 0 && AddIn.WfsFeature != null) {
                    // The SamletFastEjendom layer gets an OGC filter on kms:sfe_Ejendomsnummer;
                    // every other layer takes the branch below.
                    if (AddIn.WfsFeature.Name == "kms:SamletFastEjendom") {
                        Filter = "<Filter xmlns=\"http://www.opengis.net/ogc\" xmlns:ogc=\"http://www.opengis.net/ogc\">";
                        // For n rows, n - 1 Or elements are opened first. The first two
                        // comparisons close the innermost one, and each later comparison closes
                        // the next. For three values A, B and C this gives Or(Or(A, B), C). A
                        // single row gives one comparison with no Or.
                        if (this.QueryItems.Rows.Count > 1) {
                            for (int i = 1; i < this.QueryItems.Rows.Count; i++) {
                                Filter = Filter + "<ogc:Or>";
                            }
                            Filter = Filter + "<PropertyIsEqualTo><PropertyName>kms:sfe_Ejendomsnummer</PropertyName><Literal>" + QueryItems.Rows[0]["SFE_EJENDOMSNR"] + "</Literal></PropertyIsEqualTo>";
                            Filter = Filter + "<PropertyIsEqualTo><PropertyName>kms:sfe_Ejendomsnummer</PropertyName><Literal>" + QueryItems.Rows[1]["SFE_EJENDOMSNR"] + "</Literal></PropertyIsEqualTo></ogc:Or>";
                            for (int i = 2; i < this.QueryItems.Rows.Count; i++) {
                                Filter = Filter + "<PropertyIsEqualTo><PropertyName>kms:sfe_Ejendomsnummer</PropertyName><Literal>" + QueryItems.Rows[i]["SFE_EJENDOMSNR"] + "</Literal></PropertyIsEqualTo></ogc:Or>";
                            }
                        } else {
                            Filter = Filter + "<PropertyIsEqualTo><PropertyName>kms:sfe_Ejendomsnummer</PropertyName><Literal>" + QueryItems.Rows[0]["SFE_EJENDOMSNR"] + "</Literal></PropertyIsEqualTo>";
                        }
                        Filter = Filter + "</Filter>";
                    } else {
                        // Any other layer gets a Filter Encoding 2.0 filter on mat:id.lokalId; its
                        // ogc prefix is bound to the same namespace as the filter.
                        Filter = "<Filter xmlns=\"http://www.opengis.net/fes/2.0\" xmlns:ogc=\"http://www.opengis.net/fes/2.0\">";
                        // The nesting is the same as in the branch above; only the namespace and
                        // the compared value reference differ.
                        if (this.QueryItems.Rows.Count > 1) {
                            for (int i = 1; i < this.QueryItems.Rows.Count; i++) {
                                Filter = Filter + "<ogc:Or>";
                            }
                            Filter = Filter + "<PropertyIsEqualTo><ValueReference>mat:id.lokalId</ValueReference><Literal>" + QueryItems.Rows[0]["SFE_EJENDOMSNR"] + "</Literal></PropertyIsEqualTo>";
                            Filter = Filter + "<PropertyIsEqualTo><ValueReference>mat:id.lokalId</ValueReference><Literal>" + QueryItems.Rows[1]["SFE_EJENDOMSNR"] + "</Literal></PropertyIsEqualTo></ogc:Or>";
                            for (int i = 2; i < this.QueryItems.Rows.Count; i++) {
                                Filter = Filter + "<PropertyIsEqualTo><ValueReference>mat:id.lokalId</ValueReference><Literal>" + QueryItems.Rows[i]["SFE_EJENDOMSNR"] + "</Literal></PropertyIsEqualTo></ogc:Or>";
                            }
                        } else {
                            Filter = Filter + "<PropertyIsEqualTo><ValueReference>mat:id.lokalId</ValueReference><Literal>" + QueryItems.Rows[0]["SFE_EJENDOMSNR"] + "</Literal></PropertyIsEqualTo>";
                        }
                        Filter = Filter + "</Filter>";
                    }
                    VisQueryEnabled = true;
                } else {
                    VisQueryEnabled = false;
                }

                OnPropertyChanged("Filter");
                OnPropertyChanged("VisQueryEnabled");
            } catch (Exception ex) {
                AddIn.Host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
            OnPropertyChanged("QueryView");
            OnPropertyChanged("QueryItems");
        }
        #endregion

        private bool visQueryEnabled = false;
        /// <summary>
        /// Set by TranslateData to whether a map filter was built for the last result.
        /// </summary>
        public bool VisQueryEnabled {
            get { return this.visQueryEnabled; }
            set {
                if (this.visQueryEnabled != value) {
                    this.visQueryEnabled = value;
                    OnPropertyChanged("VisQueryEnabled");
                }
            }
        }
        private bool visQuery = false;

        public bool VisQuery {
            get { return this.visQuery; }
            set {
                if (this.visQuery != value) {
                    this.visQuery = value;
                    if (this.visQuery) {
                        // Turning this on sends the filter only when one was built; with an empty
                        // Filter the flag changes but nothing is fetched. Turning it off removes
                        // the drawn elements from the WFS feature.
                        if (Filter != "") {
                            this.AddIn.WfsFeature.Filter = this.Filter;
                            this.AddIn.WfsFeature.UseFilter = true;
                            this.AddIn.WfsFeature.SeparateFilter = true;
                            this.AddIn.WfsFeature.GetFeature();
                        }
                    } else {
                        this.AddIn.WfsFeature.DeleteElements();
                    }
                    OnPropertyChanged("VisQuery");
                }
            }
        }
    }
}
