/*
 * Code-behind for an address search box that queries an address web service as the user types. In
 * street mode it asks for street-name suggestions. Once one street is left or picked, that street
 * fills the box and the control switches to address mode, asking for access addresses. A single
 * address hit, or picking an address row, fetches that address and zooms the host map to its
 * point. The vej flag, the current WebClient and the pointState token are shared by the handlers
 * and decide which branch a reply takes.
 */
namespace Map.AddIn.AWS.Views
{
    using System;
    using System.IO;
    using System.Net;
    using System.Runtime.Serialization.Json;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Markup;
    using Map.AddIn.AWS.Commands;
    using Map.AddIn.AWS.Models;
    using Map.AddIn.AWS.Properties;
    using Map.AddIn.AWS.ViewModels;
    using System.Windows.Controls.Primitives;
    using Point = Map.AddIn.AWS.Models.Point;


    /// <summary>
    /// Interaction logic for UI4.xaml
    /// </summary>
    public partial class UI4 : UserControl
    {
        /// <summary>
        /// Each new request cancels the one in flight before starting; autocomplete requests then
        /// start on a fresh client.
        /// </summary>
        private WebClient wc = new WebClient();
        /// <summary>
        /// True while suggesting streets and false while suggesting addresses; clearing the text or
        /// clicking clear sets it back to true.
        /// </summary>
        private bool vej = true;
        /// <summary>
        /// Passed as user state only with single-address lookups. The completion handler compares
        /// it by reference to tell those replies from autocomplete lists, which carry no state.
        /// </summary>
        private object pointState = Guid.NewGuid();
        private object roadState = Guid.NewGuid();
        private object adressState = Guid.NewGuid();
        public UI4()
        {
            InitializeComponent();
            wc.DownloadStringCompleted += wc_DownloadStringCompleted;
            placeholder.Visibility = System.Windows.Visibility.Visible;
            tb.Focus();
        }

        void wc_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                if (!e.Cancelled)
                {
                    if (e.Error == null)
                    {
                        // Re-encodes the downloaded string as UTF-8 so the JSON
                        // serializer can read it as a stream.
                        Stream s = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(e.Result));
                        if (e.UserState == pointState)
                        {
                            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(adgangsadresse));
                            adgangsadresse ad = (adgangsadresse)ser.ReadObject(s);

                            IPoint p;
                            // The first two coordinates are taken as X and Y, then converted in
                            // place from feature to map coordinates before zooming.
                            p = new Point(ad.adgangspunkt.koordinater[0], ad.adgangspunkt.koordinater[1]);
                            AddIn.Transformation.FeatureToMap(ref p);
                            AddIn.Host.Zoom(p, 100, true);
                        }
                        else
                        {
                            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(AWS.Models.rows));
                            AWS.Models.rows vejnavne = (AWS.Models.rows)ser.ReadObject(s);
                            lv.ItemsSource = vejnavne;
                            // With one suggestion left, the control moves on without a click. In
                            // street mode the street text plus a space goes into the box and an
                            // address query starts; in address mode that address is fetched and
                            // zoomed to.
                            if (vejnavne.Count == 1)
                            {
                                if (vej)
                                {
                                    vej = false;
                                    tb.Text = vejnavne[0].tekst + " ";
                                    tb.Focus();
                                    tb.CaretIndex = tb.Text.Length;
                                    getAdgangsadresser();
                                }
                                else
                                {
                                    getAdgangsadresse(vejnavne[0].adgangsadresse.id);
                                }
                            }

                        }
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

        /// <summary>
        /// Reuses the current client with the pointState token, so its reply takes the zoom branch.
        /// </summary>
        private void getAdgangsadresse(string id)
        {
            string url = "http://dawa.aws.dk/adgangsadresser/" + id;
            wc.CancelAsync();
            wc.DownloadStringAsync(new Uri(url), pointState);
        }

        private void getAdgangsadresser()
        {
            string url = "http://dawa.aws.dk/";
            if (vej)
            {
                // tb.Text goes into the query as typed. The municipality filter is added only when
                // the setting holds a code, e.g. a code of 101 appends &kommunekode=101.
                url += "vejnavne/autocomplete?per_side=100&q=" + tb.Text;
            }
            else
            {
                url += "adgangsadresser/autocomplete?per_side=100&q=" + tb.Text;
            }
            if (!string.IsNullOrEmpty(Settings.Default.Kommune))
            {
                url += "&kommunekode=" + Settings.Default.Kommune;
            }
            wc.CancelAsync();
            // A new client for each autocomplete query, with the same handler reattached. The
            // replaced client's cancelled reply is skipped by the Cancelled check.
            wc = new WebClient();
            wc.DownloadStringCompleted += wc_DownloadStringCompleted;
            wc.DownloadStringAsync(new Uri(url));
        }

        /// <summary>
        /// Every key release starts a fresh query, navigation keys included. Errors while starting
        /// it are written to the host instead of escaping the handler.
        /// </summary>
        private void tb_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                getAdgangsadresser();
            }
            catch (Exception ex)
            {
                AddIn.Host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        private void lv_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Only a single added item acts. A row without an access address is treated as a
                // street, the same way as a single street hit.
                if (e.AddedItems.Count == 1)
                {
                    row row = (row)e.AddedItems[0];
                    if (row.adgangsadresse == null)
                    {
                        tb.Text = row.tekst + " ";
                        vej = false;
                        tb.Focus();
                        tb.CaretIndex = tb.Text.Length;
                        getAdgangsadresser();
                    }
                    else
                    {
                        getAdgangsadresse(row.adgangsadresse.id);
                    }
                }
            }
            catch (Exception ex)
            {
                AddIn.Host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

        private void tb_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Empty text shows the placeholder and returns to street mode, so the next query asks
            // for street names again.
            if (!string.IsNullOrEmpty(tb.Text))
            {
                placeholder.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                vej = true;
                placeholder.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void tb_Initialized(object sender, EventArgs e)
        {
            tb.Focus();
        }

        private void clear_Click(object sender, RoutedEventArgs e)
        {
            tb.Text = "";
            vej = true;
        }

        /// <summary>
        /// Re-runs the current query, so the municipality code read from Settings.Default.Kommune
        /// at that moment is applied.
        /// </summary>
        private void cb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            getAdgangsadresser();
        }

    }
}
