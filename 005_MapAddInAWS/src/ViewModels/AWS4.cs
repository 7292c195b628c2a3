/*
 * View model that loads the municipality list once at construction and exposes two persisted
 * settings through Settings.Default. One is the municipality code shared with the search views;
 * the other is a map zoom factor. ZoomProcent shows Zoom as a whole percentage and parses typed
 * text back into it, using a fixed number format so the result does not depend on the machine
 * culture.
 */
namespace Map.AddIn.AWS.ViewModels
{
    using Map.AddIn.AWS.Commands;
    using Map.AddIn.AWS.Models;
    using Map.AddIn.AWS.Properties;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using System.Windows;
    using System.Windows.Data;
    using System.Xml.Serialization;

    public class AWS4 : ViewModelBase
    {
        public ObservableCollection<kommune> Kommuner { get; set; }

        /// <summary>
        /// Fixed format with '.' as decimal and ',' as group separator, used both to print and to
        /// parse ZoomProcent.
        /// </summary>
        NumberFormatInfo nfi = new NumberFormatInfo();
        WebClient wc = new WebClient();
        public AWS4()
        {
            nfi.NumberDecimalSeparator = ".";
            nfi.NumberGroupSeparator = ",";

            wc.Encoding = Encoding.UTF8;
            wc.DownloadStringCompleted += wc_DownloadStringCompleted;
            // The request starts in the constructor, and Kommuner stays null until the reply
            // arrives and raises its change.
            wc.DownloadStringAsync(new Uri("http://dawa.aws.dk/kommuner"));
        }

        void wc_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                if (!e.Cancelled)
                {
                    if (e.Error == null)
                    {
                        Stream s = new MemoryStream(wc.Encoding.GetBytes(e.Result));
                        DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(kommuner));
                        Kommuner = new ObservableCollection<kommune>((kommuner)ser.ReadObject(s));
                        // Extra first entry with an empty code. An empty Settings.Default.Kommune
                        // makes UI4 and AWS1 add no municipality filter.
                        Kommuner.Insert(0, new kommune { kode = "", navn = "-- Ingen filtrering --" });

                        ICollectionView view = CollectionViewSource.GetDefaultView(Kommuner);
                        // Sorts the default view, not the collection itself. Bindings show names
                        // ascending, while index 0 of Kommuner is still the inserted entry.
                        view.SortDescriptions.Add(new SortDescription("navn", ListSortDirection.Ascending));
                        view.Refresh();

                        OnPropertyChanged("Kommuner");
                    }
                    else
                    {
                        AddIn.Host.WriteMessage(e.Error.Message, "", MessagePriority.High);
                    }
                }
            }
            catch (Exception ex)
            {
                AddIn.Host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }


        public string Kommune
        {
            get { return Settings.Default.Kommune; }
            set
            {
                if (Settings.Default.Kommune != value)
                {
                    Settings.Default.Kommune = value;
                    OnPropertyChanged("Kommune");
                }
            }
        }


        public double Zoom
        {
            get
            {
                OnPropertyChanged("ZoomProcent");
                return Settings.Default.Zoom;
            }
            set
            {
                if (Settings.Default.Zoom != value)
                {
                    Settings.Default.Zoom = value;
                    OnPropertyChanged("Zoom");
                }
            }
        }


        public string ZoomProcent
        {
            // Example: Zoom 1.25 prints "125%"; F0 rounds, so 0.333 prints "33%".
            get { return (Settings.Default.Zoom * 100).ToString("F0", nfi) + "%"; }
            set
            {
                // Strips every '%' and then parses: "150%" sets Zoom to 1.5, and "1,500" is read
                // as 1500 because group separators are allowed. Text that won't parse leaves Zoom
                // as it was, and the change raised below makes the box show the stored value
                // again.
                string za = value.Replace("%", "");
                double data = 1;
                if (double.TryParse(za, NumberStyles.Number, nfi, out data))
                {
                    this.Zoom = data / 100;
                }
                OnPropertyChanged("ZoomProcent");
            }
        }
    }
}
