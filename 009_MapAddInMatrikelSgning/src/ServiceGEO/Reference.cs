namespace Map.AddIn.MatrikelSøgning.ServiceGEO {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class AddressCompleteVO {
        
        private AddressAccessVO addressAccessField;
        
        private AddressPostalVO addressPostalField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public AddressAccessVO addressAccess {
            get {
                return this.addressAccessField;
            }
            set {
                this.addressAccessField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public AddressPostalVO addressPostal {
            get {
                return this.addressPostalField;
            }
            set {
                this.addressPostalField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class AddressAccessVO {
        
        private PointVO addressAccessLocationField;
        
        private string municipalityCodeField;
        
        private string streetBuildingIdentifierField;
        
        private string streetCodeField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public PointVO addressAccessLocation {
            get {
                return this.addressAccessLocationField;
            }
            set {
                this.addressAccessLocationField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string municipalityCode {
            get {
                return this.municipalityCodeField;
            }
            set {
                this.municipalityCodeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetBuildingIdentifier {
            get {
                return this.streetBuildingIdentifierField;
            }
            set {
                this.streetBuildingIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetCode {
            get {
                return this.streetCodeField;
            }
            set {
                this.streetCodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class AddressPostalVO {
        
        private string districtNameField;
        
        private string districtSubDivisionIdentifierField;
        
        private string floorIdentifierField;
        
        private string postCodeIdentifierField;
        
        private string streetBuildingIdentifierField;
        
        private string streetNameField;
        
        private string suiteIdentifierField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string districtName {
            get {
                return this.districtNameField;
            }
            set {
                this.districtNameField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string districtSubDivisionIdentifier {
            get {
                return this.districtSubDivisionIdentifierField;
            }
            set {
                this.districtSubDivisionIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string floorIdentifier {
            get {
                return this.floorIdentifierField;
            }
            set {
                this.floorIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string postCodeIdentifier {
            get {
                return this.postCodeIdentifierField;
            }
            set {
                this.postCodeIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetBuildingIdentifier {
            get {
                return this.streetBuildingIdentifierField;
            }
            set {
                this.streetBuildingIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetName {
            get {
                return this.streetNameField;
            }
            set {
                this.streetNameField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string suiteIdentifier {
            get {
                return this.suiteIdentifierField;
            }
            set {
                this.suiteIdentifierField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class PointVO {
        
        private string sRSField;
        
        private System.Nullable<decimal> xField;
        
        private System.Nullable<decimal> yField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string SRS {
            get {
                return this.sRSField;
            }
            set {
                this.sRSField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class AddressPostalExtendedVO {
        
        private PointVO addressAccessLocationField;
        
        private AddressPostalVO addressPostalField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public PointVO addressAccessLocation {
            get {
                return this.addressAccessLocationField;
            }
            set {
                this.addressAccessLocationField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public AddressPostalVO addressPostal {
            get {
                return this.addressPostalField;
            }
            set {
                this.addressPostalField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class AddressSpecificVO {
        
        private string floorIdentifierField;
        
        private string municipalityCodeField;
        
        private string streetBuildingIdentifierField;
        
        private string streetCodeField;
        
        private string suiteIdentifierField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string floorIdentifier {
            get {
                return this.floorIdentifierField;
            }
            set {
                this.floorIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string municipalityCode {
            get {
                return this.municipalityCodeField;
            }
            set {
                this.municipalityCodeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetBuildingIdentifier {
            get {
                return this.streetBuildingIdentifierField;
            }
            set {
                this.streetBuildingIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetCode {
            get {
                return this.streetCodeField;
            }
            set {
                this.streetCodeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string suiteIdentifier {
            get {
                return this.suiteIdentifierField;
            }
            set {
                this.suiteIdentifierField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class DistanceVO {
        
        private int distanceField;

        public int distance {
            get {
                return this.distanceField;
            }
            set {
                this.distanceField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class AddressVO {
        
        private string districtNameField;
        
        private string districtSubDivisionIdentifierField;
        
        private string postCodeIdentifierField;
        
        private string streetBuildingIdentifierField;
        
        private string streetNameField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string districtName {
            get {
                return this.districtNameField;
            }
            set {
                this.districtNameField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string districtSubDivisionIdentifier {
            get {
                return this.districtSubDivisionIdentifierField;
            }
            set {
                this.districtSubDivisionIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string postCodeIdentifier {
            get {
                return this.postCodeIdentifierField;
            }
            set {
                this.postCodeIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetBuildingIdentifier {
            get {
                return this.streetBuildingIdentifierField;
            }
            set {
                this.streetBuildingIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetName {
            get {
                return this.streetNameField;
            }
            set {
                this.streetNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class NearestAddressVO {
        
        private AddressVO addressField;
        
        private DistanceVO addressDistanceField;
        
        private PointVO addressLocationField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public AddressVO address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public DistanceVO addressDistance {
            get {
                return this.addressDistanceField;
            }
            set {
                this.addressDistanceField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public PointVO addressLocation {
            get {
                return this.addressLocationField;
            }
            set {
                this.addressLocationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class CadastralDistrictVO {
        
        private int cadastralDistrictIdentifierField;
        
        private string cadastralDistrictNameField;
        
        private string municipalityCodeField;

        public int cadastralDistrictIdentifier {
            get {
                return this.cadastralDistrictIdentifierField;
            }
            set {
                this.cadastralDistrictIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string cadastralDistrictName {
            get {
                return this.cadastralDistrictNameField;
            }
            set {
                this.cadastralDistrictNameField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string municipalityCode {
            get {
                return this.municipalityCodeField;
            }
            set {
                this.municipalityCodeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class LandRegistryVO {
        
        private string areaCalculatingMethodField;
        
        private string cadastralDistrictIdentifierField;
        
        private string cadastralDistrictNameField;

        private int coastProtectionRegistrationAreaField;

        private string coastProtectionRegistrationCodeField;

        private int duneProtectionRegistrationAreaField;

        private string duneProtectionRegistrationCodeField;
        
        private string kmsValuationPropertyIdentifierField;
        
        private string landInterestRegistrationCodeField;

        private int landRegistryAreaField;
        
        private string landRegistryIdentifierField;
        
        private BoundingBoxVO landRegistryLocationField;
        
        private string landRegistryNoteTextField;
        
        private string leaseRegistrationCodeField;
        
        private string locationNoteField;
        
        private string municipalityCodeField;
        
        private string municipalityNameField;
        
        private string noteringField;

        private int numberOfPlotsField;
        
        private string plotIdentifierField;

        private int protectedForestRegistrationAreaField;

        private string protectedForestRegistrationCodeField;
        
        private string realPropertyNumberField;

        private int roadAreaField;
        
        private string roadAreaCalculatingMethodCodeField;

        private int waterAreaField;
        
        private string waterAreaCalculatingMethodField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string areaCalculatingMethod {
            get {
                return this.areaCalculatingMethodField;
            }
            set {
                this.areaCalculatingMethodField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string cadastralDistrictIdentifier {
            get {
                return this.cadastralDistrictIdentifierField;
            }
            set {
                this.cadastralDistrictIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string cadastralDistrictName {
            get {
                return this.cadastralDistrictNameField;
            }
            set {
                this.cadastralDistrictNameField = value;
            }
        }
        
        public int coastProtectionRegistrationArea {
            get {
                return this.coastProtectionRegistrationAreaField;
            }
            set {
                this.coastProtectionRegistrationAreaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string coastProtectionRegistrationCode {
            get {
                return this.coastProtectionRegistrationCodeField;
            }
            set {
                this.coastProtectionRegistrationCodeField = value;
            }
        }
        
        public int duneProtectionRegistrationArea {
            get {
                return this.duneProtectionRegistrationAreaField;
            }
            set {
                this.duneProtectionRegistrationAreaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string duneProtectionRegistrationCode {
            get {
                return this.duneProtectionRegistrationCodeField;
            }
            set {
                this.duneProtectionRegistrationCodeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string kmsValuationPropertyIdentifier {
            get {
                return this.kmsValuationPropertyIdentifierField;
            }
            set {
                this.kmsValuationPropertyIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string landInterestRegistrationCode {
            get {
                return this.landInterestRegistrationCodeField;
            }
            set {
                this.landInterestRegistrationCodeField = value;
            }
        }
        
        public int landRegistryArea {
            get {
                return this.landRegistryAreaField;
            }
            set {
                this.landRegistryAreaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string landRegistryIdentifier {
            get {
                return this.landRegistryIdentifierField;
            }
            set {
                this.landRegistryIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public BoundingBoxVO landRegistryLocation {
            get {
                return this.landRegistryLocationField;
            }
            set {
                this.landRegistryLocationField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string landRegistryNoteText {
            get {
                return this.landRegistryNoteTextField;
            }
            set {
                this.landRegistryNoteTextField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string leaseRegistrationCode {
            get {
                return this.leaseRegistrationCodeField;
            }
            set {
                this.leaseRegistrationCodeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string locationNote {
            get {
                return this.locationNoteField;
            }
            set {
                this.locationNoteField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string municipalityCode {
            get {
                return this.municipalityCodeField;
            }
            set {
                this.municipalityCodeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string municipalityName {
            get {
                return this.municipalityNameField;
            }
            set {
                this.municipalityNameField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string notering {
            get {
                return this.noteringField;
            }
            set {
                this.noteringField = value;
            }
        }
        
        public int numberOfPlots {
            get {
                return this.numberOfPlotsField;
            }
            set {
                this.numberOfPlotsField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string plotIdentifier {
            get {
                return this.plotIdentifierField;
            }
            set {
                this.plotIdentifierField = value;
            }
        }
        
        public int protectedForestRegistrationArea {
            get {
                return this.protectedForestRegistrationAreaField;
            }
            set {
                this.protectedForestRegistrationAreaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string protectedForestRegistrationCode {
            get {
                return this.protectedForestRegistrationCodeField;
            }
            set {
                this.protectedForestRegistrationCodeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string realPropertyNumber {
            get {
                return this.realPropertyNumberField;
            }
            set {
                this.realPropertyNumberField = value;
            }
        }
        
        public int roadArea {
            get {
                return this.roadAreaField;
            }
            set {
                this.roadAreaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string roadAreaCalculatingMethodCode {
            get {
                return this.roadAreaCalculatingMethodCodeField;
            }
            set {
                this.roadAreaCalculatingMethodCodeField = value;
            }
        }
        
        public int waterArea {
            get {
                return this.waterAreaField;
            }
            set {
                this.waterAreaField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string waterAreaCalculatingMethod {
            get {
                return this.waterAreaCalculatingMethodField;
            }
            set {
                this.waterAreaCalculatingMethodField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class MunicipalityVO {
        
        private string municipalityCodeField;
        
        private BoundingBoxVO municipalityLocationField;
        
        private string municipalityNameField;
        
        private string regionCodeField;
        
        private string regionNameField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string municipalityCode {
            get {
                return this.municipalityCodeField;
            }
            set {
                this.municipalityCodeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public BoundingBoxVO municipalityLocation {
            get {
                return this.municipalityLocationField;
            }
            set {
                this.municipalityLocationField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string municipalityName {
            get {
                return this.municipalityNameField;
            }
            set {
                this.municipalityNameField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string regionCode {
            get {
                return this.regionCodeField;
            }
            set {
                this.regionCodeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string regionName {
            get {
                return this.regionNameField;
            }
            set {
                this.regionNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class MinorLandRegistryVO {
        
        private string cadastralDistrictIdentifierField;
        
        private string cadastralDistrictNameField;
        
        private string landRegistryIdentifierField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string cadastralDistrictIdentifier {
            get {
                return this.cadastralDistrictIdentifierField;
            }
            set {
                this.cadastralDistrictIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string cadastralDistrictName {
            get {
                return this.cadastralDistrictNameField;
            }
            set {
                this.cadastralDistrictNameField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string landRegistryIdentifier {
            get {
                return this.landRegistryIdentifierField;
            }
            set {
                this.landRegistryIdentifierField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class ParishVO {
        
        private string parishCodeField;
        
        private BoundingBoxVO parishLocationField;
        
        private string parishNameField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string parishCode {
            get {
                return this.parishCodeField;
            }
            set {
                this.parishCodeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public BoundingBoxVO parishLocation {
            get {
                return this.parishLocationField;
            }
            set {
                this.parishLocationField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string parishName {
            get {
                return this.parishNameField;
            }
            set {
                this.parishNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class PlaceVO {
        
        private string placeCategoryField;
        
        private BoundingBoxVO placeLocationField;
        
        private string placeNameField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string placeCategory {
            get {
                return this.placeCategoryField;
            }
            set {
                this.placeCategoryField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public BoundingBoxVO placeLocation {
            get {
                return this.placeLocationField;
            }
            set {
                this.placeLocationField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string placeName {
            get {
                return this.placeNameField;
            }
            set {
                this.placeNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class PlaceCategoryVO {
        
        private string placeCategoryField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string placeCategory {
            get {
                return this.placeCategoryField;
            }
            set {
                this.placeCategoryField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class RealPropertyVO {
        
        private string kmsValuationPropertyIdentifierField;
        
        private MinorLandRegistryVO landRegistryField;
        
        private string realPropertyNumberField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string kmsValuationPropertyIdentifier {
            get {
                return this.kmsValuationPropertyIdentifierField;
            }
            set {
                this.kmsValuationPropertyIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public MinorLandRegistryVO landRegistry {
            get {
                return this.landRegistryField;
            }
            set {
                this.landRegistryField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string realPropertyNumber {
            get {
                return this.realPropertyNumberField;
            }
            set {
                this.realPropertyNumberField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class StreetVO {
        
        private string districtSubDivisionIdentifierField;
        
        private string municipalityCodeField;
        
        private string postCodeIdentifierField;
        
        private string streetCodeField;
        
        private BoundingBoxVO streetLocationField;
        
        private string streetNameField;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string districtSubDivisionIdentifier {
            get {
                return this.districtSubDivisionIdentifierField;
            }
            set {
                this.districtSubDivisionIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string municipalityCode {
            get {
                return this.municipalityCodeField;
            }
            set {
                this.municipalityCodeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string postCodeIdentifier {
            get {
                return this.postCodeIdentifierField;
            }
            set {
                this.postCodeIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetCode {
            get {
                return this.streetCodeField;
            }
            set {
                this.streetCodeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public BoundingBoxVO streetLocation {
            get {
                return this.streetLocationField;
            }
            set {
                this.streetLocationField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetName {
            get {
                return this.streetNameField;
            }
            set {
                this.streetNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class BoundingBoxVO {
        
        private PointVO point1Field;
        
        private PointVO point2Field;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public PointVO point1 {
            get {
                return this.point1Field;
            }
            set {
                this.point1Field = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public PointVO point2 {
            get {
                return this.point2Field;
            }
            set {
                this.point2Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="http://kortforsyningen.kms.dk/")]
    public class StreetWPVO {
        
        private string districtSubDivisionIdentifierField;
        
        private string municipalityCodeField;
        
        private string postCodeIdentifierField;
        
        private string streetCodeField;
        
        private BoundingBoxVO streetLocationField;
        
        private string streetNameField;
        
        private string streetPresentation1Field;

        private string streetPresentation2Field;
        
        private string streetPresentation3Field;
        
        private string streetPresentation4Field;

        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string districtSubDivisionIdentifier {
            get {
                return this.districtSubDivisionIdentifierField;
            }
            set {
                this.districtSubDivisionIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string municipalityCode {
            get {
                return this.municipalityCodeField;
            }
            set {
                this.municipalityCodeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string postCodeIdentifier {
            get {
                return this.postCodeIdentifierField;
            }
            set {
                this.postCodeIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetCode {
            get {
                return this.streetCodeField;
            }
            set {
                this.streetCodeField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public BoundingBoxVO streetLocation {
            get {
                return this.streetLocationField;
            }
            set {
                this.streetLocationField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetName {
            get {
                return this.streetNameField;
            }
            set {
                this.streetNameField = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetPresentation1 {
            get {
                return this.streetPresentation1Field;
            }
            set {
                this.streetPresentation1Field = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetPresentation2 {
            get {
                return this.streetPresentation2Field;
            }
            set {
                this.streetPresentation2Field = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetPresentation3 {
            get {
                return this.streetPresentation3Field;
            }
            set {
                this.streetPresentation3Field = value;
            }
        }
        
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
        public string streetPresentation4 {
            get {
                return this.streetPresentation4Field;
            }
            set {
                this.streetPresentation4Field = value;
            }
        }
    }
}
