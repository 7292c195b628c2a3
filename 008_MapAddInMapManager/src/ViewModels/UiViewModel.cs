/*
 * Loads layer and feature definitions from an XML config file into the shared ConfigDAL dataset
 * and wraps each layer row in a Layer. The layers are exposed as a collection sorted by SortOrder.
 * Rasters already in the host's active model are then matched to features by layer name and file
 * path, and matching layers are checked. Host refreshes are passed on to each layer, the save
 * command saves every layer, and the configure command shows a dialog and then reloads the same
 * file. The pixel size options pass straight through to the user settings.
 */
using System.Windows;
using System.IO;
using System.Collections.ObjectModel;
using Map.AddIn.MapManager.Models;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using Map.AddIn.MapManager.Commands;
using System;
using Map.AddIn;

namespace Map.AddIn.MapManager.ViewModels
{
    /// <summary>
    /// Hoved view model for UI som binder datakilden til de enkelte visualiseringselementer
    /// Afhænger af klasserne og viewmodelbase
    /// </summary>
    public class UiViewModel : ViewModelBase
    {
        public ObservableCollection<Layer> Layers { get; set; }
        public UiViewModel()
        {
            Layers = new ObservableCollection<Layer>();
            AddIn.Host.Refreshed += Host_Refreshed;
            ConfigFile = AddIn.Host.ReadVariable("ADDINDK_ORTOFOTO_CONFIG");
            // An empty value stops here with Layers empty. ConfigFile stays empty, so a later
            // Configure reloads nothing because File.Exists returns false for it.
            if (ConfigFile == "")
            {
                AddIn.Host.WriteMessage("ADDINDK_ORTOFOTO_CONFIG er ikke defineret", "", MessagePriority.High);
                return;
            }
            ReadConfig(ConfigFile);
        }

        void Host_Refreshed(object sender, RefreshedEventArgs e)
        {
            foreach (Layer l in Layers)
            {
                l.Refresh();
            }
        }

        public bool UsePixelSize
        {
            get
            {
                return Properties.Settings.Default.UsePixelSize;
            }
            set
            {
                // Notifies only when the value actually changes.
                if (Properties.Settings.Default.UsePixelSize != value)
                {
                    Properties.Settings.Default.UsePixelSize = value;
                    OnPropertyChanged("UsePixelSize");
                }
            }
        }
        public double PixelSize
        {
            get
            {
                return Properties.Settings.Default.PixelSize;
            }
            set
            {
                if (Properties.Settings.Default.PixelSize != value)
                {
                    Properties.Settings.Default.PixelSize = value;
                    OnPropertyChanged("PixelSize");
                }
            }
        }

        public void ReadConfig(string configFile)
        {
            if (File.Exists(configFile))
            {
                Layers.Clear();
                // The singleton dataset is cleared before reading, so rows from an earlier load
                // don't stay alongside the new ones.
                ConfigDAL.Instance.DS.Clear();
                ConfigDAL.Instance.DS.ReadXml(configFile);
                foreach (DataSetConfig.LayerRow lr in ConfigDAL.Instance.DS.Layer)
                {
                    Layer l = new Layer(lr);
                    Layers.Add(l);
                    // Each layer's features are shown sorted ascending by their SortOrder
                    // property.
                    ICollectionView layerView = CollectionViewSource.GetDefaultView(l.Features);
                    layerView.SortDescriptions.Add(new SortDescription("SortOrder", ListSortDirection.Ascending));
                    layerView.Refresh();
                }

                // A raster matches when its Description equals the layer Name and its File equals
                // a feature's FeaturePath. For example, a raster with Description "Roads" and File
                // "r.tif" is attached to feature "r.tif" of layer "Roads", and that layer is
                // checked.
                foreach (IRaster r in AddIn.Host.ActiveModel.Rasters)
                {
                    foreach (Layer l in Layers)
                    {
                        // Reset for each layer, so one layer's match never checks another.
                        bool found = false;
                        if (l.Name == r.Description)
                        {
                            foreach (Feature f in l.Features)
                            {
                                if (f.FeaturePath == r.File)
                                {
                                    found = true;
                                    f.AddRaster(r);
                                }
                            }
                        }
                        if (found)
                        {
                            l.Checked = true;
                        }
                    }
                }
            }
            // Runs even when the file is missing, sorting the layer list by SortOrder.
            ICollectionView view = CollectionViewSource.GetDefaultView(Layers);
            view.SortDescriptions.Add(new SortDescription("SortOrder", ListSortDirection.Ascending));
            view.Refresh();
        }
        private DelegateCommand saveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    // Created on first access and reused afterwards.
                    saveCommand = new DelegateCommand(Save);
                }
                return saveCommand;
            }
        }
        private void Save()
        {
            foreach (var layer in Layers)
            {
                layer.Save();
            }
        }

        //Configure command - opens a config dialog and reloads the configuration afterwards.
        private DelegateCommand configureCommand;
        private String ConfigFile;
        public ICommand ConfigureCommand
        {
            get
            {
                if (configureCommand == null)
                {
                    configureCommand = new DelegateCommand(Configure);
                }
                return configureCommand;
            }
        }
        private void Configure()
        {
            FormConfig f = new FormConfig();
            f.ShowDialog();
            // ShowDialog blocks until the dialog closes, so the reload happens only afterwards. It
            // uses the path read in the constructor.
            ReadConfig(ConfigFile);
        }

    }
}
