/*
 * Main view model for the add-in UI. It loads style rows from an XML configuration file named by a
 * host variable and wraps each row in a StyleViewModel. The default view of the style list is
 * sorted by Order. Create starts a flood run for every style. Export uses a BackgroundWorker to
 * write each style's recorded areas into a spreadsheet and reports progress as it goes. Level and
 * ExcelFile are kept in user settings, which the view saves when it unloads.
 */
using System;
using System.IO;
using System.Windows.Input;
using Map.AddIn.Arealer.Commands;
using Map.AddIn.Arealer.Models;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.ComponentModel;
using System.Windows.Threading;

namespace Map.AddIn.Arealer.ViewModels
{
    public class UiViewModel : ViewModelBase
    {
        private DelegateCommand createCommand;
        private DelegateCommand exportCommand;
        private DelegateCommand saveCommand;
        private DelegateCommand addCommand;
        /// <summary>
        /// A single worker handles all exports; Export ignores a request while it is busy.
        /// </summary>
        BackgroundWorker bw = new BackgroundWorker();
        private string configFile;
        /// <summary>
        /// Holds the configuration data; it is null when loading did not happen or failed.
        /// </summary>
        private DataSetConfiguration ds;


        private Dispatcher currentDispatcher;

        /// <summary>
        /// Loads styles from the file named by the host variable; if it is unset or cannot be read,
        /// no data set exists and Save and Add do nothing.
        /// </summary>
        public UiViewModel()
        {
            try
            {
                styles = new ObservableCollection<StyleViewModel>();
                // The sort applies to the default view, not to the collection, so styles appended
                // by Add still appear in Order position.
                CollectionViewSource.GetDefaultView(this.Styles).SortDescriptions.Add(new SortDescription("Order", ListSortDirection.Ascending));
                currentDispatcher = Dispatcher.CurrentDispatcher;
                bw.WorkerReportsProgress = true;
                bw.ProgressChanged += bw_ProgressChanged;
                bw.DoWork += bw_DoWork;
                bw.RunWorkerCompleted += bw_RunWorkerCompleted;
                configFile = AddIn.Host.ReadVariable("ADDINDK_AREALER_CONFIG");
                if (string.IsNullOrEmpty(configFile))
                {
                    AddIn.Host.WriteMessage("Konfigurationsfil ikke angivet", "Variablen ADDIN_AREALER_CONFIG skal pege på konfigurationsfil!", MessagePriority.High);
                }
                else
                {
                    ds = new DataSetConfiguration();
                    // A missing file is created by writing the empty data set first, so the
                    // ReadXml that follows always finds a file.
                    if (!File.Exists(configFile))
                        ds.WriteXml(configFile);
                    ds.ReadXml(configFile);
                    foreach (var row in ds.Style)
                    {
                        this.Styles.Add(new StyleViewModel(row, this));
                    }
                }

            }
            catch (Exception ex)
            {
                // Styles added before the failure stay in the list, even though they have no data
                // set to save into.
                ds = null;
                AddIn.Host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                    saveCommand = new DelegateCommand(this.Save);
                return saveCommand;
            }
        }

        private void Save()
        {
            if (ds == null)
                return;
            // Writes the whole data set back to the same file it was loaded from.
            ds.WriteXml(configFile);
        }

        public ICommand AddCommand
        {
            get
            {
                if (addCommand == null)
                    addCommand = new DelegateCommand(this.Add);
                return addCommand;
            }
        }

        private void Add()
        {
            if (ds == null)
                return;
            // The row gets the default name "New" and is added to the table before it is wrapped,
            // so it is included in the next Save.
            DataSetConfiguration.StyleRow styleRow = ds.Style.NewStyleRow();
            styleRow.Name = "New";
            ds.Style.AddStyleRow(styleRow);
            styles.Add(new StyleViewModel(styleRow, this));
            OnPropertyChanged("Styles");
        }

        public ICommand CreateCommand
        {
            get
            {
                if (createCommand == null)
                    createCommand = new DelegateCommand(this.Create);
                return createCommand;
            }
        }

        /// <summary>
        /// Each Flood only scans and queues its batches, so Create returns before any area exists;
        /// the batches of different styles then run through the dispatcher queue.
        /// </summary>
        private void Create()
        {
            foreach (StyleViewModel row in Styles)
            {
                row.Flood();
            }
        }

        private ObservableCollection<StyleViewModel> styles;
        public ObservableCollection<StyleViewModel> Styles
        {
            get { return styles; }
        }
        public ICommand ExportCommand
        {
            get
            {
                if (exportCommand == null)
                    exportCommand = new DelegateCommand(this.Export);
                return exportCommand;
            }
        }
        private void Export()
        {
            if (bw.IsBusy)
                return;
            bw.RunWorkerAsync();
        }

        public string Level
        {
            get { return Map.AddIn.Arealer.Properties.Settings.Default.Level; }
            set
            {
                Map.AddIn.Arealer.Properties.Settings.Default.Level = value;
                OnPropertyChanged("Level");
            }
        }
        public string ExcelFile
        {
            get { return Map.AddIn.Arealer.Properties.Settings.Default.ExcelFile; }
            set
            {
                Map.AddIn.Arealer.Properties.Settings.Default.ExcelFile = value;
                OnPropertyChanged("ExcelFile");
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
        /// Runs on the worker thread. Column 1 holds a style name, then one row per area with its
        /// name and area. Two styles with 2 and 1 areas fill rows 1–5. The first loop counts all
        /// areas for the percentage: the first of 3 reports 33.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            CreateExcelDoc excel = new CreateExcelDoc();
            excel.visible = false;
            try
            {
                int current = 1;
                int c = 0;
                int count = 0;
                foreach (StyleViewModel style in this.Styles)
                {
                    count = count + style.Arealer.Count;
                }
                foreach (StyleViewModel style in this.Styles)
                {
                    excel.AddText(current, 1, style.Name);
                    current++;
                    foreach (Areal areal in style.Arealer)
                    {
                        excel.AddText(current, 1, areal.Name);
                        excel.AddText(current, 2, areal.Area);
                        current++;
                        c++;
                        int percent = (int)(((float)c / (float)count) * 100);
                        bw.ReportProgress(percent);
                    }
                }
            }
            finally
            {
                // The workbook is shown even when writing failed part way.
                excel.visible = true;
            }
        }

        /// <summary>
        /// Exceptions thrown in bw_DoWork arrive here as e.Error.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                AddIn.Host.WriteMessage(e.Error.Message, e.Error.StackTrace, MessagePriority.High);
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Scales the worker percentage to the 0–1 range, so 33 becomes 0.33.
            this.Progress = e.ProgressPercentage / 100.0;
        }
    }
}
