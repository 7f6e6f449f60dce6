namespace Service.CreditHandler.HeartlandPortico
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Xml.Serialization;

    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class SiteRspType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int siteIdField;
        
        private NameValuePairType[] settingsField;
        
        private string tzoneDiffField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int SiteId {
            get {
                return this.siteIdField;
            }
            set {
                this.siteIdField = value;
                this.RaisePropertyChanged("SiteId");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("NameValuePair", IsNullable=false)]
        public NameValuePairType[] Settings {
            get {
                return this.settingsField;
            }
            set {
                this.settingsField = value;
                this.RaisePropertyChanged("Settings");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string TzoneDiff {
            get {
                return this.tzoneDiffField;
            }
            set {
                this.tzoneDiffField = value;
                this.RaisePropertyChanged("TzoneDiff");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class LicenseRspType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int licenseIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int LicenseId {
            get {
                return this.licenseIdField;
            }
            set {
                this.licenseIdField = value;
                this.RaisePropertyChanged("LicenseId");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGetUserSettingsRspTypeUser : object, System.ComponentModel.INotifyPropertyChanged {
        
        private UserInfoRspType userInfoField;

        private string defaultMerchNbrField;

        private int defaultDeviceIdField;

        private PermissionType[] defaultPermissionsField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public UserInfoRspType UserInfo {
            get {
                return this.userInfoField;
            }
            set {
                this.userInfoField = value;
                this.RaisePropertyChanged("UserInfo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string DefaultMerchNbr {
            get {
                return this.defaultMerchNbrField;
            }
            set {
                this.defaultMerchNbrField = value;
                this.RaisePropertyChanged("DefaultMerchNbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int DefaultDeviceId {
            get {
                return this.defaultDeviceIdField;
            }
            set {
                this.defaultDeviceIdField = value;
                this.RaisePropertyChanged("DefaultDeviceId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("DefaultPermissions", Order=3)]
        public PermissionType[] DefaultPermissions {
            get {
                return this.defaultPermissionsField;
            }
            set {
                this.defaultPermissionsField = value;
                this.RaisePropertyChanged("DefaultPermissions");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class UserInfoRspType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string displayNameField;

        private string firstNameField;
        
        private string lastNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
                this.RaisePropertyChanged("DisplayName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string FirstName {
            get {
                return this.firstNameField;
            }
            set {
                this.firstNameField = value;
                this.RaisePropertyChanged("FirstName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string LastName {
            get {
                return this.lastNameField;
            }
            set {
                this.lastNameField = value;
                this.RaisePropertyChanged("LastName");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardActivateRspType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int rspCodeField;

        private string rspTextField;
        
        private string authCodeField;
        
        private decimal balanceAmtField;
        
        private bool balanceAmtFieldSpecified;
        
        private decimal pointsBalanceAmtField;
        
        private bool pointsBalanceAmtFieldSpecified;
        
        private string rewardsField;
        
        private string notesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int RspCode {
            get {
                return this.rspCodeField;
            }
            set {
                this.rspCodeField = value;
                this.RaisePropertyChanged("RspCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RspText {
            get {
                return this.rspTextField;
            }
            set {
                this.rspTextField = value;
                this.RaisePropertyChanged("RspText");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string AuthCode {
            get {
                return this.authCodeField;
            }
            set {
                this.authCodeField = value;
                this.RaisePropertyChanged("AuthCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal BalanceAmt {
            get {
                return this.balanceAmtField;
            }
            set {
                this.balanceAmtField = value;
                this.RaisePropertyChanged("BalanceAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BalanceAmtSpecified {
            get {
                return this.balanceAmtFieldSpecified;
            }
            set {
                this.balanceAmtFieldSpecified = value;
                this.RaisePropertyChanged("BalanceAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal PointsBalanceAmt {
            get {
                return this.pointsBalanceAmtField;
            }
            set {
                this.pointsBalanceAmtField = value;
                this.RaisePropertyChanged("PointsBalanceAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PointsBalanceAmtSpecified {
            get {
                return this.pointsBalanceAmtFieldSpecified;
            }
            set {
                this.pointsBalanceAmtFieldSpecified = value;
                this.RaisePropertyChanged("PointsBalanceAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Rewards {
            get {
                return this.rewardsField;
            }
            set {
                this.rewardsField = value;
                this.RaisePropertyChanged("Rewards");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
                this.RaisePropertyChanged("Notes");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardAddValueRspType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int rspCodeField;

        private string rspTextField;
        
        private string authCodeField;
        
        private decimal balanceAmtField;
        
        private bool balanceAmtFieldSpecified;
        
        private decimal pointsBalanceAmtField;
        
        private bool pointsBalanceAmtFieldSpecified;
        
        private string rewardsField;
        
        private string notesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int RspCode {
            get {
                return this.rspCodeField;
            }
            set {
                this.rspCodeField = value;
                this.RaisePropertyChanged("RspCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RspText {
            get {
                return this.rspTextField;
            }
            set {
                this.rspTextField = value;
                this.RaisePropertyChanged("RspText");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string AuthCode {
            get {
                return this.authCodeField;
            }
            set {
                this.authCodeField = value;
                this.RaisePropertyChanged("AuthCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal BalanceAmt {
            get {
                return this.balanceAmtField;
            }
            set {
                this.balanceAmtField = value;
                this.RaisePropertyChanged("BalanceAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BalanceAmtSpecified {
            get {
                return this.balanceAmtFieldSpecified;
            }
            set {
                this.balanceAmtFieldSpecified = value;
                this.RaisePropertyChanged("BalanceAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal PointsBalanceAmt {
            get {
                return this.pointsBalanceAmtField;
            }
            set {
                this.pointsBalanceAmtField = value;
                this.RaisePropertyChanged("PointsBalanceAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PointsBalanceAmtSpecified {
            get {
                return this.pointsBalanceAmtFieldSpecified;
            }
            set {
                this.pointsBalanceAmtFieldSpecified = value;
                this.RaisePropertyChanged("PointsBalanceAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Rewards {
            get {
                return this.rewardsField;
            }
            set {
                this.rewardsField = value;
                this.RaisePropertyChanged("Rewards");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
                this.RaisePropertyChanged("Notes");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class GiftCardDataRspType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string cardNbrField;

        private string aliasField;
        
        private string pINField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string CardNbr {
            get {
                return this.cardNbrField;
            }
            set {
                this.cardNbrField = value;
                this.RaisePropertyChanged("CardNbr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Alias {
            get {
                return this.aliasField;
            }
            set {
                this.aliasField = value;
                this.RaisePropertyChanged("Alias");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string PIN {
            get {
                return this.pINField;
            }
            set {
                this.pINField = value;
                this.RaisePropertyChanged("PIN");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardAliasRspType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int rspCodeField;
        
        private string rspTextField;
        
        private GiftCardDataRspType cardDataField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int RspCode {
            get {
                return this.rspCodeField;
            }
            set {
                this.rspCodeField = value;
                this.RaisePropertyChanged("RspCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RspText {
            get {
                return this.rspTextField;
            }
            set {
                this.rspTextField = value;
                this.RaisePropertyChanged("RspText");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public GiftCardDataRspType CardData {
            get {
                return this.cardDataField;
            }
            set {
                this.cardDataField = value;
                this.RaisePropertyChanged("CardData");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardBalanceRspType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int rspCodeField;
        
        private string rspTextField;
        
        private string authCodeField;
        
        private decimal balanceAmtField;
        
        private bool balanceAmtFieldSpecified;
        
        private decimal pointsBalanceAmtField;
        
        private bool pointsBalanceAmtFieldSpecified;
        
        private string rewardsField;
        
        private string notesField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int RspCode {
            get {
                return this.rspCodeField;
            }
            set {
                this.rspCodeField = value;
                this.RaisePropertyChanged("RspCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RspText {
            get {
                return this.rspTextField;
            }
            set {
                this.rspTextField = value;
                this.RaisePropertyChanged("RspText");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string AuthCode {
            get {
                return this.authCodeField;
            }
            set {
                this.authCodeField = value;
                this.RaisePropertyChanged("AuthCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal BalanceAmt {
            get {
                return this.balanceAmtField;
            }
            set {
                this.balanceAmtField = value;
                this.RaisePropertyChanged("BalanceAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BalanceAmtSpecified {
            get {
                return this.balanceAmtFieldSpecified;
            }
            set {
                this.balanceAmtFieldSpecified = value;
                this.RaisePropertyChanged("BalanceAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal PointsBalanceAmt {
            get {
                return this.pointsBalanceAmtField;
            }
            set {
                this.pointsBalanceAmtField = value;
                this.RaisePropertyChanged("PointsBalanceAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PointsBalanceAmtSpecified {
            get {
                return this.pointsBalanceAmtFieldSpecified;
            }
            set {
                this.pointsBalanceAmtFieldSpecified = value;
                this.RaisePropertyChanged("PointsBalanceAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Rewards {
            get {
                return this.rewardsField;
            }
            set {
                this.rewardsField = value;
                this.RaisePropertyChanged("Rewards");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
                this.RaisePropertyChanged("Notes");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class GiftCardTotalsType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int rspCodeField;
        
        private string rspTextField;
        
        private int saleCntField;
        
        private bool saleCntFieldSpecified;
        
        private decimal saleAmtField;
        
        private bool saleAmtFieldSpecified;
        
        private int activateCntField;
        
        private bool activateCntFieldSpecified;
        
        private decimal activateAmtField;
        
        private bool activateAmtFieldSpecified;
        
        private int addValueCntField;
        
        private bool addValueCntFieldSpecified;
        
        private decimal addValueAmtField;
        
        private bool addValueAmtFieldSpecified;
        
        private int voidCntField;
        
        private bool voidCntFieldSpecified;
        
        private decimal voidAmtField;
        
        private bool voidAmtFieldSpecified;
        
        private int deactivateCntField;
        
        private bool deactivateCntFieldSpecified;
        
        private decimal deactivateAmtField;
        
        private bool deactivateAmtFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int RspCode {
            get {
                return this.rspCodeField;
            }
            set {
                this.rspCodeField = value;
                this.RaisePropertyChanged("RspCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RspText {
            get {
                return this.rspTextField;
            }
            set {
                this.rspTextField = value;
                this.RaisePropertyChanged("RspText");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int SaleCnt {
            get {
                return this.saleCntField;
            }
            set {
                this.saleCntField = value;
                this.RaisePropertyChanged("SaleCnt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaleCntSpecified {
            get {
                return this.saleCntFieldSpecified;
            }
            set {
                this.saleCntFieldSpecified = value;
                this.RaisePropertyChanged("SaleCntSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal SaleAmt {
            get {
                return this.saleAmtField;
            }
            set {
                this.saleAmtField = value;
                this.RaisePropertyChanged("SaleAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SaleAmtSpecified {
            get {
                return this.saleAmtFieldSpecified;
            }
            set {
                this.saleAmtFieldSpecified = value;
                this.RaisePropertyChanged("SaleAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int ActivateCnt {
            get {
                return this.activateCntField;
            }
            set {
                this.activateCntField = value;
                this.RaisePropertyChanged("ActivateCnt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActivateCntSpecified {
            get {
                return this.activateCntFieldSpecified;
            }
            set {
                this.activateCntFieldSpecified = value;
                this.RaisePropertyChanged("ActivateCntSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public decimal ActivateAmt {
            get {
                return this.activateAmtField;
            }
            set {
                this.activateAmtField = value;
                this.RaisePropertyChanged("ActivateAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActivateAmtSpecified {
            get {
                return this.activateAmtFieldSpecified;
            }
            set {
                this.activateAmtFieldSpecified = value;
                this.RaisePropertyChanged("ActivateAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int AddValueCnt {
            get {
                return this.addValueCntField;
            }
            set {
                this.addValueCntField = value;
                this.RaisePropertyChanged("AddValueCnt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AddValueCntSpecified {
            get {
                return this.addValueCntFieldSpecified;
            }
            set {
                this.addValueCntFieldSpecified = value;
                this.RaisePropertyChanged("AddValueCntSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public decimal AddValueAmt {
            get {
                return this.addValueAmtField;
            }
            set {
                this.addValueAmtField = value;
                this.RaisePropertyChanged("AddValueAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AddValueAmtSpecified {
            get {
                return this.addValueAmtFieldSpecified;
            }
            set {
                this.addValueAmtFieldSpecified = value;
                this.RaisePropertyChanged("AddValueAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public int VoidCnt {
            get {
                return this.voidCntField;
            }
            set {
                this.voidCntField = value;
                this.RaisePropertyChanged("VoidCnt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VoidCntSpecified {
            get {
                return this.voidCntFieldSpecified;
            }
            set {
                this.voidCntFieldSpecified = value;
                this.RaisePropertyChanged("VoidCntSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public decimal VoidAmt {
            get {
                return this.voidAmtField;
            }
            set {
                this.voidAmtField = value;
                this.RaisePropertyChanged("VoidAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VoidAmtSpecified {
            get {
                return this.voidAmtFieldSpecified;
            }
            set {
                this.voidAmtFieldSpecified = value;
                this.RaisePropertyChanged("VoidAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public int DeactivateCnt {
            get {
                return this.deactivateCntField;
            }
            set {
                this.deactivateCntField = value;
                this.RaisePropertyChanged("DeactivateCnt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeactivateCntSpecified {
            get {
                return this.deactivateCntFieldSpecified;
            }
            set {
                this.deactivateCntFieldSpecified = value;
                this.RaisePropertyChanged("DeactivateCntSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public decimal DeactivateAmt {
            get {
                return this.deactivateAmtField;
            }
            set {
                this.deactivateAmtField = value;
                this.RaisePropertyChanged("DeactivateAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeactivateAmtSpecified {
            get {
                return this.deactivateAmtFieldSpecified;
            }
            set {
                this.deactivateAmtFieldSpecified = value;
                this.RaisePropertyChanged("DeactivateAmtSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace="http://Hps.Exchange.PosGateway")]
    public class PosGiftCardDeactivateRspType : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int rspCodeField;
        
        private string rspTextField;
        
        private string authCodeField;
        
        private decimal refundAmtField;
        
        private bool refundAmtFieldSpecified;
        
        private decimal pointsBalanceAmtField;
        
        private bool pointsBalanceAmtFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int RspCode {
            get {
                return this.rspCodeField;
            }
            set {
                this.rspCodeField = value;
                this.RaisePropertyChanged("RspCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string RspText {
            get {
                return this.rspTextField;
            }
            set {
                this.rspTextField = value;
                this.RaisePropertyChanged("RspText");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string AuthCode {
            get {
                return this.authCodeField;
            }
            set {
                this.authCodeField = value;
                this.RaisePropertyChanged("AuthCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal RefundAmt {
            get {
                return this.refundAmtField;
            }
            set {
                this.refundAmtField = value;
                this.RaisePropertyChanged("RefundAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RefundAmtSpecified {
            get {
                return this.refundAmtFieldSpecified;
            }
            set {
                this.refundAmtFieldSpecified = value;
                this.RaisePropertyChanged("RefundAmtSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal PointsBalanceAmt {
            get {
                return this.pointsBalanceAmtField;
            }
            set {
                this.pointsBalanceAmtField = value;
                this.RaisePropertyChanged("PointsBalanceAmt");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PointsBalanceAmtSpecified {
            get {
                return this.pointsBalanceAmtFieldSpecified;
            }
            set {
                this.pointsBalanceAmtFieldSpecified = value;
                this.RaisePropertyChanged("PointsBalanceAmtSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
