namespace Map.AddIn.MatrikelSøgning.ServiceGEO {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Schema;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="geokeysSoapBinding", Namespace="http://kortforsyningen.kms.dk/")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(StreetWPVO))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(AddressCompleteVO))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(PlaceCategoryVO))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(RealPropertyVO))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(ParishVO))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(PlaceVO))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(MunicipalityVO))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(CadastralDistrictVO))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(AddressPostalExtendedVO))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(NearestAddressVO))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(AddressSpecificVO))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(DistrictVO))]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(StreetVO))]
    public class IGeoKeysFacadeService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getStreetOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDistrictOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAddressAccessOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAddressSpecificOperationCompleted;
        
        private System.Threading.SendOrPostCallback getMultipleAddressPostalLocationOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAddressPostalOperationCompleted;
        
        private System.Threading.SendOrPostCallback getNearestAddressOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAddressPostalExtendedOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCadastralDistrictInMunicipalityOperationCompleted;
        
        private System.Threading.SendOrPostCallback getCadastralDistrictOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLandRegistryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLandRegistryInformationOperationCompleted;
        
        private System.Threading.SendOrPostCallback getMunicipalityOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPlaceOperationCompleted;
        
        private System.Threading.SendOrPostCallback getParishOperationCompleted;
        
        private System.Threading.SendOrPostCallback getLandRegistryWithinBBoxOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRealPropertyByLandRegistryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getRealPropertyExtentByLandRegistryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getValuationPropertyOperationCompleted;
        
        private System.Threading.SendOrPostCallback getValuationPropertyExtentOperationCompleted;
        
        private System.Threading.SendOrPostCallback getValuationPropertyByLandRegistryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getValuationPropertyExtentByLandRegistryOperationCompleted;
        
        private System.Threading.SendOrPostCallback getStreetInMunicipalityOperationCompleted;
        
        private System.Threading.SendOrPostCallback getSingleAddressAccessOperationCompleted;
        
        private System.Threading.SendOrPostCallback getPlaceCategoriesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAddressCompleteByAddressPostalOperationCompleted;
        
        private System.Threading.SendOrPostCallback getAddressCompleteByAddressAccessOperationCompleted;
        
        private System.Threading.SendOrPostCallback getDistrictNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback getStreetWPOperationCompleted;
        
        private System.Threading.SendOrPostCallback getStreetWPInMunicipalityOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public IGeoKeysFacadeService() {
            this.Url = global::Map.AddIn.MatrikelSøgning.Properties.Settings.Default.Map_AddIn_MatrikelSøgning_ServiceGEO_IGeoKeysFacadeService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public event getStreetCompletedEventHandler getStreetCompleted;
        
        public event getDistrictCompletedEventHandler getDistrictCompleted;
        
        public event getAddressAccessCompletedEventHandler getAddressAccessCompleted;
        
        public event getAddressSpecificCompletedEventHandler getAddressSpecificCompleted;
        
        public event getMultipleAddressPostalLocationCompletedEventHandler getMultipleAddressPostalLocationCompleted;
        
        public event getAddressPostalCompletedEventHandler getAddressPostalCompleted;
        
        public event getNearestAddressCompletedEventHandler getNearestAddressCompleted;
        
        public event getAddressPostalExtendedCompletedEventHandler getAddressPostalExtendedCompleted;
        
        public event getCadastralDistrictInMunicipalityCompletedEventHandler getCadastralDistrictInMunicipalityCompleted;
        
        public event getCadastralDistrictCompletedEventHandler getCadastralDistrictCompleted;
        
        public event getLandRegistryCompletedEventHandler getLandRegistryCompleted;
        
        public event getLandRegistryInformationCompletedEventHandler getLandRegistryInformationCompleted;
        
        public event getMunicipalityCompletedEventHandler getMunicipalityCompleted;
        
        public event getPlaceCompletedEventHandler getPlaceCompleted;
        
        public event getParishCompletedEventHandler getParishCompleted;
        
        public event getLandRegistryWithinBBoxCompletedEventHandler getLandRegistryWithinBBoxCompleted;
        
        public event getRealPropertyByLandRegistryCompletedEventHandler getRealPropertyByLandRegistryCompleted;
        
        public event getRealPropertyExtentByLandRegistryCompletedEventHandler getRealPropertyExtentByLandRegistryCompleted;
        
        public event getValuationPropertyCompletedEventHandler getValuationPropertyCompleted;
        
        public event getValuationPropertyExtentCompletedEventHandler getValuationPropertyExtentCompleted;
        
        public event getValuationPropertyByLandRegistryCompletedEventHandler getValuationPropertyByLandRegistryCompleted;
        
        public event getValuationPropertyExtentByLandRegistryCompletedEventHandler getValuationPropertyExtentByLandRegistryCompleted;
        
        public event getStreetInMunicipalityCompletedEventHandler getStreetInMunicipalityCompleted;
        
        public event getSingleAddressAccessCompletedEventHandler getSingleAddressAccessCompleted;
        
        public event getPlaceCategoriesCompletedEventHandler getPlaceCategoriesCompleted;
        
        public event getAddressCompleteByAddressPostalCompletedEventHandler getAddressCompleteByAddressPostalCompleted;
        
        public event getAddressCompleteByAddressAccessCompletedEventHandler getAddressCompleteByAddressAccessCompleted;
        
        public event getDistrictNameCompletedEventHandler getDistrictNameCompleted;
        
        public event getStreetWPCompletedEventHandler getStreetWPCompleted;
        
        public event getStreetWPInMunicipalityCompletedEventHandler getStreetWPInMunicipalityCompleted;
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getStreetReturn")]
        public StreetVO[] getStreet(string partialStreetName, string municipalityCode, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getStreet", new object[] {
                        partialStreetName,
                        municipalityCode,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((StreetVO[])(results[0]));
        }
        
        public void getStreetAsync(string partialStreetName, string municipalityCode, string spatialReferenceSystem, string login, string password) {
            this.getStreetAsync(partialStreetName, municipalityCode, spatialReferenceSystem, login, password, null);
        }
        
        public void getStreetAsync(string partialStreetName, string municipalityCode, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getStreetOperationCompleted == null)) {
                this.getStreetOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetStreetOperationCompleted);
            }
            this.InvokeAsync("getStreet", new object[] {
                        partialStreetName,
                        municipalityCode,
                        spatialReferenceSystem,
                        login,
                        password}, this.getStreetOperationCompleted, userState);
        }
        
        private void OngetStreetOperationCompleted(object arg) {
            if ((!(this.getStreetCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getStreetCompleted(this, new getStreetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDistrictReturn")]
        public DistrictVO[] getDistrict(string partialDistrictName, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getDistrict", new object[] {
                        partialDistrictName,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((DistrictVO[])(results[0]));
        }
        
        public void getDistrictAsync(string partialDistrictName, string spatialReferenceSystem, string login, string password) {
            this.getDistrictAsync(partialDistrictName, spatialReferenceSystem, login, password, null);
        }
        
        public void getDistrictAsync(string partialDistrictName, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getDistrictOperationCompleted == null)) {
                this.getDistrictOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDistrictOperationCompleted);
            }
            this.InvokeAsync("getDistrict", new object[] {
                        partialDistrictName,
                        spatialReferenceSystem,
                        login,
                        password}, this.getDistrictOperationCompleted, userState);
        }
        
        private void OngetDistrictOperationCompleted(object arg) {
            if ((!(this.getDistrictCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDistrictCompleted(this, new getDistrictCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAddressAccessReturn")]
        public AddressAccessVO[] getAddressAccess(string streetCode, string municipalityCode, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getAddressAccess", new object[] {
                        streetCode,
                        municipalityCode,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((AddressAccessVO[])(results[0]));
        }
        
        public void getAddressAccessAsync(string streetCode, string municipalityCode, string spatialReferenceSystem, string login, string password) {
            this.getAddressAccessAsync(streetCode, municipalityCode, spatialReferenceSystem, login, password, null);
        }
        
        public void getAddressAccessAsync(string streetCode, string municipalityCode, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getAddressAccessOperationCompleted == null)) {
                this.getAddressAccessOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAddressAccessOperationCompleted);
            }
            this.InvokeAsync("getAddressAccess", new object[] {
                        streetCode,
                        municipalityCode,
                        spatialReferenceSystem,
                        login,
                        password}, this.getAddressAccessOperationCompleted, userState);
        }
        
        private void OngetAddressAccessOperationCompleted(object arg) {
            if ((!(this.getAddressAccessCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAddressAccessCompleted(this, new getAddressAccessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAddressSpecificReturn")]
        public AddressSpecificVO[] getAddressSpecific(string streetCode, string municipalityCode, string streetBuildingIdentifier, string login, string password) {
            object[] results = this.Invoke("getAddressSpecific", new object[] {
                        streetCode,
                        municipalityCode,
                        streetBuildingIdentifier,
                        login,
                        password});
            return ((AddressSpecificVO[])(results[0]));
        }
        
        public void getAddressSpecificAsync(string streetCode, string municipalityCode, string streetBuildingIdentifier, string login, string password) {
            this.getAddressSpecificAsync(streetCode, municipalityCode, streetBuildingIdentifier, login, password, null);
        }
        
        public void getAddressSpecificAsync(string streetCode, string municipalityCode, string streetBuildingIdentifier, string login, string password, object userState) {
            if ((this.getAddressSpecificOperationCompleted == null)) {
                this.getAddressSpecificOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAddressSpecificOperationCompleted);
            }
            this.InvokeAsync("getAddressSpecific", new object[] {
                        streetCode,
                        municipalityCode,
                        streetBuildingIdentifier,
                        login,
                        password}, this.getAddressSpecificOperationCompleted, userState);
        }
        
        private void OngetAddressSpecificOperationCompleted(object arg) {
            if ((!(this.getAddressSpecificCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAddressSpecificCompleted(this, new getAddressSpecificCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getMultipleAddressPostalLocationReturn")]
        public PointVO[] getMultipleAddressPostalLocation(string[] streetNames, string[] streetBuildingIdentifiers, string[] districtSubDivisionIdentifiers, string[] postCodeIdentifiers, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getMultipleAddressPostalLocation", new object[] {
                        streetNames,
                        streetBuildingIdentifiers,
                        districtSubDivisionIdentifiers,
                        postCodeIdentifiers,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((PointVO[])(results[0]));
        }
        
        public void getMultipleAddressPostalLocationAsync(string[] streetNames, string[] streetBuildingIdentifiers, string[] districtSubDivisionIdentifiers, string[] postCodeIdentifiers, string spatialReferenceSystem, string login, string password) {
            this.getMultipleAddressPostalLocationAsync(streetNames, streetBuildingIdentifiers, districtSubDivisionIdentifiers, postCodeIdentifiers, spatialReferenceSystem, login, password, null);
        }
        
        public void getMultipleAddressPostalLocationAsync(string[] streetNames, string[] streetBuildingIdentifiers, string[] districtSubDivisionIdentifiers, string[] postCodeIdentifiers, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getMultipleAddressPostalLocationOperationCompleted == null)) {
                this.getMultipleAddressPostalLocationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMultipleAddressPostalLocationOperationCompleted);
            }
            this.InvokeAsync("getMultipleAddressPostalLocation", new object[] {
                        streetNames,
                        streetBuildingIdentifiers,
                        districtSubDivisionIdentifiers,
                        postCodeIdentifiers,
                        spatialReferenceSystem,
                        login,
                        password}, this.getMultipleAddressPostalLocationOperationCompleted, userState);
        }
        
        private void OngetMultipleAddressPostalLocationOperationCompleted(object arg) {
            if ((!(this.getMultipleAddressPostalLocationCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMultipleAddressPostalLocationCompleted(this, new getMultipleAddressPostalLocationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAddressPostalReturn")]
        public AddressPostalVO[] getAddressPostal(string partialStreetName, string streetBuildingIdentifier, string postCodeIdentifier, string login, string password) {
            object[] results = this.Invoke("getAddressPostal", new object[] {
                        partialStreetName,
                        streetBuildingIdentifier,
                        postCodeIdentifier,
                        login,
                        password});
            return ((AddressPostalVO[])(results[0]));
        }
        
        public void getAddressPostalAsync(string partialStreetName, string streetBuildingIdentifier, string postCodeIdentifier, string login, string password) {
            this.getAddressPostalAsync(partialStreetName, streetBuildingIdentifier, postCodeIdentifier, login, password, null);
        }
        
        public void getAddressPostalAsync(string partialStreetName, string streetBuildingIdentifier, string postCodeIdentifier, string login, string password, object userState) {
            if ((this.getAddressPostalOperationCompleted == null)) {
                this.getAddressPostalOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAddressPostalOperationCompleted);
            }
            this.InvokeAsync("getAddressPostal", new object[] {
                        partialStreetName,
                        streetBuildingIdentifier,
                        postCodeIdentifier,
                        login,
                        password}, this.getAddressPostalOperationCompleted, userState);
        }
        
        private void OngetAddressPostalOperationCompleted(object arg) {
            if ((!(this.getAddressPostalCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAddressPostalCompleted(this, new getAddressPostalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getNearestAddressReturn")]
        public NearestAddressVO[] getNearestAddress(PointVO point, int maxAddresses, string login, string password) {
            object[] results = this.Invoke("getNearestAddress", new object[] {
                        point,
                        maxAddresses,
                        login,
                        password});
            return ((NearestAddressVO[])(results[0]));
        }
        
        public void getNearestAddressAsync(PointVO point, int maxAddresses, string login, string password) {
            this.getNearestAddressAsync(point, maxAddresses, login, password, null);
        }
        
        public void getNearestAddressAsync(PointVO point, int maxAddresses, string login, string password, object userState) {
            if ((this.getNearestAddressOperationCompleted == null)) {
                this.getNearestAddressOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetNearestAddressOperationCompleted);
            }
            this.InvokeAsync("getNearestAddress", new object[] {
                        point,
                        maxAddresses,
                        login,
                        password}, this.getNearestAddressOperationCompleted, userState);
        }
        
        private void OngetNearestAddressOperationCompleted(object arg) {
            if ((!(this.getNearestAddressCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getNearestAddressCompleted(this, new getNearestAddressCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAddressPostalExtendedReturn")]
        public AddressPostalExtendedVO[] getAddressPostalExtended(string streetName, string streetBuildingIdentifier, string postCodeIdentifier, string districtName, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getAddressPostalExtended", new object[] {
                        streetName,
                        streetBuildingIdentifier,
                        postCodeIdentifier,
                        districtName,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((AddressPostalExtendedVO[])(results[0]));
        }
        
        public void getAddressPostalExtendedAsync(string streetName, string streetBuildingIdentifier, string postCodeIdentifier, string districtName, string spatialReferenceSystem, string login, string password) {
            this.getAddressPostalExtendedAsync(streetName, streetBuildingIdentifier, postCodeIdentifier, districtName, spatialReferenceSystem, login, password, null);
        }
        
        public void getAddressPostalExtendedAsync(string streetName, string streetBuildingIdentifier, string postCodeIdentifier, string districtName, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getAddressPostalExtendedOperationCompleted == null)) {
                this.getAddressPostalExtendedOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAddressPostalExtendedOperationCompleted);
            }
            this.InvokeAsync("getAddressPostalExtended", new object[] {
                        streetName,
                        streetBuildingIdentifier,
                        postCodeIdentifier,
                        districtName,
                        spatialReferenceSystem,
                        login,
                        password}, this.getAddressPostalExtendedOperationCompleted, userState);
        }
        
        private void OngetAddressPostalExtendedOperationCompleted(object arg) {
            if ((!(this.getAddressPostalExtendedCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAddressPostalExtendedCompleted(this, new getAddressPostalExtendedCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCadastralDistrictInMunicipalityReturn")]
        public CadastralDistrictVO[] getCadastralDistrictInMunicipality(string municipalityCode, string login, string password) {
            object[] results = this.Invoke("getCadastralDistrictInMunicipality", new object[] {
                        municipalityCode,
                        login,
                        password});
            return ((CadastralDistrictVO[])(results[0]));
        }
        
        public void getCadastralDistrictInMunicipalityAsync(string municipalityCode, string login, string password) {
            this.getCadastralDistrictInMunicipalityAsync(municipalityCode, login, password, null);
        }
        
        public void getCadastralDistrictInMunicipalityAsync(string municipalityCode, string login, string password, object userState) {
            if ((this.getCadastralDistrictInMunicipalityOperationCompleted == null)) {
                this.getCadastralDistrictInMunicipalityOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCadastralDistrictInMunicipalityOperationCompleted);
            }
            this.InvokeAsync("getCadastralDistrictInMunicipality", new object[] {
                        municipalityCode,
                        login,
                        password}, this.getCadastralDistrictInMunicipalityOperationCompleted, userState);
        }
        
        private void OngetCadastralDistrictInMunicipalityOperationCompleted(object arg) {
            if ((!(this.getCadastralDistrictInMunicipalityCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCadastralDistrictInMunicipalityCompleted(this, new getCadastralDistrictInMunicipalityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getCadastralDistrictReturn")]
        public CadastralDistrictVO[] getCadastralDistrict(string partialCadastralDistrictName, string login, string password) {
            object[] results = this.Invoke("getCadastralDistrict", new object[] {
                        partialCadastralDistrictName,
                        login,
                        password});
            return ((CadastralDistrictVO[])(results[0]));
        }
        
        public void getCadastralDistrictAsync(string partialCadastralDistrictName, string login, string password) {
            this.getCadastralDistrictAsync(partialCadastralDistrictName, login, password, null);
        }
        
        public void getCadastralDistrictAsync(string partialCadastralDistrictName, string login, string password, object userState) {
            if ((this.getCadastralDistrictOperationCompleted == null)) {
                this.getCadastralDistrictOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCadastralDistrictOperationCompleted);
            }
            this.InvokeAsync("getCadastralDistrict", new object[] {
                        partialCadastralDistrictName,
                        login,
                        password}, this.getCadastralDistrictOperationCompleted, userState);
        }
        
        private void OngetCadastralDistrictOperationCompleted(object arg) {
            if ((!(this.getCadastralDistrictCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCadastralDistrictCompleted(this, new getCadastralDistrictCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getLandRegistryReturn")]
        public MinorLandRegistryVO[] getLandRegistry(int cadastralDistrictIdentifier, string login, string password) {
            object[] results = this.Invoke("getLandRegistry", new object[] {
                        cadastralDistrictIdentifier,
                        login,
                        password});
            return ((MinorLandRegistryVO[])(results[0]));
        }
        
        public void getLandRegistryAsync(int cadastralDistrictIdentifier, string login, string password) {
            this.getLandRegistryAsync(cadastralDistrictIdentifier, login, password, null);
        }
        
        public void getLandRegistryAsync(int cadastralDistrictIdentifier, string login, string password, object userState) {
            if ((this.getLandRegistryOperationCompleted == null)) {
                this.getLandRegistryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLandRegistryOperationCompleted);
            }
            this.InvokeAsync("getLandRegistry", new object[] {
                        cadastralDistrictIdentifier,
                        login,
                        password}, this.getLandRegistryOperationCompleted, userState);
        }
        
        private void OngetLandRegistryOperationCompleted(object arg) {
            if ((!(this.getLandRegistryCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLandRegistryCompleted(this, new getLandRegistryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getLandRegistryInformationReturn")]
        public LandRegistryVO getLandRegistryInformation(string landRegistryIdentifier, string cadastralDistrictIdentifier, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getLandRegistryInformation", new object[] {
                        landRegistryIdentifier,
                        cadastralDistrictIdentifier,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((LandRegistryVO)(results[0]));
        }
        
        public void getLandRegistryInformationAsync(string landRegistryIdentifier, string cadastralDistrictIdentifier, string spatialReferenceSystem, string login, string password) {
            this.getLandRegistryInformationAsync(landRegistryIdentifier, cadastralDistrictIdentifier, spatialReferenceSystem, login, password, null);
        }
        
        public void getLandRegistryInformationAsync(string landRegistryIdentifier, string cadastralDistrictIdentifier, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getLandRegistryInformationOperationCompleted == null)) {
                this.getLandRegistryInformationOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLandRegistryInformationOperationCompleted);
            }
            this.InvokeAsync("getLandRegistryInformation", new object[] {
                        landRegistryIdentifier,
                        cadastralDistrictIdentifier,
                        spatialReferenceSystem,
                        login,
                        password}, this.getLandRegistryInformationOperationCompleted, userState);
        }
        
        private void OngetLandRegistryInformationOperationCompleted(object arg) {
            if ((!(this.getLandRegistryInformationCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLandRegistryInformationCompleted(this, new getLandRegistryInformationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getMunicipalityReturn")]
        public MunicipalityVO[] getMunicipality(string partialMunicipalityName, string countyCode, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getMunicipality", new object[] {
                        partialMunicipalityName,
                        countyCode,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((MunicipalityVO[])(results[0]));
        }
        
        public void getMunicipalityAsync(string partialMunicipalityName, string countyCode, string spatialReferenceSystem, string login, string password) {
            this.getMunicipalityAsync(partialMunicipalityName, countyCode, spatialReferenceSystem, login, password, null);
        }
        
        public void getMunicipalityAsync(string partialMunicipalityName, string countyCode, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getMunicipalityOperationCompleted == null)) {
                this.getMunicipalityOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetMunicipalityOperationCompleted);
            }
            this.InvokeAsync("getMunicipality", new object[] {
                        partialMunicipalityName,
                        countyCode,
                        spatialReferenceSystem,
                        login,
                        password}, this.getMunicipalityOperationCompleted, userState);
        }
        
        private void OngetMunicipalityOperationCompleted(object arg) {
            if ((!(this.getMunicipalityCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getMunicipalityCompleted(this, new getMunicipalityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getPlaceReturn")]
        public PlaceVO[] getPlace(string partialPlaceName, string partialPlaceCategory, bool SUAccepted, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getPlace", new object[] {
                        partialPlaceName,
                        partialPlaceCategory,
                        SUAccepted,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((PlaceVO[])(results[0]));
        }
        
        public void getPlaceAsync(string partialPlaceName, string partialPlaceCategory, bool SUAccepted, string spatialReferenceSystem, string login, string password) {
            this.getPlaceAsync(partialPlaceName, partialPlaceCategory, SUAccepted, spatialReferenceSystem, login, password, null);
        }
        
        public void getPlaceAsync(string partialPlaceName, string partialPlaceCategory, bool SUAccepted, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getPlaceOperationCompleted == null)) {
                this.getPlaceOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPlaceOperationCompleted);
            }
            this.InvokeAsync("getPlace", new object[] {
                        partialPlaceName,
                        partialPlaceCategory,
                        SUAccepted,
                        spatialReferenceSystem,
                        login,
                        password}, this.getPlaceOperationCompleted, userState);
        }
        
        private void OngetPlaceOperationCompleted(object arg) {
            if ((!(this.getPlaceCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPlaceCompleted(this, new getPlaceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getParishReturn")]
        public ParishVO[] getParish(string partialParishName, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getParish", new object[] {
                        partialParishName,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((ParishVO[])(results[0]));
        }
        
        public void getParishAsync(string partialParishName, string spatialReferenceSystem, string login, string password) {
            this.getParishAsync(partialParishName, spatialReferenceSystem, login, password, null);
        }
        
        public void getParishAsync(string partialParishName, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getParishOperationCompleted == null)) {
                this.getParishOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetParishOperationCompleted);
            }
            this.InvokeAsync("getParish", new object[] {
                        partialParishName,
                        spatialReferenceSystem,
                        login,
                        password}, this.getParishOperationCompleted, userState);
        }
        
        private void OngetParishOperationCompleted(object arg) {
            if ((!(this.getParishCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getParishCompleted(this, new getParishCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getLandRegistryWithinBBoxReturn")]
        public MinorLandRegistryVO[] getLandRegistryWithinBBox(BoundingBoxVO bbox, string login, string password) {
            object[] results = this.Invoke("getLandRegistryWithinBBox", new object[] {
                        bbox,
                        login,
                        password});
            return ((MinorLandRegistryVO[])(results[0]));
        }
        
        public void getLandRegistryWithinBBoxAsync(BoundingBoxVO bbox, string login, string password) {
            this.getLandRegistryWithinBBoxAsync(bbox, login, password, null);
        }
        
        public void getLandRegistryWithinBBoxAsync(BoundingBoxVO bbox, string login, string password, object userState) {
            if ((this.getLandRegistryWithinBBoxOperationCompleted == null)) {
                this.getLandRegistryWithinBBoxOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetLandRegistryWithinBBoxOperationCompleted);
            }
            this.InvokeAsync("getLandRegistryWithinBBox", new object[] {
                        bbox,
                        login,
                        password}, this.getLandRegistryWithinBBoxOperationCompleted, userState);
        }
        
        private void OngetLandRegistryWithinBBoxOperationCompleted(object arg) {
            if ((!(this.getLandRegistryWithinBBoxCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getLandRegistryWithinBBoxCompleted(this, new getLandRegistryWithinBBoxCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRealPropertyByLandRegistryReturn")]
        public RealPropertyVO[] getRealPropertyByLandRegistry(string landRegistryIdentifier, string cadastralDistrictIdentifier, string login, string password) {
            object[] results = this.Invoke("getRealPropertyByLandRegistry", new object[] {
                        landRegistryIdentifier,
                        cadastralDistrictIdentifier,
                        login,
                        password});
            return ((RealPropertyVO[])(results[0]));
        }
        
        public void getRealPropertyByLandRegistryAsync(string landRegistryIdentifier, string cadastralDistrictIdentifier, string login, string password) {
            this.getRealPropertyByLandRegistryAsync(landRegistryIdentifier, cadastralDistrictIdentifier, login, password, null);
        }
        
        public void getRealPropertyByLandRegistryAsync(string landRegistryIdentifier, string cadastralDistrictIdentifier, string login, string password, object userState) {
            if ((this.getRealPropertyByLandRegistryOperationCompleted == null)) {
                this.getRealPropertyByLandRegistryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRealPropertyByLandRegistryOperationCompleted);
            }
            this.InvokeAsync("getRealPropertyByLandRegistry", new object[] {
                        landRegistryIdentifier,
                        cadastralDistrictIdentifier,
                        login,
                        password}, this.getRealPropertyByLandRegistryOperationCompleted, userState);
        }
        
        private void OngetRealPropertyByLandRegistryOperationCompleted(object arg) {
            if ((!(this.getRealPropertyByLandRegistryCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRealPropertyByLandRegistryCompleted(this, new getRealPropertyByLandRegistryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getRealPropertyExtentByLandRegistryReturn")]
        public BoundingBoxVO getRealPropertyExtentByLandRegistry(string landRegistryIdentifier, string cadastralDistrictIdentifier, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getRealPropertyExtentByLandRegistry", new object[] {
                        landRegistryIdentifier,
                        cadastralDistrictIdentifier,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((BoundingBoxVO)(results[0]));
        }
        
        public void getRealPropertyExtentByLandRegistryAsync(string landRegistryIdentifier, string cadastralDistrictIdentifier, string spatialReferenceSystem, string login, string password) {
            this.getRealPropertyExtentByLandRegistryAsync(landRegistryIdentifier, cadastralDistrictIdentifier, spatialReferenceSystem, login, password, null);
        }
        
        public void getRealPropertyExtentByLandRegistryAsync(string landRegistryIdentifier, string cadastralDistrictIdentifier, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getRealPropertyExtentByLandRegistryOperationCompleted == null)) {
                this.getRealPropertyExtentByLandRegistryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRealPropertyExtentByLandRegistryOperationCompleted);
            }
            this.InvokeAsync("getRealPropertyExtentByLandRegistry", new object[] {
                        landRegistryIdentifier,
                        cadastralDistrictIdentifier,
                        spatialReferenceSystem,
                        login,
                        password}, this.getRealPropertyExtentByLandRegistryOperationCompleted, userState);
        }
        
        private void OngetRealPropertyExtentByLandRegistryOperationCompleted(object arg) {
            if ((!(this.getRealPropertyExtentByLandRegistryCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRealPropertyExtentByLandRegistryCompleted(this, new getRealPropertyExtentByLandRegistryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getValuationPropertyReturn")]
        public RealPropertyVO[] getValuationProperty(string kmsValuationPropertyIdentifier, string login, string password) {
            object[] results = this.Invoke("getValuationProperty", new object[] {
                        kmsValuationPropertyIdentifier,
                        login,
                        password});
            return ((RealPropertyVO[])(results[0]));
        }
        
        public void getValuationPropertyAsync(string kmsValuationPropertyIdentifier, string login, string password) {
            this.getValuationPropertyAsync(kmsValuationPropertyIdentifier, login, password, null);
        }
        
        public void getValuationPropertyAsync(string kmsValuationPropertyIdentifier, string login, string password, object userState) {
            if ((this.getValuationPropertyOperationCompleted == null)) {
                this.getValuationPropertyOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetValuationPropertyOperationCompleted);
            }
            this.InvokeAsync("getValuationProperty", new object[] {
                        kmsValuationPropertyIdentifier,
                        login,
                        password}, this.getValuationPropertyOperationCompleted, userState);
        }
        
        private void OngetValuationPropertyOperationCompleted(object arg) {
            if ((!(this.getValuationPropertyCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getValuationPropertyCompleted(this, new getValuationPropertyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getValuationPropertyExtentReturn")]
        public BoundingBoxVO[] getValuationPropertyExtent(string kmsValuationPropertyIdentifier, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getValuationPropertyExtent", new object[] {
                        kmsValuationPropertyIdentifier,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((BoundingBoxVO[])(results[0]));
        }
        
        public void getValuationPropertyExtentAsync(string kmsValuationPropertyIdentifier, string spatialReferenceSystem, string login, string password) {
            this.getValuationPropertyExtentAsync(kmsValuationPropertyIdentifier, spatialReferenceSystem, login, password, null);
        }
        
        public void getValuationPropertyExtentAsync(string kmsValuationPropertyIdentifier, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getValuationPropertyExtentOperationCompleted == null)) {
                this.getValuationPropertyExtentOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetValuationPropertyExtentOperationCompleted);
            }
            this.InvokeAsync("getValuationPropertyExtent", new object[] {
                        kmsValuationPropertyIdentifier,
                        spatialReferenceSystem,
                        login,
                        password}, this.getValuationPropertyExtentOperationCompleted, userState);
        }
        
        private void OngetValuationPropertyExtentOperationCompleted(object arg) {
            if ((!(this.getValuationPropertyExtentCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getValuationPropertyExtentCompleted(this, new getValuationPropertyExtentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getValuationPropertyByLandRegistryReturn")]
        public RealPropertyVO[] getValuationPropertyByLandRegistry(string landRegistryIdentifier, string cadastralDistrictIdentifier, string login, string password) {
            object[] results = this.Invoke("getValuationPropertyByLandRegistry", new object[] {
                        landRegistryIdentifier,
                        cadastralDistrictIdentifier,
                        login,
                        password});
            return ((RealPropertyVO[])(results[0]));
        }
        
        public void getValuationPropertyByLandRegistryAsync(string landRegistryIdentifier, string cadastralDistrictIdentifier, string login, string password) {
            this.getValuationPropertyByLandRegistryAsync(landRegistryIdentifier, cadastralDistrictIdentifier, login, password, null);
        }
        
        public void getValuationPropertyByLandRegistryAsync(string landRegistryIdentifier, string cadastralDistrictIdentifier, string login, string password, object userState) {
            if ((this.getValuationPropertyByLandRegistryOperationCompleted == null)) {
                this.getValuationPropertyByLandRegistryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetValuationPropertyByLandRegistryOperationCompleted);
            }
            this.InvokeAsync("getValuationPropertyByLandRegistry", new object[] {
                        landRegistryIdentifier,
                        cadastralDistrictIdentifier,
                        login,
                        password}, this.getValuationPropertyByLandRegistryOperationCompleted, userState);
        }
        
        private void OngetValuationPropertyByLandRegistryOperationCompleted(object arg) {
            if ((!(this.getValuationPropertyByLandRegistryCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getValuationPropertyByLandRegistryCompleted(this, new getValuationPropertyByLandRegistryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getValuationPropertyExtentByLandRegistryReturn")]
        public BoundingBoxVO getValuationPropertyExtentByLandRegistry(string landRegistryIdentifier, string cadastralDistrictIdentifier, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getValuationPropertyExtentByLandRegistry", new object[] {
                        landRegistryIdentifier,
                        cadastralDistrictIdentifier,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((BoundingBoxVO)(results[0]));
        }
        
        public void getValuationPropertyExtentByLandRegistryAsync(string landRegistryIdentifier, string cadastralDistrictIdentifier, string spatialReferenceSystem, string login, string password) {
            this.getValuationPropertyExtentByLandRegistryAsync(landRegistryIdentifier, cadastralDistrictIdentifier, spatialReferenceSystem, login, password, null);
        }
        
        public void getValuationPropertyExtentByLandRegistryAsync(string landRegistryIdentifier, string cadastralDistrictIdentifier, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getValuationPropertyExtentByLandRegistryOperationCompleted == null)) {
                this.getValuationPropertyExtentByLandRegistryOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetValuationPropertyExtentByLandRegistryOperationCompleted);
            }
            this.InvokeAsync("getValuationPropertyExtentByLandRegistry", new object[] {
                        landRegistryIdentifier,
                        cadastralDistrictIdentifier,
                        spatialReferenceSystem,
                        login,
                        password}, this.getValuationPropertyExtentByLandRegistryOperationCompleted, userState);
        }
        
        private void OngetValuationPropertyExtentByLandRegistryOperationCompleted(object arg) {
            if ((!(this.getValuationPropertyExtentByLandRegistryCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getValuationPropertyExtentByLandRegistryCompleted(this, new getValuationPropertyExtentByLandRegistryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getStreetInMunicipalityReturn")]
        public StreetVO[] getStreetInMunicipality(string municipalityCode, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getStreetInMunicipality", new object[] {
                        municipalityCode,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((StreetVO[])(results[0]));
        }
        
        public void getStreetInMunicipalityAsync(string municipalityCode, string spatialReferenceSystem, string login, string password) {
            this.getStreetInMunicipalityAsync(municipalityCode, spatialReferenceSystem, login, password, null);
        }
        
        public void getStreetInMunicipalityAsync(string municipalityCode, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getStreetInMunicipalityOperationCompleted == null)) {
                this.getStreetInMunicipalityOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetStreetInMunicipalityOperationCompleted);
            }
            this.InvokeAsync("getStreetInMunicipality", new object[] {
                        municipalityCode,
                        spatialReferenceSystem,
                        login,
                        password}, this.getStreetInMunicipalityOperationCompleted, userState);
        }
        
        private void OngetStreetInMunicipalityOperationCompleted(object arg) {
            if ((!(this.getStreetInMunicipalityCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getStreetInMunicipalityCompleted(this, new getStreetInMunicipalityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getSingleAddressAccessReturn")]
        public AddressAccessVO getSingleAddressAccess(string streetCode, string municipalityCode, string streetBuildingIdentifier, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getSingleAddressAccess", new object[] {
                        streetCode,
                        municipalityCode,
                        streetBuildingIdentifier,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((AddressAccessVO)(results[0]));
        }
        
        public void getSingleAddressAccessAsync(string streetCode, string municipalityCode, string streetBuildingIdentifier, string spatialReferenceSystem, string login, string password) {
            this.getSingleAddressAccessAsync(streetCode, municipalityCode, streetBuildingIdentifier, spatialReferenceSystem, login, password, null);
        }
        
        public void getSingleAddressAccessAsync(string streetCode, string municipalityCode, string streetBuildingIdentifier, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getSingleAddressAccessOperationCompleted == null)) {
                this.getSingleAddressAccessOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetSingleAddressAccessOperationCompleted);
            }
            this.InvokeAsync("getSingleAddressAccess", new object[] {
                        streetCode,
                        municipalityCode,
                        streetBuildingIdentifier,
                        spatialReferenceSystem,
                        login,
                        password}, this.getSingleAddressAccessOperationCompleted, userState);
        }
        
        private void OngetSingleAddressAccessOperationCompleted(object arg) {
            if ((!(this.getSingleAddressAccessCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getSingleAddressAccessCompleted(this, new getSingleAddressAccessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getPlaceCategoriesReturn")]
        public PlaceCategoryVO[] getPlaceCategories(string login, string password) {
            object[] results = this.Invoke("getPlaceCategories", new object[] {
                        login,
                        password});
            return ((PlaceCategoryVO[])(results[0]));
        }
        
        public void getPlaceCategoriesAsync(string login, string password) {
            this.getPlaceCategoriesAsync(login, password, null);
        }
        
        public void getPlaceCategoriesAsync(string login, string password, object userState) {
            if ((this.getPlaceCategoriesOperationCompleted == null)) {
                this.getPlaceCategoriesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetPlaceCategoriesOperationCompleted);
            }
            this.InvokeAsync("getPlaceCategories", new object[] {
                        login,
                        password}, this.getPlaceCategoriesOperationCompleted, userState);
        }
        
        private void OngetPlaceCategoriesOperationCompleted(object arg) {
            if ((!(this.getPlaceCategoriesCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getPlaceCategoriesCompleted(this, new getPlaceCategoriesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAddressCompleteByAddressPostalReturn")]
        public AddressCompleteVO[] getAddressCompleteByAddressPostal(string partialStreetName, string streetBuildingIdentifier, string municipalityCode, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getAddressCompleteByAddressPostal", new object[] {
                        partialStreetName,
                        streetBuildingIdentifier,
                        municipalityCode,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((AddressCompleteVO[])(results[0]));
        }
        
        public void getAddressCompleteByAddressPostalAsync(string partialStreetName, string streetBuildingIdentifier, string municipalityCode, string spatialReferenceSystem, string login, string password) {
            this.getAddressCompleteByAddressPostalAsync(partialStreetName, streetBuildingIdentifier, municipalityCode, spatialReferenceSystem, login, password, null);
        }
        
        public void getAddressCompleteByAddressPostalAsync(string partialStreetName, string streetBuildingIdentifier, string municipalityCode, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getAddressCompleteByAddressPostalOperationCompleted == null)) {
                this.getAddressCompleteByAddressPostalOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAddressCompleteByAddressPostalOperationCompleted);
            }
            this.InvokeAsync("getAddressCompleteByAddressPostal", new object[] {
                        partialStreetName,
                        streetBuildingIdentifier,
                        municipalityCode,
                        spatialReferenceSystem,
                        login,
                        password}, this.getAddressCompleteByAddressPostalOperationCompleted, userState);
        }
        
        private void OngetAddressCompleteByAddressPostalOperationCompleted(object arg) {
            if ((!(this.getAddressCompleteByAddressPostalCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAddressCompleteByAddressPostalCompleted(this, new getAddressCompleteByAddressPostalCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getAddressCompleteByAddressAccessReturn")]
        public AddressCompleteVO[] getAddressCompleteByAddressAccess(string streetCode, string streetBuildingIdentifier, string municipalityCode, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getAddressCompleteByAddressAccess", new object[] {
                        streetCode,
                        streetBuildingIdentifier,
                        municipalityCode,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((AddressCompleteVO[])(results[0]));
        }
        
        public void getAddressCompleteByAddressAccessAsync(string streetCode, string streetBuildingIdentifier, string municipalityCode, string spatialReferenceSystem, string login, string password) {
            this.getAddressCompleteByAddressAccessAsync(streetCode, streetBuildingIdentifier, municipalityCode, spatialReferenceSystem, login, password, null);
        }
        
        public void getAddressCompleteByAddressAccessAsync(string streetCode, string streetBuildingIdentifier, string municipalityCode, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getAddressCompleteByAddressAccessOperationCompleted == null)) {
                this.getAddressCompleteByAddressAccessOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetAddressCompleteByAddressAccessOperationCompleted);
            }
            this.InvokeAsync("getAddressCompleteByAddressAccess", new object[] {
                        streetCode,
                        streetBuildingIdentifier,
                        municipalityCode,
                        spatialReferenceSystem,
                        login,
                        password}, this.getAddressCompleteByAddressAccessOperationCompleted, userState);
        }
        
        private void OngetAddressCompleteByAddressAccessOperationCompleted(object arg) {
            if ((!(this.getAddressCompleteByAddressAccessCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getAddressCompleteByAddressAccessCompleted(this, new getAddressCompleteByAddressAccessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getDistrictNameReturn")]
        public DistrictVO[] getDistrictName(string postCodeIdentifier, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getDistrictName", new object[] {
                        postCodeIdentifier,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((DistrictVO[])(results[0]));
        }
        
        public void getDistrictNameAsync(string postCodeIdentifier, string spatialReferenceSystem, string login, string password) {
            this.getDistrictNameAsync(postCodeIdentifier, spatialReferenceSystem, login, password, null);
        }
        
        public void getDistrictNameAsync(string postCodeIdentifier, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getDistrictNameOperationCompleted == null)) {
                this.getDistrictNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetDistrictNameOperationCompleted);
            }
            this.InvokeAsync("getDistrictName", new object[] {
                        postCodeIdentifier,
                        spatialReferenceSystem,
                        login,
                        password}, this.getDistrictNameOperationCompleted, userState);
        }
        
        private void OngetDistrictNameOperationCompleted(object arg) {
            if ((!(this.getDistrictNameCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getDistrictNameCompleted(this, new getDistrictNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getStreetWPReturn")]
        public StreetWPVO[] getStreetWP(string partialStreetName, string municipalityCode, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getStreetWP", new object[] {
                        partialStreetName,
                        municipalityCode,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((StreetWPVO[])(results[0]));
        }
        
        public void getStreetWPAsync(string partialStreetName, string municipalityCode, string spatialReferenceSystem, string login, string password) {
            this.getStreetWPAsync(partialStreetName, municipalityCode, spatialReferenceSystem, login, password, null);
        }
        
        public void getStreetWPAsync(string partialStreetName, string municipalityCode, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getStreetWPOperationCompleted == null)) {
                this.getStreetWPOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetStreetWPOperationCompleted);
            }
            this.InvokeAsync("getStreetWP", new object[] {
                        partialStreetName,
                        municipalityCode,
                        spatialReferenceSystem,
                        login,
                        password}, this.getStreetWPOperationCompleted, userState);
        }
        
        private void OngetStreetWPOperationCompleted(object arg) {
            if ((!(this.getStreetWPCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getStreetWPCompleted(this, new getStreetWPCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://kortforsyningen.kms.dk/", ResponseNamespace="http://kortforsyningen.kms.dk/")]
        [return: System.Xml.Serialization.SoapElementAttribute("getStreetWPInMunicipalityReturn")]
        public StreetWPVO[] getStreetWPInMunicipality(string municipalityCode, string spatialReferenceSystem, string login, string password) {
            object[] results = this.Invoke("getStreetWPInMunicipality", new object[] {
                        municipalityCode,
                        spatialReferenceSystem,
                        login,
                        password});
            return ((StreetWPVO[])(results[0]));
        }
        
        public void getStreetWPInMunicipalityAsync(string municipalityCode, string spatialReferenceSystem, string login, string password) {
            this.getStreetWPInMunicipalityAsync(municipalityCode, spatialReferenceSystem, login, password, null);
        }
        
        public void getStreetWPInMunicipalityAsync(string municipalityCode, string spatialReferenceSystem, string login, string password, object userState) {
            if ((this.getStreetWPInMunicipalityOperationCompleted == null)) {
                this.getStreetWPInMunicipalityOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetStreetWPInMunicipalityOperationCompleted);
            }
            this.InvokeAsync("getStreetWPInMunicipality", new object[] {
                        municipalityCode,
                        spatialReferenceSystem,
                        login,
                        password}, this.getStreetWPInMunicipalityOperationCompleted, userState);
        }
        
        private void OngetStreetWPInMunicipalityOperationCompleted(object arg) {
            if ((!(this.getStreetWPInMunicipalityCompleted == null))) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getStreetWPInMunicipalityCompleted(this, new getStreetWPInMunicipalityCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
