/*
 * A three-step cascading search. Creating the control downloads the municipalities. Choosing a
 * municipality downloads its cadastral districts, and choosing a district downloads its parcel
 * numbers. Choosing a parcel converts its bounding-box corners with AddIn.Transformation and zooms
 * the host to them. Each download is a WebClient string request whose completion handler
 * deserializes the JSON into the Data.cs types, binds a sorted list to the next combo box and
 * reports a count or an error through AddIn.Host.WriteMessage. AddIn.Initialize must have run
 * first, since the constructor reads AddIn.Host.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;
using System.Net;
using System.Net.NetworkInformation;
using Map.AddIn.MatrikelSøgning.ServiceGEO;
using System.ServiceModel;
using System.Windows.Threading;

namespace Map.AddIn.MatrikelSøgning
{
    public partial class UI : UserControl
    {
        private const string epsg = "EPSG:25832";

        /// <summary>
        /// The district and parcel clients are replaced on every selection. Their handlers
        /// therefore compare sender with the current field, so a late reply from an older client is
        /// dropped.
        /// </summary>
        WebClient clientKommuner = new WebClient();
        WebClient clientEjerlav = new WebClient();
        WebClient clientMatrikel = new WebClient();

        /// <summary>
        /// Read once from host variables. They are percent-escaped into each district and parcel
        /// query, and a missing value becomes an empty string.
        /// </summary>
        string login;
        string password;
        object UserStateMunicipality;
        object UserStateCadastalDistrict;
        object UserStateLandRegistry;
        object UserStateLandRegistryInformation;

        IGeoKeysFacadeService iGeoKeysFacadeService1;
     
        public UI()
        {
            // Handlers are attached before GetMunicipality starts the first request, so its reply
            // cannot be missed.
            InitializeComponent();

            // The replies are UTF-8 JSON, and all three handlers turn the text back into bytes with
            // this client's encoding.
            clientKommuner.Encoding = Encoding.UTF8;
            clientKommuner.DownloadStringCompleted += new DownloadStringCompletedEventHandler(clientKommuner_DownloadStringCompleted);
            clientEjerlav.DownloadStringCompleted += new DownloadStringCompletedEventHandler(clientEjerlav_DownloadStringCompleted);
            clientMatrikel.DownloadStringCompleted += new DownloadStringCompletedEventHandler(clientMatrikel_DownloadStringCompleted);

            login = AddIn.Host.ReadVariable("KMS_USERNAME");
            password = AddIn.Host.ReadVariable("KMS_PASSWORD");

            GetMunicipality();
        }

        //Munisipality
        public void GetMunicipality()
        {
            string message = "Henter kommuner, vent venligst...";
            comboBoxKommune.Text = message;
            AddIn.Host.WriteMessage(message, "", MessagePriority.Low);
            comboBoxKommune.DataContext = null;
            comboBoxEjerlav.DataContext = null;
            comboBoxMatrikel.DataContext = null;

            // Any pending municipality request is cancelled first. Its reply then arrives with
            // Cancelled set, and the handler ignores it.
            clientKommuner.CancelAsync();
            clientKommuner.DownloadStringAsync(new Uri("https://api.dataforsyningen.dk/kommuner"));
        }
        void clientKommuner_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            
                // Reading e.Result throws when the request failed or was cancelled, so both checks
                // must come first. Errors here are reported at High priority, the district and
                // parcel handlers use Medium.
                if (e.Error == null)
                {
                    if (!e.Cancelled)
                    {
                        Stream s = new MemoryStream(clientKommuner.Encoding.GetBytes(e.Result));
                        DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Kommuner));
                        Kommuner kommuner = (Kommuner)serializer.ReadObject(s);

                        comboBoxKommune.Text = "--Vælg kommune--";
                        // Sorting by Navn orders the list by name; the message then gives the
                        // unsorted count, for example "3 Kommuner hentet" when three come back.
                        comboBoxKommune.ItemsSource = kommuner.OrderBy(k => k.Navn);
                        AddIn.Host.WriteMessage(kommuner.Count.ToString() + " Kommuner hentet", "", MessagePriority.Low);
                    }
                }
                else
                {
                    AddIn.Host.WriteMessage(e.Error.Message, "", MessagePriority.High);
                }
        }

        //Ejerlav
        void clientEjerlav_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            
                if (e.Error == null)
                {
                    // An error from a replaced client is still reported by the else branch, but
                    // its successful reply is skipped.
                    if (!e.Cancelled && sender == clientEjerlav)
                    {
                        Stream s = new MemoryStream(clientKommuner.Encoding.GetBytes(e.Result));
                        DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Ejerlav));
                        Ejerlav ejerlav = (Ejerlav)serializer.ReadObject(s);

                        comboBoxEjerlav.Text = "--Vælg ejerlav--";
                        // Binds the properties objects rather than the features, which is why
                        // comboBoxEjerlav_SelectionChanged casts its selection to
                        // FeatureProperties.
                        comboBoxEjerlav.ItemsSource = ejerlav.Features.OrderBy(k => k.Properties.Navn).Select(k => k.Properties);
                        AddIn.Host.WriteMessage(ejerlav.Features.Length.ToString() + " Ejerlav hentet", "", MessagePriority.Low);
                    }
                }
                else
                {
                    AddIn.Host.WriteMessage(e.Error.Message, "", MessagePriority.Medium);
                }
            
        }

        //Matrikel
        void clientMatrikel_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
           
                if (e.Error == null)
                {
                    if (!e.Cancelled && sender == clientMatrikel)
                    {
                        Stream s = new MemoryStream(clientKommuner.Encoding.GetBytes(e.Result));
                        DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Matrikel));
                        Matrikel matrikel = (Matrikel)serializer.ReadObject(s);

                        comboBoxMatrikel.Text = "--Vælg matrikel--";
                        // Whole features are bound because the parcel handler needs Bbox.
                        // Matrikelnr is text, so the order is by string: "10" sorts before "2".
                        comboBoxMatrikel.ItemsSource = matrikel.Features.OrderBy(k => k.Properties.Matrikelnr);
                        AddIn.Host.WriteMessage(matrikel.Features.Length.ToString() + " Matrikler hentet", "", MessagePriority.Low);
                    }
                }
                else
                {
                    AddIn.Host.WriteMessage(e.Error.Message, "", MessagePriority.Medium);
                }
            
        }

        //Kommune valgt
        private void comboBoxKommune_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when nothing is chosen, and no request is sent then.
            if (comboBoxKommune.SelectedIndex != -1)
            {
                comboBoxEjerlav.DataContext = null;
                comboBoxMatrikel.DataContext = null;
                Kommune kommune = comboBoxKommune.SelectedItem as Kommune;
                comboBoxEjerlav.Text = "Henter ejerlav, vent venligst...";
                clientEjerlav.CancelAsync();
                // A new client, with its handler attached again, serves each selection; the
                // cancelled one stays subscribed, and the sender check filters it out.
                clientEjerlav = new WebClient();
                clientEjerlav.DownloadStringCompleted += new DownloadStringCompletedEventHandler(clientEjerlav_DownloadStringCompleted);
                // hits=10000 sets the number of results requested. The municipality Kode is
                // appended as given, while the credentials are escaped.
                clientEjerlav.DownloadStringAsync(new Uri("https://api.dataforsyningen.dk/RestGeokeys_v2?hits=10000&method=ejerlav&komkode=" + kommune.Kode + "&login=" + Uri.EscapeDataString(login ?? "") + "&password=" + Uri.EscapeDataString(password ?? "")));
            }
        }

        //EJERLAV valgt
        private void comboBoxEjerlav_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
             if (comboBoxEjerlav.SelectedIndex != -1)
             {
             comboBoxMatrikel.DataContext = null;
             comboBoxMatrikel.Text = "Henter matrikelnumre, vent venligst...";
             // The as cast yields null if the item is not FeatureProperties, and the next
             // statement's use of ejerlav.Kode would then throw.
             FeatureProperties ejerlav = comboBoxEjerlav.SelectedItem as FeatureProperties;
             clientMatrikel.CancelAsync();
             clientMatrikel = new WebClient();
             clientMatrikel.DownloadStringCompleted += new DownloadStringCompletedEventHandler(clientMatrikel_DownloadStringCompleted);
             clientMatrikel.DownloadStringAsync(new Uri("https://api.dataforsyningen.dk/RestGeokeys_v2?hits=10000&method=matrikelnr&ejkode=" + ejerlav.Kode + "&login=" + Uri.EscapeDataString(login ?? "") + "&password=" + Uri.EscapeDataString(password ?? "")));
             }
           
        }

        //Matrikel valgt
        private void comboBoxMatrikel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboBoxMatrikel.SelectedIndex != -1)
            {
                // A direct cast, so any item that is not a MatrikelFeature throws
                // InvalidCastException.
                MatrikelFeature matrikel = (MatrikelFeature)comboBoxMatrikel.SelectedItem;

                // Both corners start in the feature coordinate system of the service reply.
                IPoint p1 = new Map.AddIn.MatrikelSøgning.Point(matrikel.Bbox[0], matrikel.Bbox[1]);
                IPoint p2 = new Map.AddIn.MatrikelSøgning.Point(matrikel.Bbox[2], matrikel.Bbox[3]);

                // Relies on AddIn.SetTransformation having found a transformation. Each corner is
                // passed by ref, so the call may replace p1 and p2 with converted points before
                // the zoom.
                AddIn.Transformation.FeatureToMap(ref p1);
                AddIn.Transformation.FeatureToMap(ref p2);

                AddIn.Host.Zoom(p1, p2);
            }

           
        }
    }
}
