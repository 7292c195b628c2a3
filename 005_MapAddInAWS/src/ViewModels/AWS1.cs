/*
 * View model for an address search against a SOAP find-address service. The search fields read and
 * write the user-scoped values on Settings.Default. SearchCommand clears Adresser and sends one
 * asynchronous request built from those fields, and the completion handler fills Adresser and
 * Status. A Guid token ties each reply to the latest request, so only the newest search can add
 * rows. Setting SelectedRow to a result zooms the host map to that address's point.
 */
namespace Map.AddIn.AWS.ViewModels
{
    using AddIn;
    using Map.AddIn.AWS.Commands;
    using Map.AddIn.AWS.aws2.FindAddressService;
    using Map.AddIn.AWS.Models;
    using Map.AddIn.AWS.Properties;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Runtime.Serialization.Json;
    using System.Windows.Input;
    using System.Xml.Serialization;

    public class AWS1 : ViewModelBase
    {
        /// <summary>
        /// Token of the request now in flight. GetAddress replaces it before each send, and the
        /// completion handler drops any reply whose UserState differs, e.g. an answer to an earlier
        /// search that arrives after a newer one has started.
        /// </summary>
        private Guid addressState;
        private ObservableCollection<Adresse> adresser = new ObservableCollection<Adresse>();

        /// <summary>
        /// Search clears this collection in place rather than replacing it, so the setter's
        /// notification fires only when a whole new collection is assigned.
        /// </summary>
        public ObservableCollection<Adresse> Adresser
        {
            get { return adresser; }
            set
            {
                if (adresser != value)
                {
                    adresser = value;
                    OnPropertyChanged("Adresser");
                }
            }
        }


        string status;

        public string Status
        {
            get { return status; }
            set
            {
                if (status != value)
                {
                    status = value;
                    OnPropertyChanged("Status");
                }
            }
        }



        /// <summary>
        /// Vej, Husnr, Postnr, By and Kommune keep no fields of their own: they read and write
        /// Settings.Default, the same shared instance AWS4 and UI4 use. A value set through another
        /// class shows up here, but it raises no PropertyChanged on this object.
        /// </summary>
        public string Vej
        {
            get { return Settings.Default.Vejnavn; }
            set
            {
                if (Settings.Default.Vejnavn != value)
                {
                    Settings.Default.Vejnavn = value;
                    OnPropertyChanged("Vej");
                }
            }
        }

        public string Husnr
        {
            get { return Settings.Default.Husnr; }
            set
            {
                if (Settings.Default.Husnr != value)
                {
                    Settings.Default.Husnr = value;
                    OnPropertyChanged("Husnr");
                }
            }
        }

        public string Postnr
        {
            get { return Settings.Default.Postnr; }
            set
            {
                if (Settings.Default.Postnr != value)
                {
                    Settings.Default.Postnr = value;
                    OnPropertyChanged("Postnr");
                }
            }
        }

        /// <summary>
        /// By maps onto the Postdistrikt setting; GetAddress sends it as district names, not as
        /// post codes.
        /// </summary>
        public string By
        {
            get { return Settings.Default.Postdistrikt; }
            set
            {
                if (Settings.Default.Postdistrikt != value)
                {
                    Settings.Default.Postdistrikt = value;
                    OnPropertyChanged("By");
                }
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

        DelegateCommand searchCommand;
        /// <summary>
        /// Created on first read and reused afterwards, so every binding gets the same command
        /// instance.
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                if (searchCommand == null)
                {
                    searchCommand = new DelegateCommand(Search);
                }
                return searchCommand;
            }
        }

        /// <summary>
        /// Rows are cleared before the request starts, so the list stays empty until the completion
        /// handler adds the new results.
        /// </summary>
        private void Search()
        {
            this.Adresser.Clear();
            GetAddress();
        }

        /// <summary>
        /// One service proxy for the lifetime of the view model; its completed event is hooked once
        /// in the constructor, and every search goes through it.
        /// </summary>
        Map.AddIn.AWS.aws2.FindAddressService.FindAddressService findaddressservice1 = new Map.AddIn.AWS.aws2.FindAddressService.FindAddressService();

        public AWS1()
        {
            findaddressservice1.FindAddressAccessCompleted += findaddressservice1_FindAddressAccessCompleted;

            addressState = Guid.NewGuid();
        }

        Map.AddIn.AWS.Models.Adresse selectedRow;

