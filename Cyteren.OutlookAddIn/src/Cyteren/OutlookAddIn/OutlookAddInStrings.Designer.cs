namespace Cyteren.OutlookAddIn {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um Änderungen vorzunehmen, bearbeiten Sie die ResX-Datei und führen Sie ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class OutlookAddInStrings {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public OutlookAddInStrings() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cyteren.OutlookAddIn.OutlookAddInStrings", typeof(OutlookAddInStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Enter the name or number to call ähnelt.
        /// </summary>
        public static string AutocompleteDefaultMessage {
            get {
                return ResourceManager.GetString("AutocompleteDefaultMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  No results found... ähnelt.
        /// </summary>
        public static string AutocompleteNoMatchMessage {
            get {
                return ResourceManager.GetString("AutocompleteNoMatchMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Search in progress ... ähnelt.
        /// </summary>
        public static string AutocompleteWaitMessage {
            get {
                return ResourceManager.GetString("AutocompleteWaitMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Change Settings ähnelt.
        /// </summary>
        public static string ButtonChangeSettings {
            get {
                return ResourceManager.GetString("ButtonChangeSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ... show  more ähnelt.
        /// </summary>
        public static string CallListMoreItemsButton {
            get {
                return ResourceManager.GetString("CallListMoreItemsButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Load more entries ähnelt.
        /// </summary>
        public static string CallListMoreItemsTooltip {
            get {
                return ResourceManager.GetString("CallListMoreItemsTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cancel ähnelt.
        /// </summary>
        public static string CaptionSyncButtonCancel {
            get {
                return ResourceManager.GetString("CaptionSyncButtonCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Start ähnelt.
        /// </summary>
        public static string CaptionSyncButtonStart {
            get {
                return ResourceManager.GetString("CaptionSyncButtonStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Call from: ähnelt.
        /// </summary>
        public static string LabelCallPopUpCallFrom {
            get {
                return ResourceManager.GetString("LabelCallPopUpCallFrom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Incoming Call ähnelt.
        /// </summary>
        public static string LabelIncomingCall {
            get {
                return ResourceManager.GetString("LabelIncomingCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Phone numbers detected: {0} ähnelt.
        /// </summary>
        public static string LabelMailParserDetectedPhoneNumbers {
            get {
                return ResourceManager.GetString("LabelMailParserDetectedPhoneNumbers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Outgoing Call ähnelt.
        /// </summary>
        public static string LabelOutgoingCall {
            get {
                return ResourceManager.GetString("LabelOutgoingCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die No results found. ähnelt.
        /// </summary>
        public static string MessageAutoCompleteNoResult {
            get {
                return ResourceManager.GetString("MessageAutoCompleteNoResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 1 result found. ähnelt.
        /// </summary>
        public static string MessageAutoCompleteOneResult {
            get {
                return ResourceManager.GetString("MessageAutoCompleteOneResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Place call ähnelt.
        /// </summary>
        public static string MessageAutoCompletePlaceCall {
            get {
                return ResourceManager.GetString("MessageAutoCompletePlaceCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} results found. ähnelt.
        /// </summary>
        public static string MessageAutoCompleteResultCount {
            get {
                return ResourceManager.GetString("MessageAutoCompleteResultCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} of {1} synchronized ähnelt.
        /// </summary>
        public static string MessageCacheLoadedSyncAddresslist {
            get {
                return ResourceManager.GetString("MessageCacheLoadedSyncAddresslist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die of {1} ähnelt.
        /// </summary>
        public static string MessageCacheLoadedSyncAddresslistProgress {
            get {
                return ResourceManager.GetString("MessageCacheLoadedSyncAddresslistProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0} of {1} synchronized ähnelt.
        /// </summary>
        public static string MessageCacheLoadedSyncFolder {
            get {
                return ResourceManager.GetString("MessageCacheLoadedSyncFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die of {1} ähnelt.
        /// </summary>
        public static string MessageCacheLoadedSyncFolderProgress {
            get {
                return ResourceManager.GetString("MessageCacheLoadedSyncFolderProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The client is not connected to the Cyteren PBX ähnelt.
        /// </summary>
        public static string MessageClientNotConnected {
            get {
                return ResourceManager.GetString("MessageClientNotConnected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die cached ähnelt.
        /// </summary>
        public static string MessageLocalCacheLoaded {
            get {
                return ResourceManager.GetString("MessageLocalCacheLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Synchronize addresslist ähnelt.
        /// </summary>
        public static string MessageSyncAddresslist {
            get {
                return ResourceManager.GetString("MessageSyncAddresslist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die of ähnelt.
        /// </summary>
        public static string MessageSyncAddresslistProgress {
            get {
                return ResourceManager.GetString("MessageSyncAddresslistProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die cancelled ähnelt.
        /// </summary>
        public static string MessageSyncCancelled {
            get {
                return ResourceManager.GetString("MessageSyncCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Synchronize folder ähnelt.
        /// </summary>
        public static string MessageSyncFolder {
            get {
                return ResourceManager.GetString("MessageSyncFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die of ähnelt.
        /// </summary>
        public static string MessageSyncFolderProgress {
            get {
                return ResourceManager.GetString("MessageSyncFolderProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Synchronization cancelled ähnelt.
        /// </summary>
        public static string MessageSyncStatusCancelled {
            get {
                return ResourceManager.GetString("MessageSyncStatusCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Synchronization completed ähnelt.
        /// </summary>
        public static string MessageSyncStatusDone {
            get {
                return ResourceManager.GetString("MessageSyncStatusDone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Synchronizing... ähnelt.
        /// </summary>
        public static string MessageSyncStatusSynchronizing {
            get {
                return ResourceManager.GetString("MessageSyncStatusSynchronizing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die {0}... ähnelt.
        /// </summary>
        public static string MessageSyncStatusSynchronizingWithStatus {
            get {
                return ResourceManager.GetString("MessageSyncStatusSynchronizingWithStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die not synchronized ähnelt.
        /// </summary>
        public static string MessageSyncStatusUnsynchronized {
            get {
                return ResourceManager.GetString("MessageSyncStatusUnsynchronized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die completed ähnelt.
        /// </summary>
        public static string MessageSyncSucceeded {
            get {
                return ResourceManager.GetString("MessageSyncSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pager ähnelt.
        /// </summary>
        public static string PhoneNumberPager {
            get {
                return ResourceManager.GetString("PhoneNumberPager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Primary ähnelt.
        /// </summary>
        public static string PhoneNumberPrimary {
            get {
                return ResourceManager.GetString("PhoneNumberPrimary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Radio phone ähnelt.
        /// </summary>
        public static string PhoneNumberRadioPhone {
            get {
                return ResourceManager.GetString("PhoneNumberRadioPhone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TTY ähnelt.
        /// </summary>
        public static string PhoneNumberTty {
            get {
                return ResourceManager.GetString("PhoneNumberTty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Assistant ähnelt.
        /// </summary>
        public static string PhoneNumberTypeAssistant {
            get {
                return ResourceManager.GetString("PhoneNumberTypeAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Business ähnelt.
        /// </summary>
        public static string PhoneNumberTypeBusiness {
            get {
                return ResourceManager.GetString("PhoneNumberTypeBusiness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Business 2 ähnelt.
        /// </summary>
        public static string PhoneNumberTypeBusiness2 {
            get {
                return ResourceManager.GetString("PhoneNumberTypeBusiness2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Business Fax ähnelt.
        /// </summary>
        public static string PhoneNumberTypeBusinessFax {
            get {
                return ResourceManager.GetString("PhoneNumberTypeBusinessFax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Callback ähnelt.
        /// </summary>
        public static string PhoneNumberTypeCallback {
            get {
                return ResourceManager.GetString("PhoneNumberTypeCallback", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Car Telephone ähnelt.
        /// </summary>
        public static string PhoneNumberTypeCarTelephone {
            get {
                return ResourceManager.GetString("PhoneNumberTypeCarTelephone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Company Main ähnelt.
        /// </summary>
        public static string PhoneNumberTypeCompanyMain {
            get {
                return ResourceManager.GetString("PhoneNumberTypeCompanyMain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Home ähnelt.
        /// </summary>
        public static string PhoneNumberTypeHome {
            get {
                return ResourceManager.GetString("PhoneNumberTypeHome", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Home 2 ähnelt.
        /// </summary>
        public static string PhoneNumberTypeHome2 {
            get {
                return ResourceManager.GetString("PhoneNumberTypeHome2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Home Fax ähnelt.
        /// </summary>
        public static string PhoneNumberTypeHomeFax {
            get {
                return ResourceManager.GetString("PhoneNumberTypeHomeFax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mobile ähnelt.
        /// </summary>
        public static string PhoneNumberTypeMobile {
            get {
                return ResourceManager.GetString("PhoneNumberTypeMobile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Other ähnelt.
        /// </summary>
        public static string PhoneNumberTypeOther {
            get {
                return ResourceManager.GetString("PhoneNumberTypeOther", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Other Fax ähnelt.
        /// </summary>
        public static string PhoneNumberTypeOtherFax {
            get {
                return ResourceManager.GetString("PhoneNumberTypeOtherFax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Incoming ähnelt.
        /// </summary>
        public static string PrefixIncomingCall {
            get {
                return ResourceManager.GetString("PrefixIncomingCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Outgoing ähnelt.
        /// </summary>
        public static string PrefixOutgoingCall {
            get {
                return ResourceManager.GetString("PrefixOutgoingCall", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Show Panel ähnelt.
        /// </summary>
        public static string RibbonMenuShowPanel {
            get {
                return ResourceManager.GetString("RibbonMenuShowPanel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Apply ähnelt.
        /// </summary>
        public static string SettingsButtonApply {
            get {
                return ResourceManager.GetString("SettingsButtonApply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cancel ähnelt.
        /// </summary>
        public static string SettingsButtonCancel {
            get {
                return ResourceManager.GetString("SettingsButtonCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OK ähnelt.
        /// </summary>
        public static string SettingsButtonOK {
            get {
                return ResourceManager.GetString("SettingsButtonOK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Refresh contacts cache ähnelt.
        /// </summary>
        public static string SettingsButtonRefreshCache {
            get {
                return ResourceManager.GetString("SettingsButtonRefreshCache", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Test configuration ähnelt.
        /// </summary>
        public static string SettingsButtonTestExchangeWebServiceConnection {
            get {
                return ResourceManager.GetString("SettingsButtonTestExchangeWebServiceConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Call List ähnelt.
        /// </summary>
        public static string SettingsHeaderCallList {
            get {
                return ResourceManager.GetString("SettingsHeaderCallList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Area Code ähnelt.
        /// </summary>
        public static string SettingsLabelAreaCode {
            get {
                return ResourceManager.GetString("SettingsLabelAreaCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Available Phone Numbers ähnelt.
        /// </summary>
        public static string SettingsLabelAvailablePhoneNumberFields {
            get {
                return ResourceManager.GetString("SettingsLabelAvailablePhoneNumberFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Call Notification ähnelt.
        /// </summary>
        public static string SettingsLabelCallNotification {
            get {
                return ResourceManager.GetString("SettingsLabelCallNotification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die External ähnelt.
        /// </summary>
        public static string SettingsLabelCallNotificationExternalCalls {
            get {
                return ResourceManager.GetString("SettingsLabelCallNotificationExternalCalls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Internal ähnelt.
        /// </summary>
        public static string SettingsLabelCallNotificationInternalCalls {
            get {
                return ResourceManager.GetString("SettingsLabelCallNotificationInternalCalls", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Choose contact folders ähnelt.
        /// </summary>
        public static string SettingsLabelChooseContactFolders {
            get {
                return ResourceManager.GetString("SettingsLabelChooseContactFolders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Chosen Phone Numbers ähnelt.
        /// </summary>
        public static string SettingsLabelChosenPhoneNumberFields {
            get {
                return ResourceManager.GetString("SettingsLabelChosenPhoneNumberFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Count of call list entries ähnelt.
        /// </summary>
        public static string SettingsLabelCountEntries {
            get {
                return ResourceManager.GetString("SettingsLabelCountEntries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Country Code ähnelt.
        /// </summary>
        public static string SettingsLabelCountryCode {
            get {
                return ResourceManager.GetString("SettingsLabelCountryCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Testing the connection failed. Inputs will not  be validated ähnelt.
        /// </summary>
        public static string SettingsLabelExchangeWebServiceConnectionTestFailed {
            get {
                return ResourceManager.GetString("SettingsLabelExchangeWebServiceConnectionTestFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Testing the connection succeeded. Inputs will  be validated ähnelt.
        /// </summary>
        public static string SettingsLabelExchangeWebServiceConnectionTestSucceeded {
            get {
                return ResourceManager.GetString("SettingsLabelExchangeWebServiceConnectionTestSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Password ähnelt.
        /// </summary>
        public static string SettingsLabelExchangeWebServicePassword {
            get {
                return ResourceManager.GetString("SettingsLabelExchangeWebServicePassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Webservice address ähnelt.
        /// </summary>
        public static string SettingsLabelExchangeWebServiceUrl {
            get {
                return ResourceManager.GetString("SettingsLabelExchangeWebServiceUrl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Username ähnelt.
        /// </summary>
        public static string SettingsLabelExchangeWebServiceUser {
            get {
                return ResourceManager.GetString("SettingsLabelExchangeWebServiceUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Webservice version ähnelt.
        /// </summary>
        public static string SettingsLabelExchangeWebServiceVersion {
            get {
                return ResourceManager.GetString("SettingsLabelExchangeWebServiceVersion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Internal number length ähnelt.
        /// </summary>
        public static string SettingsLabelLengthInternalNumber {
            get {
                return ResourceManager.GetString("SettingsLabelLengthInternalNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Normalize phone numbers ähnelt.
        /// </summary>
        public static string SettingsLabelNormalizeNumbers {
            get {
                return ResourceManager.GetString("SettingsLabelNormalizeNumbers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Contacts ähnelt.
        /// </summary>
        public static string SettingsTabHeaderContacts {
            get {
                return ResourceManager.GetString("SettingsTabHeaderContacts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Global Address List ähnelt.
        /// </summary>
        public static string SettingsTabHeaderGlobalAddressList {
            get {
                return ResourceManager.GetString("SettingsTabHeaderGlobalAddressList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Phone Number Fields ähnelt.
        /// </summary>
        public static string SettingsTabHeaderPhoneNumberFields {
            get {
                return ResourceManager.GetString("SettingsTabHeaderPhoneNumberFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Telephony ähnelt.
        /// </summary>
        public static string SettingsTabHeaderTelephony {
            get {
                return ResourceManager.GetString("SettingsTabHeaderTelephony", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Settings ähnelt.
        /// </summary>
        public static string SettingsTitle {
            get {
                return ResourceManager.GetString("SettingsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die  Call pop up ähnelt.
        /// </summary>
        public static string TitleCallPopUp {
            get {
                return ResourceManager.GetString("TitleCallPopUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Call Protocol ähnelt.
        /// </summary>
        public static string TitleCallProtocol {
            get {
                return ResourceManager.GetString("TitleCallProtocol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Configure ähnelt.
        /// </summary>
        public static string TooltipConfigureButton {
            get {
                return ResourceManager.GetString("TooltipConfigureButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Contacts ähnelt.
        /// </summary>
        public static string TooltipCountSynchronizedContacts {
            get {
                return ResourceManager.GetString("TooltipCountSynchronizedContacts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Synchronize ähnelt.
        /// </summary>
        public static string TooltipSyncButton {
            get {
                return ResourceManager.GetString("TooltipSyncButton", resourceCulture);
            }
        }
    }
}
