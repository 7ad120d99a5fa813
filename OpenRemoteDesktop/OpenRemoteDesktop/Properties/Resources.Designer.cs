namespace OpenRemoteDesktop.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("OpenRemoteDesktop.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static string IDS_RemoteEnabled {
            get {
                return ResourceManager.GetString("IDS_RemoteEnabled", resourceCulture);
            }
        }
        
        internal static string IDS_RemoteDisabled {
            get {
                return ResourceManager.GetString("IDS_RemoteDisabled", resourceCulture);
            }
        }
        
        internal static string IDS_DisabledSelected {
            get {
                return ResourceManager.GetString("IDS_DisabledSelected", resourceCulture);
            }
        }
        
        internal static string IDS_EnableSuccessfully {
            get {
                return ResourceManager.GetString("IDS_EnableSuccessfully", resourceCulture);
            }
        }
        
        internal static string IDS_DisableSuccessfully {
            get {
                return ResourceManager.GetString("IDS_DisableSuccessfully", resourceCulture);
            }
        }
        
        internal static string IDS_AskEnableRemoteConnection {
            get {
                return ResourceManager.GetString("IDS_AskEnableRemoteConnection", resourceCulture);
            }
        }
        
        internal static string IDS_AskDisableRemoteConnection {
            get {
                return ResourceManager.GetString("IDS_AskDisableRemoteConnection", resourceCulture);
            }
        }
        
        internal static string IDS_EnableRemoteConnection {
            get {
                return ResourceManager.GetString("IDS_EnableRemoteConnection", resourceCulture);
            }
        }
        
        internal static string IDS_DisableRemoteConnection {
            get {
                return ResourceManager.GetString("IDS_DisableRemoteConnection", resourceCulture);
            }
        }
        
        internal static string IDS_FaildToConnect {
            get {
                return ResourceManager.GetString("IDS_FaildToConnect", resourceCulture);
            }
        }
    }
}