        /// <summary>
        /// Picking a non-null row converts its X/Y in place from feature to map coordinates through
        /// FeatureToMap, then asks the host to zoom there. Clearing the selection, or assigning the
        /// same row again, zooms nowhere.
        /// </summary>
        public Map.AddIn.AWS.Models.Adresse SelectedRow
        {
            get { return selectedRow; }
            set
            {
                if (selectedRow != value)
                {
                    selectedRow = value;
                    this.OnPropertyChanged("SelectedRow");
                    if (selectedRow != null)
                    {
                        IPoint p;
                        p = new Point(selectedRow.X, selectedRow.Y);
                        AddIn.Transformation.FeatureToMap(ref p);
                        AddIn.Host.Zoom(p, 100, true);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one find-address request from the current field values. Street name and building
        /// identifier are always sent, even when empty. Three options ask for the access, postal
        /// and point parts that the completion handler reads from each result.
        /// </summary>
        private void GetAddress()
        {
            FindAddressAccessRequestType addressRequest = new FindAddressAccessRequestType();

            AddressAccessSearchType sq = new AddressAccessSearchType();

            sq.NamedStreetInput = Vej;
            sq.StreetBuildingIdentifierInput = Husnr;
            sq.StreetBuildingMaxJustification = "1";

            addressRequest.AddressAccessSearch = sq;
            List<RequestOptionType> rol = new List<RequestOptionType>();
            RequestOptionType ro0 = new RequestOptionType();
            ro0.name = "includeAddressAccess";
            ro0.Value = "true";
            rol.Add(ro0);
            RequestOptionType ro1 = new RequestOptionType();
            ro1.name = "includeAddressPostal";
            ro1.Value = "true";
            rol.Add(ro1);
            RequestOptionType ro2 = new RequestOptionType();
            ro2.name = "includeAddressPoint";
            ro2.Value = "true";
            rol.Add(ro2);
            addressRequest.RequestOptionCollection = rol.ToArray();

            // Post codes and district names share one collection. Each comma-separated entry,
            // trimmed, becomes one item whose ItemElementName says which kind it is. Example:
            // Postnr "8000, 8200" with an empty By gives two post-code items, "8000" and "8200".
            List<PostalDistrictSearchType> postaldistrictSearchCollection = new List<PostalDistrictSearchType>();
            if (!string.IsNullOrEmpty(this.Postnr))
            {
                foreach (var postnr in this.Postnr.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    PostalDistrictSearchType postaldistrictSearch = new PostalDistrictSearchType();
                    postaldistrictSearch.ItemElementName = ItemChoiceType.PostCodeIdentifierInput;
                    postaldistrictSearch.Item = postnr.Trim();
                    postaldistrictSearchCollection.Add(postaldistrictSearch);
                }
            }
            if (!string.IsNullOrEmpty(this.By))
            {
                foreach (var postnr in this.By.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    PostalDistrictSearchType postaldistrictSearch = new PostalDistrictSearchType();
                    postaldistrictSearch.ItemElementName = ItemChoiceType.DistrictNameInput;
                    postaldistrictSearch.Item = postnr.Trim();
                    postaldistrictSearchCollection.Add(postaldistrictSearch);
                }
            }

            // Kommune may hold several comma-separated municipality codes; each trimmed entry
            // becomes one search item.
            List<MunicipalitySearchType> kommuneNrSearchList = new List<MunicipalitySearchType>();
            if (!String.IsNullOrEmpty(this.Kommune))
            {
                foreach (var nr in this.Kommune.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    MunicipalitySearchType kommuneNrSearch = new MunicipalitySearchType();
                    kommuneNrSearch.MunicipalityCodeInput = nr.Trim();
                    kommuneNrSearchList.Add(kommuneNrSearch);
                }
            }
            // Collections are attached only when non-empty, so a blank field adds no filter for
            // that part rather than an empty array.
            if (kommuneNrSearchList.Count > 0)
            {
                addressRequest.MunicipalitySearchCollection = kommuneNrSearchList.ToArray();
            }
            if (postaldistrictSearchCollection.Count > 0)
            {
                addressRequest.PostalDistrictSearchCollection = postaldistrictSearchCollection.ToArray();
            }
            // Cancels the previous request by its old token before a new one is minted. The token
            // check in the completion handler also covers a reply that was already on its way.
            findaddressservice1.CancelAsync(addressState);
            addressState = Guid.NewGuid();
            findaddressservice1.FindAddressAccessAsync(addressRequest, addressState);
            // Status is set only after the request has started, so an exception from the call
            // leaves the previous status text in place.
            Status = "Finder adresse...";
        }

        /// <summary>
        /// Runs when the proxy reports completion. Replies that were cancelled or carry an older
        /// token return at once without touching Status or Adresser.
        /// </summary>
        private void findaddressservice1_FindAddressAccessCompleted(object sender, aws2.FindAddressService.FindAddressAccessCompletedEventArgs e)
        {
            if (e.Cancelled || !addressState.Equals(e.UserState))
            {
                return;
            }
            try
            {
                // Error is checked before Result, because reading Result rethrows the stored error
                // through RaiseExceptionIfNecessary.
                if (e.Error == null)
                {
                    if (e.Result != null)
                    {
                        // Each result must carry its postal, access and point parts. If one is
                        // null or a coordinate won't convert, the catch below logs it to the host.
                        // Rows already added stay, and Status keeps the text set when the request
                        // started.
                        foreach (var item in e.Result)
                        {
                            this.Adresser.Add(new Map.AddIn.AWS.Models.Adresse
                            {
                                Vejnavn = item.AddressPostal.StreetName,
                                Husnr = item.AddressPostal.StreetBuildingIdentifier,
                                Postnr = item.AddressPostal.PostCodeIdentifier,
                                Postdistrikt = item.AddressPostal.DistrictName,
                                Kommune = item.AddressPostal.MunicipalityName,
                                KommuneKode = item.AddressAccess.MunicipalityCode,
                                X = Convert.ToDouble(item.AddressPoint.GeographicPointLocation.GeographicCoordinateTuple.GeographicEastingMeasure),
                                Y = Convert.ToDouble(item.AddressPoint.GeographicPointLocation.GeographicCoordinateTuple.GeographicNorthingMeasure)
                            });
                        }
                        // Only a length above 1 picks the plural text. One result and an empty
                        // array both use the singular form, so 0 is shown with the singular
                        // wording.
                        if (e.Result.Length > 1)
                        {
                            Status = e.Result.Length + " adresser fundet";
                        }
                        else
                        {
                            Status = e.Result.Length + " adresse fundet";
                        }
                    }
                    else
                    {
                        Status = "Adresse ikke fundet";
                    }
                }
                else
                {
                    Status = e.Error.Message;
                }
            }
            catch (Exception ex)
            {
                AddIn.Host.WriteMessage(ex.Message, ex.StackTrace, MessagePriority.High);
            }
        }

    }
}
