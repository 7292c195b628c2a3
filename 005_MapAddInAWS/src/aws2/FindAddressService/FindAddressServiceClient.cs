namespace Map.AddIn.AWS.aws2.FindAddressService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    /// <summary>
    /// The address finding service; its address is the setting
    /// Map_AddIn_AWS_aws2_FindAddressService_FindAddressService.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="FindAddressServiceBinding", Namespace="urn:oio:ebst:aws:2.0.0")]
    public partial class FindAddressService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback FindAddressAccessOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindMunicipalityNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindNamedStreetOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindPostalDistrictOperationCompleted;
        
        public FindAddressService() {
            this.Url = global::Map.AddIn.AWS.Properties.Settings.Default.Map_AddIn_AWS_aws2_FindAddressService_FindAddressService;
        }
        
        public event FindAddressAccessCompletedEventHandler FindAddressAccessCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("FindAddressAccess", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlArrayAttribute("FindAddressAccessResponse", Namespace="urn:oio:ebst:aws:2.0.0")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("SearchResult", IsNullable=false)]
        public SearchResultType[] FindAddressAccess([System.Xml.Serialization.XmlElementAttribute("FindAddressAccessRequest", Namespace="urn:oio:ebst:aws:2.0.0")] FindAddressAccessRequestType FindAddressAccessRequest) {
            object[] results = this.Invoke("FindAddressAccess", new object[] {
                        FindAddressAccessRequest});
            return ((SearchResultType[])(results[0]));
        }
        
        public void FindAddressAccessAsync(FindAddressAccessRequestType FindAddressAccessRequest, object userState) {
            if ((this.FindAddressAccessOperationCompleted == null)) {
                this.FindAddressAccessOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFindAddressAccessOperationCompleted);
            }
            this.InvokeAsync("FindAddressAccess", new object[] {
                        FindAddressAccessRequest}, this.FindAddressAccessOperationCompleted, userState);
        }
        
        private void OnFindAddressAccessOperationCompleted(object arg) {
            if ((this.FindAddressAccessCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FindAddressAccessCompleted(this, new FindAddressAccessCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public event FindMunicipalityNameCompletedEventHandler FindMunicipalityNameCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("FindMunicipalityName", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlArrayAttribute("FindMunicipalityNameResponse", Namespace="urn:oio:ebst:aws:2.0.0")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("SearchResult", IsNullable=false)]
        public MunicipalitySearchResultType[] FindMunicipalityName([System.Xml.Serialization.XmlElementAttribute("FindMunicipalityNameRequest", Namespace="urn:oio:ebst:aws:2.0.0")] FindMunicipalityNameRequestType FindMunicipalityNameRequest) {
            object[] results = this.Invoke("FindMunicipalityName", new object[] {
                        FindMunicipalityNameRequest});
            return ((MunicipalitySearchResultType[])(results[0]));
        }
        
        public void FindMunicipalityNameAsync(FindMunicipalityNameRequestType FindMunicipalityNameRequest, object userState) {
            if ((this.FindMunicipalityNameOperationCompleted == null)) {
                this.FindMunicipalityNameOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFindMunicipalityNameOperationCompleted);
            }
            this.InvokeAsync("FindMunicipalityName", new object[] {
                        FindMunicipalityNameRequest}, this.FindMunicipalityNameOperationCompleted, userState);
        }
        
        private void OnFindMunicipalityNameOperationCompleted(object arg) {
            if ((this.FindMunicipalityNameCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FindMunicipalityNameCompleted(this, new FindMunicipalityNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public event FindNamedStreetCompletedEventHandler FindNamedStreetCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("FindNamedStreet", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlArrayAttribute("FindNamedStreetResponse", Namespace="urn:oio:ebst:aws:2.0.0")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("SearchResult", IsNullable=false)]
        public NamedStreetSearchResultType[] FindNamedStreet([System.Xml.Serialization.XmlElementAttribute("FindNamedStreetRequest", Namespace="urn:oio:ebst:aws:2.0.0")] FindNamedStreetRequestType FindNamedStreetRequest) {
            object[] results = this.Invoke("FindNamedStreet", new object[] {
                        FindNamedStreetRequest});
            return ((NamedStreetSearchResultType[])(results[0]));
        }
        
        public void FindNamedStreetAsync(FindNamedStreetRequestType FindNamedStreetRequest, object userState) {
            if ((this.FindNamedStreetOperationCompleted == null)) {
                this.FindNamedStreetOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFindNamedStreetOperationCompleted);
            }
            this.InvokeAsync("FindNamedStreet", new object[] {
                        FindNamedStreetRequest}, this.FindNamedStreetOperationCompleted, userState);
        }
        
        private void OnFindNamedStreetOperationCompleted(object arg) {
            if ((this.FindNamedStreetCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FindNamedStreetCompleted(this, new FindNamedStreetCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public event FindPostalDistrictCompletedEventHandler FindPostalDistrictCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("FindPostalDistrict", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlArrayAttribute("FindPostalDistrictResponse", Namespace="urn:oio:ebst:aws:2.0.0")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("SearchResult", IsNullable=false)]
        public PostalDistrictSearchResultType[] FindPostalDistrict([System.Xml.Serialization.XmlElementAttribute("FindPostalDistrictRequest", Namespace="urn:oio:ebst:aws:2.0.0")] FindPostalDistrictRequestType FindPostalDistrictRequest) {
            object[] results = this.Invoke("FindPostalDistrict", new object[] {
                        FindPostalDistrictRequest});
            return ((PostalDistrictSearchResultType[])(results[0]));
        }
        
        public void FindPostalDistrictAsync(FindPostalDistrictRequestType FindPostalDistrictRequest, object userState) {
            if ((this.FindPostalDistrictOperationCompleted == null)) {
                this.FindPostalDistrictOperationCompleted = new System.Threading.SendOrPostCallback(this.OnFindPostalDistrictOperationCompleted);
            }
            this.InvokeAsync("FindPostalDistrict", new object[] {
                        FindPostalDistrictRequest}, this.FindPostalDistrictOperationCompleted, userState);
        }
        
        private void OnFindPostalDistrictOperationCompleted(object arg) {
            if ((this.FindPostalDistrictCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.FindPostalDistrictCompleted(this, new FindPostalDistrictCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void FindAddressAccessCompletedEventHandler(object sender, FindAddressAccessCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void FindMunicipalityNameCompletedEventHandler(object sender, FindMunicipalityNameCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void FindNamedStreetCompletedEventHandler(object sender, FindNamedStreetCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void FindPostalDistrictCompletedEventHandler(object sender, FindPostalDistrictCompletedEventArgs e);
}
