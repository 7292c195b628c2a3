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
        
        public FindAddressService() {
            this.Url = global::Map.AddIn.AWS.Properties.Settings.Default.Map_AddIn_AWS_aws2_FindAddressService_FindAddressService;
        }
        
        public event FindAddressAccessCompletedEventHandler FindAddressAccessCompleted;
        
        // InvokeAsync finds the operation through this method and its SOAP attributes.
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
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public delegate void FindAddressAccessCompletedEventHandler(object sender, FindAddressAccessCompletedEventArgs e);
}
