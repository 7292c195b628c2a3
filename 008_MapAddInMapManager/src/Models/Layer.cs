using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Map.AddIn.MapManager.Models
{
    /// <summary>
    /// A configured layer and its features. Turning the layer on or off turns all its features on
    /// or off.
    /// </summary>
    public class Layer : INotifyPropertyChanged
    {
        private bool? isChecked = false;

        public event PropertyChangedEventHandler PropertyChanged;

        public Layer(DataSetConfig.LayerRow row)
        {
            Name = row.Name;
            SortOrder = row.Table.Rows.IndexOf(row);
            Features = new ObservableCollection<Feature>(row.GetFeatureRows().Select(f => new Feature(f)));
        }

        public string Name { get; }
        public int SortOrder { get; }
        public ObservableCollection<Feature> Features { get; }

        public bool? Checked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                if (value.HasValue)
                {
                    foreach (Feature feature in Features)
                    {
                        feature.Checked = value.Value;
                    }
                }
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Checked"));
            }
        }

        /// <summary>
        /// Reloads the features that are on, for the current view.
        /// </summary>
        public void Refresh()
        {
            foreach (Feature feature in Features)
            {
                feature.Refresh();
            }
        }

        public void Save()
        {
            foreach (Feature feature in Features)
            {
                feature.Save();
            }
        }
    }
}
