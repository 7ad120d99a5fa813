namespace quickstartui.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("quickstartui.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static string AccessDetails { get { return ResourceManager.GetString("AccessDetails"); } }
        internal static string ClickToConfigure { get { return ResourceManager.GetString("ClickToConfigure"); } }
        internal static string MialServerDetails { get { return ResourceManager.GetString("MialServerDetails"); } }
        internal static string NotUseDefaultMicrosoftUpdates { get { return ResourceManager.GetString("NotUseDefaultMicrosoftUpdates"); } }
        internal static string SqlServerDetails { get { return ResourceManager.GetString("SqlServerDetails"); } }
        internal static string UpdateDetails { get { return ResourceManager.GetString("UpdateDetails"); } }
        internal static string UseDefaultMicrosoftUpdates { get { return ResourceManager.GetString("UseDefaultMicrosoftUpdates"); } }
    }
}
