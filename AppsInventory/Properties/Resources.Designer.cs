namespace AppsInventory.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AppsInventory.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap Add_apps_wizard___Step1___AppDetails_48x48 {
            get {
                object obj = ResourceManager.GetObject("Add_apps_wizard___Step1___AppDetails_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Add_apps_wizard___Step2___Unauthorized_AppsProfile_48x48 {
            get {
                object obj = ResourceManager.GetObject("Add_apps_wizard___Step2___Unauthorized_AppsProfile_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Add_apps_wizard___Step3___AfterIcon_16x16 {
            get {
                object obj = ResourceManager.GetObject("Add_apps_wizard___Step3___AfterIcon_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Add_apps_wizard___Step3___BeforeIcon_16x16 {
            get {
                object obj = ResourceManager.GetObject("Add_apps_wizard___Step3___BeforeIcon_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Add_apps_wizard___Step3___Unauthorized_Apps_48x48 {
            get {
                object obj = ResourceManager.GetObject("Add_apps_wizard___Step3___Unauthorized_Apps_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Add_apps_wizard___Step4___FinalizeSetting_48x48 {
            get {
                object obj = ResourceManager.GetObject("Add_apps_wizard___Step4___FinalizeSetting_48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ApplicationsInventory48x48 {
            get {
                object obj = ResourceManager.GetObject("ApplicationsInventory48x48", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap GenericInfo_16x16 {
            get {
                object obj = ResourceManager.GetObject("GenericInfo_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap grey_eye_new {
            get {
                object obj = ResourceManager.GetObject("grey_eye_new", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap help16 {
            get {
                object obj = ResourceManager.GetObject("help16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string IDS_ApplicationSettings {
            get {
                return ResourceManager.GetString("IDS_ApplicationSettings", resourceCulture);
            }
        }
        
        internal static string IDS_BtnFind_FindNext {
            get {
                return ResourceManager.GetString("IDS_BtnFind_FindNext", resourceCulture);
            }
        }
        
        internal static string IDS_BtnFind_Go {
            get {
                return ResourceManager.GetString("IDS_BtnFind_Go", resourceCulture);
            }
        }
        
        internal static string IDS_Empty {
            get {
                return ResourceManager.GetString("IDS_Empty", resourceCulture);
            }
        }
        
        internal static string IDS_EmptyRTF {
            get {
                return ResourceManager.GetString("IDS_EmptyRTF", resourceCulture);
            }
        }
        
        internal static string IDS_ForReplace {
            get {
                return ResourceManager.GetString("IDS_ForReplace", resourceCulture);
            }
        }
        
        internal static string IDS_HelpTopicID_1 {
            get {
                return ResourceManager.GetString("IDS_HelpTopicID_1", resourceCulture);
            }
        }
        
        internal static string IDS_HelpTopicID_2 {
            get {
                return ResourceManager.GetString("IDS_HelpTopicID_2", resourceCulture);
            }
        }
        
        internal static string IDS_HelpTopicID_3 {
            get {
                return ResourceManager.GetString("IDS_HelpTopicID_3", resourceCulture);
            }
        }
        
        internal static string IDS_IheritedProfile {
            get {
                return ResourceManager.GetString("IDS_IheritedProfile", resourceCulture);
            }
        }
        
        internal static string IDS_IheritedTextToFind {
            get {
                return ResourceManager.GetString("IDS_IheritedTextToFind", resourceCulture);
            }
        }
        
        internal static string IDS_MB_PfIgnAlreadyUath {
            get {
                return ResourceManager.GetString("IDS_MB_PfIgnAlreadyUath", resourceCulture);
            }
        }
        
        internal static string IDS_MessageCantAdd {
            get {
                return ResourceManager.GetString("IDS_MessageCantAdd", resourceCulture);
            }
        }
        
        internal static string IDS_MessageCantAuthorizeHasMatcher {
            get {
                return ResourceManager.GetString("IDS_MessageCantAuthorizeHasMatcher", resourceCulture);
            }
        }
        
        internal static string IDS_MessageCantModifyInherited {
            get {
                return ResourceManager.GetString("IDS_MessageCantModifyInherited", resourceCulture);
            }
        }
        
        internal static string IDS_MessageCantUnauthorize {
            get {
                return ResourceManager.GetString("IDS_MessageCantUnauthorize", resourceCulture);
            }
        }
        
        internal static string IDS_MessageCantUnauthorizeHasMatcher {
            get {
                return ResourceManager.GetString("IDS_MessageCantUnauthorizeHasMatcher", resourceCulture);
            }
        }
        
        internal static string IDS_MessageNoApp {
            get {
                return ResourceManager.GetString("IDS_MessageNoApp", resourceCulture);
            }
        }
        
        internal static string IDS_MessageNoProfile {
            get {
                return ResourceManager.GetString("IDS_MessageNoProfile", resourceCulture);
            }
        }
        
        internal static string IDS_MessageSureRemove {
            get {
                return ResourceManager.GetString("IDS_MessageSureRemove", resourceCulture);
            }
        }
        
        internal static string IDS_Message_ConfigurationWillRemove {
            get {
                return ResourceManager.GetString("IDS_Message_ConfigurationWillRemove", resourceCulture);
            }
        }
        
        internal static string IDS_Message_NotFound {
            get {
                return ResourceManager.GetString("IDS_Message_NotFound", resourceCulture);
            }
        }
        
        internal static string IDS_Publisher {
            get {
                return ResourceManager.GetString("IDS_Publisher", resourceCulture);
            }
        }
        
        internal static string IDS_RTF_Dif {
            get {
                return ResourceManager.GetString("IDS_RTF_Dif", resourceCulture);
            }
        }
        
        internal static string IDS_ToRepAffected {
            get {
                return ResourceManager.GetString("IDS_ToRepAffected", resourceCulture);
            }
        }
        
        internal static string IDS_ToRepAppName {
            get {
                return ResourceManager.GetString("IDS_ToRepAppName", resourceCulture);
            }
        }
        
        internal static string IDS_ToRepPublisher {
            get {
                return ResourceManager.GetString("IDS_ToRepPublisher", resourceCulture);
            }
        }
        
        internal static string IDS_ToRepUnauth {
            get {
                return ResourceManager.GetString("IDS_ToRepUnauth", resourceCulture);
            }
        }
        
        internal static string IDS_ToRepVersion {
            get {
                return ResourceManager.GetString("IDS_ToRepVersion", resourceCulture);
            }
        }
        
        internal static string IDS_Version {
            get {
                return ResourceManager.GetString("IDS_Version", resourceCulture);
            }
        }
    }
}
