namespace Map.AddIn.AWS.aws2.FindAddressService {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oio:ebst:aws:2.0.0")]
    public partial class FindMunicipalityNameRequestType {
        
        private string municipalityNameTextInputField;
        
        private RegionSearchType[] regionSearchCollectionField;
        
        private PostalDistrictSearchType[] postalDistrictSearchCollectionField;

        private DistrictSubDivisionSearchType[] districtSubDivisionSearchCollectionField;
        
        /// <remarks/>
        public string MunicipalityNameTextInput {
            get {
                return this.municipalityNameTextInputField;
            }
            set {
                this.municipalityNameTextInputField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("RegionSearch", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public RegionSearchType[] RegionSearchCollection {
            get {
                return this.regionSearchCollectionField;
            }
            set {
                this.regionSearchCollectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PostalDistrictSearch", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public PostalDistrictSearchType[] PostalDistrictSearchCollection {
            get {
                return this.postalDistrictSearchCollectionField;
            }
            set {
                this.postalDistrictSearchCollectionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("DistrictSubDivisionSearch", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public DistrictSubDivisionSearchType[] DistrictSubDivisionSearchCollection {
            get {
                return this.districtSubDivisionSearchCollectionField;
            }
            set {
                this.districtSubDivisionSearchCollectionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://rep.oio.dk/aws.dk/xml/schemas/2008/04/01/")]
    public partial class PostalDistrictSearchType {
        
        private string itemField;
        
        private ItemChoiceType itemElementNameField;
        
        private string neighbourLevelField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DistrictNameInput", typeof(string), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlElementAttribute("PostCodeIdentifierInput", typeof(string), Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string NeighbourLevel {
            get {
                return this.neighbourLevelField;
            }
            set {
                this.neighbourLevelField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oio:ebst:aws:2.0.0")]
    public partial class DistrictSubDivisionSearchType {
        
        private string districtSubDivisionCodeInputField;
        
        private string neighbourLevelField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DistrictSubDivisionCodeInput {
            get {
                return this.districtSubDivisionCodeInputField;
            }
            set {
                this.districtSubDivisionCodeInputField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string NeighbourLevel {
            get {
                return this.neighbourLevelField;
            }
            set {
                this.neighbourLevelField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oio:ebst:aws:2.0.0")]
    public partial class FindPostalDistrictRequestType {
        
        private string postalDistrictTextInputField;
        
        private RegionSearchType[] regionSearchCollectionField;
        
        private MunicipalitySearchType[] municipalitySearchCollectionField;

        private DistrictSubDivisionSearchType[] districtSubDivisionSearchCollectionField;
        
        /// <remarks/>
        public string PostalDistrictTextInput {
            get {
                return this.postalDistrictTextInputField;
            }
            set {
                this.postalDistrictTextInputField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("RegionSearch", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public RegionSearchType[] RegionSearchCollection {
            get {
                return this.regionSearchCollectionField;
            }
            set {
                this.regionSearchCollectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("MunicipalitySearch", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public MunicipalitySearchType[] MunicipalitySearchCollection {
            get {
                return this.municipalitySearchCollectionField;
            }
            set {
                this.municipalitySearchCollectionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("DistrictSubDivisionSearch", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public DistrictSubDivisionSearchType[] DistrictSubDivisionSearchCollection {
            get {
                return this.districtSubDivisionSearchCollectionField;
            }
            set {
                this.districtSubDivisionSearchCollectionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://rep.oio.dk/aws.dk/xml/schemas/2008/04/01/")]
    public partial class MunicipalitySearchType {
        
        private string municipalityCodeInputField;
        
        private string neighbourLevelField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MunicipalityCodeInput {
            get {
                return this.municipalityCodeInputField;
            }
            set {
                this.municipalityCodeInputField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string NeighbourLevel {
            get {
                return this.neighbourLevelField;
            }
            set {
                this.neighbourLevelField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://rep.oio.dk/aws.oio.dk/cpr.dk/xml/schemas/core/2005/10/18/")]
    public partial class AddressTextAngleMeasureType {
        
        private decimal addressTextAngleMeasureField;
        
        /// <remarks/>
        public decimal AddressTextAngleMeasure {
            get {
                return this.addressTextAngleMeasureField;
            }
            set {
                this.addressTextAngleMeasureField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://rep.oio.dk/bbr.dk/xml/schemas/2006/09/30/")]
    public partial class AddressTextDirectionType {
        
        private GeographicPointLocationType geographicPointLocationField;
        
        private AddressTextAngleMeasureType addressTextAngleField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GeographicPointLocationType GeographicPointLocation {
            get {
                return this.geographicPointLocationField;
            }
            set {
                this.geographicPointLocationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AddressTextAngleMeasureType AddressTextAngle {
            get {
                return this.addressTextAngleField;
            }
            set {
                this.addressTextAngleField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://rep.oio.dk/bbr.dk/xml/schemas/2006/09/30/")]
    public partial class AddressPointStatusStructureType {
        
        private System.DateTime addressPointRevisionDateTimeField;
        
        private System.DateTime addressPointValidStartDateTimeField;
        
        private System.DateTime addressPointValidEndDateTimeField;
        
        private string addressCoordinateQualityClassCodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime AddressPointRevisionDateTime {
            get {
                return this.addressPointRevisionDateTimeField;
            }
            set {
                this.addressPointRevisionDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime AddressPointValidStartDateTime {
            get {
                return this.addressPointValidStartDateTimeField;
            }
            set {
                this.addressPointValidStartDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime AddressPointValidEndDateTime {
            get {
                return this.addressPointValidEndDateTimeField;
            }
            set {
                this.addressPointValidEndDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AddressCoordinateQualityClassCode {
            get {
                return this.addressCoordinateQualityClassCodeField;
            }
            set {
                this.addressCoordinateQualityClassCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://rep.oio.dk/bbr.dk/xml/schemas/2006/09/30/")]
    public partial class AddressPointType {
        
        private string addressPointIdentifierField;
        
        private GeographicPointLocationType geographicPointLocationField;
        
        private AddressPointStatusStructureType addressPointStatusStructureField;
        
        /// <remarks/>
        public string AddressPointIdentifier {
            get {
                return this.addressPointIdentifierField;
            }
            set {
                this.addressPointIdentifierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GeographicPointLocationType GeographicPointLocation {
            get {
                return this.geographicPointLocationField;
            }
            set {
                this.geographicPointLocationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AddressPointStatusStructureType AddressPointStatusStructure {
            get {
                return this.addressPointStatusStructureField;
            }
            set {
                this.addressPointStatusStructureField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oio:ebst:aws:2.0.0")]
    public partial class SearchResultType {
        
        private string addressAccessIdentifierField;
        
        private AddressAccessType addressAccessField;
        
        private AddressPostalType addressPostalField;
        
        private AddressPointType addressPointField;
        
        private AddressTextDirectionType addressTextDirectionField;
        
        private string resultRankingField;
        
        /// <remarks/>
        public string AddressAccessIdentifier {
            get {
                return this.addressAccessIdentifierField;
            }
            set {
                this.addressAccessIdentifierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://rep.oio.dk/xkom.dk/xml/schemas/2005/03/15/")]
        public AddressAccessType AddressAccess {
            get {
                return this.addressAccessField;
            }
            set {
                this.addressAccessField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://rep.oio.dk/xkom.dk/xml/schemas/2005/05/13/")]
        public AddressPostalType AddressPostal {
            get {
                return this.addressPostalField;
            }
            set {
                this.addressPostalField = value;
            }
        }
        
        /// <remarks/>
        public AddressPointType AddressPoint {
            get {
                return this.addressPointField;
            }
            set {
                this.addressPointField = value;
            }
        }
        
        /// <remarks/>
        public AddressTextDirectionType AddressTextDirection {
            get {
                return this.addressTextDirectionField;
            }
            set {
                this.addressTextDirectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string ResultRanking {
            get {
                return this.resultRankingField;
            }
            set {
                this.resultRankingField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oio:ebst:aws:2.0.0")]
    public partial class AddressAccessSearchType {
        
        private string namedStreetInputField;
        
        private string maxMatchLevelField;
        
        private string streetBuildingIdentifierInputField;

        private string streetBuildingMaxJustificationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NamedStreetInput {
            get {
                return this.namedStreetInputField;
            }
            set {
                this.namedStreetInputField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="integer")]
        public string MaxMatchLevel {
            get {
                return this.maxMatchLevelField;
            }
            set {
                this.maxMatchLevelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string StreetBuildingIdentifierInput {
            get {
                return this.streetBuildingIdentifierInputField;
            }
            set {
                this.streetBuildingIdentifierInputField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string StreetBuildingMaxJustification {
            get {
                return this.streetBuildingMaxJustificationField;
            }
            set {
                this.streetBuildingMaxJustificationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.431")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:oio:ebst:aws:2.0.0")]
    public partial class FindAddressAccessRequestType {
        
        private RequestOptionType[] requestOptionCollectionField;
        
        private AddressAccessSearchType addressAccessSearchField;
        
        private RegionSearchType[] regionSearchCollectionField;
        
        private MunicipalitySearchType[] municipalitySearchCollectionField;
        
        private PostalDistrictSearchType[] postalDistrictSearchCollectionField;

        private DistrictSubDivisionSearchType[] districtSubDivisionSearchCollectionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("RequestOption", IsNullable=false)]
        public RequestOptionType[] RequestOptionCollection {
            get {
                return this.requestOptionCollectionField;
            }
            set {
                this.requestOptionCollectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AddressAccessSearchType AddressAccessSearch {
            get {
                return this.addressAccessSearchField;
            }
            set {
                this.addressAccessSearchField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("RegionSearch", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public RegionSearchType[] RegionSearchCollection {
            get {
                return this.regionSearchCollectionField;
            }
            set {
                this.regionSearchCollectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("MunicipalitySearch", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public MunicipalitySearchType[] MunicipalitySearchCollection {
            get {
                return this.municipalitySearchCollectionField;
            }
            set {
                this.municipalitySearchCollectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PostalDistrictSearch", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public PostalDistrictSearchType[] PostalDistrictSearchCollection {
            get {
                return this.postalDistrictSearchCollectionField;
            }
            set {
                this.postalDistrictSearchCollectionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("DistrictSubDivisionSearch", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public DistrictSubDivisionSearchType[] DistrictSubDivisionSearchCollection {
            get {
                return this.districtSubDivisionSearchCollectionField;
            }
            set {
                this.districtSubDivisionSearchCollectionField = value;
            }
        }
    }
}
